/*
 * Settable text properties of a workbook; each starts null and accepts any string, null included.
 */
using System;

namespace Infragistics.Documents.Excel
{
	public class DocumentProperties
	{
		public String Title { get; set; }
		public String Subject { get; set; }
		public String Author { get; set; }
		public String Keywords { get; set; }
		public String Comments { get; set; }
		public String Category { get; set; }
		public String Status { get; set; }
	}
}
