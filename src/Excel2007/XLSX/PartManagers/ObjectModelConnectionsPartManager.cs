/*
 * Keeps the workbook's external connections part as round-trip data, using one shared Instance.
 * Load parses the part stream into a RoundTripControlData object, stores it in the workbook's
 * ExternalConnectionsCache and also returns it as the result. Save writes that same cached object
 * back out, so the part is only written when the cache holds something.
 */
using System;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelConnectionsPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.ConnectionsPartManager
	{
		public static readonly ObjectModelConnectionsPartManager Instance = new ObjectModelConnectionsPartManager();

		private ObjectModelConnectionsPartManager()
		{
		}


		#region ExcelDocumentManager

		public new ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(OfficeOpenXml.Core.PartManagers.PartManagerBase partManager)
		{
			// The cast throws InvalidCastException if the part belongs to any other kind of
			// document manager.
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		public override WorkItem<Object> Load()
		{
			var cacheData = RoundTripControlData.Load(this.ExcelDocumentManager, base.PartStream, base.ContentType);
			this.ExcelDocumentManager.Workbook.ExternalConnectionsCache = cacheData;
			return WorkItem.FromResult<Object>(cacheData);
		}

		public override WorkItem Save(Object context)
		{
			var cacheData = this.ExcelDocumentManager.Workbook.ExternalConnectionsCache;
			// With no cache, the part stream is left untouched and null is returned instead of a
			// work item.
			if (cacheData == null)
				return null;

			return cacheData.Save(this.ExcelDocumentManager, base.PartStream);
		}
		#endregion // ExcelDocumentManager
	}

}
