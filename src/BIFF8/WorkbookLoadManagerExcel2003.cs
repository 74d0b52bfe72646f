using System.Collections.Generic;
using System.IO;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	internal class WorkbookLoadManagerExcel2003
	{
		public WorkbookLoadManagerExcel2003(Stream stream)
		{
			this.CurrentRecordStream = new BinaryReader(stream);
			this.ContextStack = new ContextStack();
			this.Images = new List<IWorksheetImage>();
		}

		public BinaryReader CurrentRecordStream { get; private set; }

		// The shape being loaded is on top.
		public ContextStack ContextStack { get; private set; }

		// Entry n - 1 holds image n of the drawing group's BLIP store.
		public List<IWorksheetImage> Images { get; private set; }
	}
}
