/*
 * Wraps the output stream in a BinaryWriter, which Escher records write their headers through.
 */
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	internal class WorkbookSaveManagerExcel2003
	{
		public WorkbookSaveManagerExcel2003(Stream stream)
		{
			this.CurrentRecordStream = new BinaryWriter(stream);
		}

		public BinaryWriter CurrentRecordStream { get; private set; }
	}
}
