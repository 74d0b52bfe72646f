/*
 * The workbook object model: document properties, plus custom XML parts and control-property parts
 * that are only kept to be written back. Load opens the stream as a read-only package and lets
 * ObjectModelExcelDocumentManager walk it; Save creates a new package over the stream and has the
 * same manager write the parts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel
{
	public class Workbook
	{
		private readonly DocumentProperties documentProperties = new DocumentProperties();
		private readonly List<Tuple<BinaryData, BinaryData>> customXmlParts = new List<Tuple<BinaryData, BinaryData>>();
		private readonly List<RoundTripControlData> ctrlPropsCache = new List<RoundTripControlData>();

		public DocumentProperties DocumentProperties
		{
			get { return this.documentProperties; }
		}

		internal RoundTripControlData ExternalConnectionsCache { get; set; }

		// Form-control properties: no worksheet in this code owns them, so the workbook keeps them in load order.
		internal List<RoundTripControlData> CtrlPropsCache
		{
			get { return this.ctrlPropsCache; }
		}

		internal List<Tuple<BinaryData, BinaryData>> CustomXmlParts
		{
			get { return this.customXmlParts; }
		}

		public static Workbook Load(Stream stream)
		{
			Workbook workbook = new Workbook();

			// The package is disposed once loading returns, so anything kept from its parts must
			// have been copied out by then.
			using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
			{
				new ObjectModelExcelDocumentManager(workbook, package).Load();
			}

			return workbook;
		}

		public void Save(Stream stream)
		{
			using (Package package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite))
			{
				new ObjectModelExcelDocumentManager(this, package).Save();
			}
		}

		internal void AddCustomXmlPart(BinaryData data)
		{
			// The properties slot starts null, and AddCustomXmlPropertiesPart fills it.
			this.customXmlParts.Add(Tuple.Create(data, (BinaryData)null));
		}

		// The properties part is reached from its item, so it belongs to the item added just before.
		internal void AddCustomXmlPropertiesPart(BinaryData data)
		{
			// With no item added yet the index is -1, and the list indexer throws.
			int index = this.customXmlParts.Count - 1;
			this.customXmlParts[index] = Tuple.Create(this.customXmlParts[index].Item1, data);
		}
	}
}
