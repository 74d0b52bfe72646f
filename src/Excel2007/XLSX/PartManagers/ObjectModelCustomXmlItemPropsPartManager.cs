/*
 * Handles a custom XML item-properties part as opaque bytes. Load copies the stream into a
 * BinaryData, adds it to the workbook's properties parts and returns it. Save copies a BinaryData
 * context back into the stream byte for byte. The custom XML item manager reaches this manager
 * through CreatePart, handing it pair.Item2.
 */
using System;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelCustomXmlItemPropsPartManager : CustomXmlItemPropsPartManager
	{
		public static readonly ObjectModelCustomXmlItemPropsPartManager Instance = new ObjectModelCustomXmlItemPropsPartManager();

		private ObjectModelCustomXmlItemPropsPartManager()
		{
		}

		#region Load

		public override WorkItem<Object> Load()
		{
			var data = new BinaryData(Utilities.StreamToArray(base.PartStream));

			this.ExcelDocumentManager.Workbook.AddCustomXmlPropertiesPart(data);

			return WorkItem.FromResult<Object>(data);
		}
		#endregion //Load

		#region Save

		public override WorkItem Save(Object context)
		{
			var data = context as BinaryData;
			// A context of any other type, or null, writes nothing.
			if (data == null)
				return null;

			// Writes the full buffer from offset 0, reproducing the loaded bytes.
			base.PartStream.Write(data.Buffer, 0, data.Buffer.Length);

			// The write is done synchronously, so no work item is returned.
			return null;
		}
		#endregion //Save	

		#region ExcelDocumentManager
		public new ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}
		#endregion // ExcelDocumentManager
	}
}
