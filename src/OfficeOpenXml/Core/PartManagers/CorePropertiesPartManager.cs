/*
 * Fixes the content type, the package relationship type and one unnumbered part name for the core
 * properties XML.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class CorePropertiesPartManager : XmlPartManagerBase
	{
		protected CorePropertiesPartManager()
			: base("application/vnd.openxmlformats-package.core-properties+xml",
				"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties",
				"/docProps/core.xml")
		{
		}
	}
}
