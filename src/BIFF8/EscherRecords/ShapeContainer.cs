/*
 * Holds the masks that split a property entry's 16-bit id word.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal static class ShapeContainer
	{
		// OfficeArtFOPTEOPID
		internal enum BitMask : ushort
		{
			propID = 0x3FFF,
			fBid = 0x4000,
			fComplex = 0x8000,
		}
	}
}
