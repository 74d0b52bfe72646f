/*
 * Empty abstract base that WorksheetImage derives from.
 */
namespace Infragistics.Documents.Excel
{
	internal abstract class WorksheetShape
	{
	}
}
