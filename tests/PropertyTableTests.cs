/*
 * Builds Escher property tables byte by byte, loads each one through EscherRecordBase.LoadRecord
 * over a WorkbookLoadManagerExcel2003, and checks the loaded picture, the saved bytes, the
 * ToString text and where reading stops.
 */
using System;
using System.IO;
using System.Text;

using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	public class PropertyTableTests
	{
		// An OfficeArtFOPT of a picture: a simple property, pib = blip 2, wzName = "Picture 1".
		private static byte[] PictureTable()
		{
			byte[] name = Encoding.Unicode.GetBytes("Picture 1\0");
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write((ushort)0x0033);
			writer.Write((ushort)0xF00B);
			// 18 is three 6-byte properties, each a ushort id and a uint value; the
			// null-terminated name follows as complex data.
			writer.Write((uint)(18 + name.Length));
			writer.Write((ushort)0x007F);
			writer.Write(0x00010001u);
			writer.Write((ushort)0x4104);
			writer.Write(2u);
			writer.Write((ushort)0x8380);
			writer.Write((uint)name.Length);
			writer.Write(name);
			return stream.ToArray();
		}

		[Fact]
		public void LoadAndSave()
		{
			byte[] bytes = PictureTable();
			WorkbookLoadManagerExcel2003 loadManager = new WorkbookLoadManagerExcel2003(new MemoryStream(bytes));
			WorksheetImage picture = new WorksheetImage();
			// The pib value is resolved during the load, so the target shape and both images must
			// be in place first; blip 2 maps to entry 1.
			loadManager.ContextStack.Push(picture);
			loadManager.Images.Add(new WorksheetImage { Image = new BinaryData(new byte[] { 1 }) });
			loadManager.Images.Add(new WorksheetImage { Image = new BinaryData(new byte[] { 2 }) });

			EscherRecordBase record = EscherRecordBase.LoadRecord(loadManager);
			MemoryStream output = new MemoryStream();
			record.Save(new WorkbookSaveManagerExcel2003(output));

			Assert.Same(loadManager.Images[1].Image, picture.Image);
			// Saving sets 0x40 in byte 21, the high byte of the third id, so 0x8380 comes back as
			// 0xC380 while every other byte matches.
			bytes[21] |= 0x40;
			Assert.Equal(bytes, output.ToArray());
		}

		[Fact]
		public void LoadsIMsoArrayPastItsDeclaredSizeAndEmptyComplexData()
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write((ushort)0x0023);
			writer.Write((ushort)0xF00B);
			// 22 covers two 6-byte properties plus the 10 complex bytes the first one declares.
			writer.Write(22u);
			writer.Write((ushort)0x8145);
			writer.Write(10u);
			writer.Write((ushort)0x81C0);
			writer.Write(0u);
			writer.Write(new byte[] { 3, 0, 3, 0, 0xF0, 0xFF, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0xEE });
			stream.Position = 0;

			String text = EscherRecordBase.LoadRecord(new WorkbookLoadManagerExcel2003(stream)).ToString();

			// Yet 18 bytes are read as the first value, and the second, declaring 0, is empty; 448
			// is 0x81C0 without its top bit.
			Assert.Contains("Value: 03-00-03-00-F0-FF-01-02-03-04-05-06-07-08-09-0A-0B-0C\n", text);
			Assert.Contains("Property 1: 448\n\tValue: \n", text);
			// Reading stops before the trailing 0xEE.
			Assert.Equal(0xEE, stream.ReadByte());
		}

		[Fact]
		public void ToStringNamesTheShape()
		{
			String text = EscherRecordBase.LoadRecord(new WorkbookLoadManagerExcel2003(new MemoryStream(PictureTable()))).ToString();

			Assert.Contains("GroupShapeName\n\tValue: Picture 1\n", text);
		}
	}
}
