/*
 * The workbook's connections part: its content type, the relationship type DocumentManager
 * dispatches on, and one unnumbered part name.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.PartManagers
{
	internal abstract class ConnectionsPartManager : PartManagerBase
	{
		protected ConnectionsPartManager()
			: base("application/vnd.openxmlformats-officedocument.spreadsheetml.connections+xml",
				"http://schemas.openxmlformats.org/officeDocument/2006/relationships/connections",
				"/xl/connections.xml")
		{
		}
	}
}
