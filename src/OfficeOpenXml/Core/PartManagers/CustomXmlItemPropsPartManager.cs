/*
 * Properties part of a custom XML item, numbered by the first number free for its own itemProps
 * name.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class CustomXmlItemPropsPartManager : PartManagerBase
	{
		protected CustomXmlItemPropsPartManager()
			: base("application/vnd.openxmlformats-officedocument.customXmlProperties+xml",
				"http://schemas.openxmlformats.org/officeDocument/2006/relationships/customXmlProps",
				"/customXml/itemProps{0}.xml")
		{
		}
	}
}
