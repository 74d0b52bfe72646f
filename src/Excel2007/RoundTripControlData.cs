using System;
using System.IO;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	// A part this library does not model, kept as read to be written back.
	internal class RoundTripControlData
	{
		private readonly byte[] data;

		private RoundTripControlData(byte[] data)
		{
			this.data = data;
		}

		public static RoundTripControlData Load(ObjectModelExcelDocumentManager manager, Stream stream, String contentType)
		{
			return new RoundTripControlData(Utilities.StreamToArray(stream));
		}

		public WorkItem Save(ObjectModelExcelDocumentManager manager, Stream stream)
		{
			stream.Write(this.data, 0, this.data.Length);
			return null;
		}
	}
}
