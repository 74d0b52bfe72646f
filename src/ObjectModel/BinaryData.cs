/*
 * Wraps a byte buffer; the array passed in is stored as it is.
 */
namespace Infragistics.Documents.Excel
{
	internal class BinaryData
	{
		public BinaryData(byte[] buffer)
		{
			this.Buffer = buffer;
		}

		public byte[] Buffer { get; private set; }
	}
}
