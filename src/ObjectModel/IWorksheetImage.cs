/*
 * The load manager's Images list holds image shapes through this interface.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetImage
	{
		BinaryData Image { get; set; }
	}
}
