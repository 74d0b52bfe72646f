/*
 * Round-trips control-properties parts, using one shared Instance. Load parses the part stream
 * into a RoundTripControlData and returns it as the result without storing it on the workbook.
 * Save writes only from the context it is given, so the part is reproduced only when that same
 * kind of object is handed back.
 */
using System;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelCtrlPropPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.CtrlPropPartManager
	{
		public static readonly ObjectModelCtrlPropPartManager Instance = new ObjectModelCtrlPropPartManager();

		private ObjectModelCtrlPropPartManager()
		{
		}


		#region ExcelDocumentManager

		public new ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(OfficeOpenXml.Core.PartManagers.PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		public override WorkItem<Object> Load()
		{
            return WorkItem.FromResult<Object>(RoundTripControlData.Load(this.ExcelDocumentManager, base.PartStream, base.ContentType));
		}

		public override WorkItem Save(Object context)
		{
			// Any other context type, or null, writes nothing and returns null.
			var ctrlPrps = context as RoundTripControlData;
            if (ctrlPrps == null)
                return null;

			return ctrlPrps.Save(this.ExcelDocumentManager, base.PartStream);
		}
		#endregion // ExcelDocumentManager
	}
}
