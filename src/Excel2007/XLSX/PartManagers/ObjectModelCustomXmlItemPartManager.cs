/*
 * Loads a custom XML item part as raw bytes, registers them with the workbook and returns them.
 * Saving expects a pair of byte blocks: it first creates the related item-properties part from the
 * second block, then writes the first block to this part's stream in a continuation of that work.
 */
using System;

using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelCustomXmlItemPartManager : CustomXmlItemPartManager
	{
		public static readonly ObjectModelCustomXmlItemPartManager Instance = new ObjectModelCustomXmlItemPartManager();

		private ObjectModelCustomXmlItemPartManager()
		{
		}

		#region Load

		public override WorkItem<Object> Load()
		{
			BinaryData data = new BinaryData(Utilities.StreamToArray(base.PartStream));

			this.ExcelDocumentManager.Workbook.AddCustomXmlPart(data);

			return WorkItem.FromResult<Object>(data);
		}
		#endregion //Load

		#region Save

		public override WorkItem Save(object context)
		{
			var pair = context as Tuple<BinaryData, BinaryData>;
			if (pair == null)
				return null;

			// The item-properties part is created first with pair.Item2; this part's own bytes are
			// written only in the continuation chained with Then. A context that is not a
			// Tuple<BinaryData, BinaryData> writes nothing.
			return this.DocumentManager
							.CreatePart(ObjectModelCustomXmlItemPropsPartManager.Instance, pair.Item2, null)
							.Then(() =>
									{
										var data = pair.Item1;

										// The whole buffer is written starting at offset 0, with
										// no transformation.
										base.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
									});
		}
		#endregion //Save	

		#region ExcelDocumentManager
		public new ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}
		#endregion // ExcelDocumentManager
	}
}
