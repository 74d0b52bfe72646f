/*
 * Form-control property parts, numbered ctrlProp1.xml and upward when created; loading finds them
 * by relationship type, not by name.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	internal abstract class CtrlPropPartManager : PartManagerBase
	{
		protected CtrlPropPartManager()
			: base("application/vnd.ms-excel.controlproperties+xml",
				"http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp",
				"/xl/ctrlProps/ctrlProp{0}.xml")
		{
		}
	}
}
