/*
 * Custom XML item parts, numbered item1.xml and upward from the first number not yet in the
 * package.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class CustomXmlItemPartManager : PartManagerBase
	{
		protected CustomXmlItemPartManager()
			: base("application/xml",
				"http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXml",
				"/customXml/item{0}.xml")
		{
		}
	}
}
