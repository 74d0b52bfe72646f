/*
 * An Escher property-table record. LoadRecord builds it from a header, and the list constructor
 * builds one from properties; its Type is the id LoadRecord's switch matches.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	// OfficeArtFOPT: version 3, instance = the number of properties.
	internal class PropertyTable : PropertyTableBase
	{
		public PropertyTable(List<PropertyTableBase.PropertyValue> properties)
			: base(properties)
		{
		}

		public PropertyTable(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.PropertyTable; }
		}
	}
}
