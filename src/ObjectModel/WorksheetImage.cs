/*
 * A worksheet shape whose picture bytes are held as BinaryData.
 */
namespace Infragistics.Documents.Excel
{
	internal class WorksheetImage : WorksheetShape, IWorksheetImage
	{
		public BinaryData Image { get; set; }
	}
}
