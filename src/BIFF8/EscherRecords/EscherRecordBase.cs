/*
 * Reads and writes Escher drawing records. LoadRecord consumes an 8-byte header, builds the
 * matching subclass and lets it read its body. Save writes the same header back, and a subclass
 * follows it with its body.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal abstract class EscherRecordBase
	{
		protected EscherRecordBase(byte version, ushort instance, uint recordLength)
		{
			this.Version = version;
			this.Instance = instance;
			this.RecordLength = recordLength;
		}

		public byte Version { get; private set; }

		public ushort Instance { get; private set; }

		public uint RecordLength { get; set; }

		public abstract EscherRecordType Type { get; }

		// Reads a record header from the load manager's stream and the record behind it; null for a type with no record here.
		public static EscherRecordBase LoadRecord(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The header is a 16-bit word with the version in its low 4 bits and the instance in
			// the upper 12, then a 16-bit type, then a 32-bit body length; a word of 0x0123 gives
			// version 3 and instance 0x12.
			ushort versionAndInstance = loadManager.CurrentRecordStream.ReadUInt16();
			EscherRecordType type = (EscherRecordType)loadManager.CurrentRecordStream.ReadUInt16();
			uint recordLength = loadManager.CurrentRecordStream.ReadUInt32();
			byte version = (byte)(versionAndInstance & 0x000F);
			ushort instance = (ushort)(versionAndInstance >> 4);

			EscherRecordBase record;
			switch (type)
			{
				case EscherRecordType.PropertyTable:
					record = new PropertyTable(version, instance, recordLength);
					break;
				default:
					// Skipping exactly the body leaves the stream at the next header, so the
					// caller can keep reading records.
					loadManager.CurrentRecordStream.ReadBytes((int)recordLength);
					return null;
			}

			record.Load(loadManager);
			return record;
		}

		public abstract void Load(WorkbookLoadManagerExcel2003 loadManager);

		public virtual void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// Packs version and instance back into one word, the inverse of the split in
			// LoadRecord.
			saveManager.CurrentRecordStream.Write((ushort)(this.Version | (this.Instance << 4)));
			saveManager.CurrentRecordStream.Write((ushort)this.Type);
			saveManager.CurrentRecordStream.Write(this.RecordLength);
		}

		public override String ToString()
		{
			return String.Format("{0}: Version {1}, Instance {2}, Length {3}", this.Type, this.Version, this.Instance, this.RecordLength);
		}
	}
}
