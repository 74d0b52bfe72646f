/*
 * Escher record type ids; LoadRecord builds a record only for PropertyTable.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal enum EscherRecordType : ushort
	{
		PropertyTable = 0xF00B,
	}
}
