/*
 * Connects the workbook object model to package loading and saving. The constructor registers five
 * part managers by relationship type, loading routes each ctrlProp part's result into the
 * workbook's cache, and Save creates the workbook's parts in a fixed order.
 */
using System;
using System.IO.Packaging;

using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal class ObjectModelExcelDocumentManager : DocumentManager
	{
		public ObjectModelExcelDocumentManager(Workbook workbook, Package package)
			: base(package)
		{
			this.Workbook = workbook;

			this.RegisterPartManager(ObjectModelCorePropertiesPartManager.Instance);
			this.RegisterPartManager(ObjectModelCustomXmlItemPartManager.Instance);
			this.RegisterPartManager(ObjectModelCustomXmlItemPropsPartManager.Instance);
			this.RegisterPartManager(ObjectModelConnectionsPartManager.Instance);
			this.RegisterPartManager(ObjectModelCtrlPropPartManager.Instance);
		}

		public Workbook Workbook { get; private set; }

		protected override void OnPartLoaded(PartManagerBase partManager, Object result)
		{
			// Results from the other part managers are not collected here; a ctrlProp result must
			// be a RoundTripControlData or the cast throws.
			if (partManager == ObjectModelCtrlPropPartManager.Instance)
				this.Workbook.CtrlPropsCache.Add((RoundTripControlData)result);
		}

		public void Save()
		{
			// No part is being saved at this point, so each CreatePart here hangs its part off the
			// package root, and a null id lets the package generate one.
			this.CreatePart(ObjectModelCorePropertiesPartManager.Instance, null, null);

			foreach (Tuple<BinaryData, BinaryData> pair in this.Workbook.CustomXmlParts)
				this.CreatePart(ObjectModelCustomXmlItemPartManager.Instance, pair, null);

			if (this.Workbook.ExternalConnectionsCache != null)
				this.CreatePart(ObjectModelConnectionsPartManager.Instance, null, null);

			foreach (RoundTripControlData ctrlPrps in this.Workbook.CtrlPropsCache)
				this.CreatePart(ObjectModelCtrlPropPartManager.Instance, ctrlPrps, null);
		}
	}
}
