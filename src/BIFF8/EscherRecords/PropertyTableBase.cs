/*
 * Reads and writes an Escher property table. The table is a run of 6-byte entries, each a 16-bit
 * property id with flag bits plus a 32-bit value, followed by the variable-length data of the
 * complex entries. Load reads every fixed entry first, sorts the list by property type, then reads
 * each complex entry's trailing bytes in that sorted order. Save writes all entries and then the
 * complex data in list order. A non-complex entry flagged as a blip id sets the image on the
 * current shape context when that shape is an image. PropertyValue holds one entry: its flags and
 * either a raw uint or a BinaryData buffer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	#region PropertyTableBase
	internal abstract class PropertyTableBase : EscherRecordBase
	{
		/// <summary>
		/// Builds a table for saving. The instance field carries the entry count, and the record
		/// length is 6 bytes per entry plus each complex buffer's length. For example, two entries
		/// where one is complex with a 10-byte buffer give 6 + 6 + 10 = 22. A null list throws on
		/// properties.Count, and a complex entry whose Value is not BinaryData throws on the cast.
		/// </summary>
		public PropertyTableBase(List<PropertyTableBase.PropertyValue> properties)
			: this(3, (ushort)properties.Count, 0)
		{
			this.properties = properties;
			uint size = 0;
			foreach (PropertyTableBase.PropertyValue property in this.properties)
			{
				size += 6;
				if (property.IsComplex)
				{
					size += (uint)((BinaryData)property.Value).Buffer.Length;
				}
			}
			this.RecordLength = size;
		}

		/// <summary>
		/// Used when a record is read from a stream; the properties list stays null until Load
		/// fills it.
		/// </summary>
		public PropertyTableBase(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		#region PropertyValue

		[DebuggerDisplay("{propertyType} = {value}")]
		public class PropertyValue : IComparable<PropertyTableBase.PropertyValue>
		{
			public PropertyValue(PropertyType propertyType, object value)
				: this(propertyType, value, false, false)
			{
			}

			/// <summary>
			/// isBlipId marks a value that is a 1-based index into the load manager's images;
			/// isComplex marks a value that is the byte count of trailing data.
			/// </summary>
			public PropertyValue(PropertyType propertyType, object value, bool isComplex, bool isBlipId)
			{
				this.propertyType = propertyType;
				this.value = value;
				this.isComplex = isComplex;
				this.isBlipId = isBlipId;
			}

			PropertyType propertyType;

			bool isComplex;
			bool isBlipId;

			object value;

			public bool IsBlipId		
			{
				get
				{
					return isBlipId;
				}
			}

			public bool IsComplex			
			{
				get
				{
					return isComplex;
				}
			}

			#region IsIMsoArray

			/// <summary>
			/// Lists the complex properties whose trailing data begins with an array header:
			/// element count at bytes 0-1 and element size at bytes 4-5. Load uses this to decide
			/// how many bytes to read; a non-complex entry is never treated as an array.
			/// </summary>
			public bool IsIMsoArray
			{
				get
				{
					if (!isComplex)
					{
						return false;
					}

					switch (propertyType)
					{
						case PropertyType.GeometryVertices:
						case PropertyType.GeometrySegmentInfo:
						case PropertyType.GeometryConnectionSites:
						case PropertyType.GeometryConnectionSitesDirection:
						case PropertyType.GeometryAdjustHandles:
						case PropertyType.GeometryGuides:
						case PropertyType.GeometryInscribe:
						case PropertyType.GeometryFragments:
						case PropertyType.FillStyleShadeColors:
						case PropertyType.LineStyleDashStyle:
						case PropertyType.LineLeftStyleDashStyle:
						case PropertyType.LineTopStyleDashStyle:
						case PropertyType.LineRightStyleDashStyle:
						case PropertyType.LineBottomStyleDashStyle:
						case PropertyType.LineColumnStyleDashStyle:
						case PropertyType.ClipVertices:
						case PropertyType.ClipSegmentsInfo:
						case PropertyType.GroupShapeWrapPolygonVertices:
						case PropertyType.DiagramRelationTable:
							return true;
						default:
							return false;
					}
				}
			}

			#endregion IsIMsoArray

			public PropertyType PropertyType
			{
				get
				{
					return propertyType;
				}
			}

			/// <summary>
			/// Before Load's second pass, a complex entry's Value is the boxed uint byte count;
			/// afterwards it is BinaryData. Save unboxes non-complex values as uint.
			/// </summary>
			public object Value
			{
				get
				{
					return value;
				}
				set
				{
					this.value = value;
				}
			}

	

			/// <summary>
			/// Orders by the integer property id, so List.Sort puts entries in ascending id order;
			/// other must not be null.
			/// </summary>
			public int CompareTo(PropertyTableBase.PropertyValue other)
			{
				return (int)propertyType - (int)other.propertyType;
			}
		}

		#endregion

		protected List<PropertyValue> Properties
		{
			get
			{
				return properties;
			}
		}

		/// <summary>
		/// The stream must be positioned at the first entry, and Instance must hold the entry
		/// count. A null shape context only skips image assignment.
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			WorksheetShape shapeContext = loadManager.ContextStack.Get<WorksheetShape>();
			// Replaces any list given to the constructor, so a loaded table reflects only the
			// stream.
			properties = new List<PropertyValue>();
			for (int i = 0; i < this.Instance; i++)
			{
				ushort property = loadManager.CurrentRecordStream.ReadUInt16();
				uint propertyValue = loadManager.CurrentRecordStream.ReadUInt32();
				// The low bits masked by propID are the property id; fComplex and fBid are
				// separate flag bits in the same ushort.
				PropertyType propertyType = (PropertyType)(property & (ushort)ShapeContainer.BitMask.propID);
				bool isComplex = (property & (ushort)ShapeContainer.BitMask.fComplex) == (ushort)ShapeContainer.BitMask.fComplex;
				// An entry with fComplex set is never a blip id, even if fBid is also set; Save
				// sets both flags on complex entries.
				bool isBlipId = ((property & (ushort)ShapeContainer.BitMask.fBid) == (ushort)ShapeContainer.BitMask.fBid) && !isComplex;

				PropertyTableBase.PropertyValue newPropertyValue = new PropertyValue(propertyType, propertyValue, isComplex, isBlipId);

				if (isBlipId && shapeContext != null)
				{
					IWorksheetImage image = shapeContext as IWorksheetImage;
					if (image != null)
					{
						// Blip ids are 1-based: id 1 selects Images[0], and an id of 0 yields
						// index -1.
						image.Image = loadManager.Images[(int)propertyValue - 1].Image;
					}
				}

				this.properties.Add(newPropertyValue);
			}

			// Sorting happens before any trailing data is read, so complex data is consumed in
			// ascending property-id order rather than stream entry order.
			this.properties.Sort();

			foreach (PropertyTableBase.PropertyValue property in this.properties)
			{
				if (property.IsComplex)
				{
					// For a complex entry, the 32-bit value read earlier is the length of its
					// trailing data.
					int size = (int)(uint)property.Value;

					if (size == 0)
					{
						// A zero length reads nothing and stores an empty buffer, so Save writes a
						// value of 0 and no bytes for it.
						property.Value = new BinaryData(new byte[0]);
					}
					else if (property.IsIMsoArray)
					{
						// Fewer than 6 bytes cannot hold the array header, so the bytes are kept
						// raw.
						if (size < 6)
						{
							property.Value = new BinaryData(loadManager.CurrentRecordStream.ReadBytes(size));
						}
						else
						{
							byte[] complexHeaderBytes = loadManager.CurrentRecordStream.ReadBytes(6);

							ushort nElems = BitConverter.ToUInt16(complexHeaderBytes, 0);
							ushort cbElem = BitConverter.ToUInt16(complexHeaderBytes, 4);
							// An element size of 0xFFF0 is read as 4 bytes per element.
							int cbElem2 = cbElem == 0xFFF0 ? 4 : cbElem;

							int size1 = nElems * cbElem2;
							int size2 = size - 6;

							// Reads whichever is larger, the size computed from the header or the
							// declared size minus the header. For example, declared size 14 with 3
							// elements of size 0xFFF0 gives 3 * 4 = 12 against 14 - 6 = 8. That
							// reads 12 bytes and stores 18, more than the declared 14.
							int newSize = Math.Max(size1, size2);
							byte[] remainingBytes = loadManager.CurrentRecordStream.ReadBytes(newSize);

							// The stored buffer keeps the 6 header bytes in front, so Save writes
							// the array back as one blob.
							byte[] data = new byte[complexHeaderBytes.Length + remainingBytes.Length];
							Buffer.BlockCopy(complexHeaderBytes, 0, data, 0, complexHeaderBytes.Length);
							Buffer.BlockCopy(remainingBytes, 0, data, complexHeaderBytes.Length, remainingBytes.Length);

							property.Value = new BinaryData(data);
						}
					}
					else
					{
						property.Value = new BinaryData(loadManager.CurrentRecordStream.ReadBytes(size));
					}
				}
			}
		}



		/// <summary>
		/// Entries are written after base.Save. The two loops must stay separate: all 6-byte
		/// entries come first, then the complex payloads.
		/// </summary>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);

			foreach (PropertyTableBase.PropertyValue property in this.properties)
			{
				uint propertyValue = 0;
				ushort propertyType = 0;
				// The property id goes in the low bits, and flags are ORed in above it.
				propertyType |= (ushort)property.PropertyType;
				if (property.IsComplex)
				{
					propertyType |= (ushort)(ShapeContainer.BitMask.fComplex | ShapeContainer.BitMask.fBid);
					BinaryData data = property.Value as BinaryData;
					if (data != null)
					{
						// A complex entry's value is its buffer length; it stays 0 when Value is
						// not BinaryData, and then no data is written for it.
						propertyValue = (uint)data.Buffer.Length;
					}
				}
				else
				{
					// Unboxing throws InvalidCastException unless Value holds a boxed uint.
					propertyValue = (uint)property.Value;
				}

				if (property.IsBlipId)
				{
					propertyType |= (ushort)ShapeContainer.BitMask.fBid;
				}

				saveManager.CurrentRecordStream.Write(propertyType);
				saveManager.CurrentRecordStream.Write(propertyValue);
			}
			// Payloads follow in the same list order as the entries above, matching the lengths
			// written there.
			foreach (PropertyTableBase.PropertyValue property in this.properties)
			{
				if (property.IsComplex)
				{
					BinaryData data = property.Value as BinaryData;
					if (data != null)
					{
						saveManager.CurrentRecordStream.Write(data.Buffer);
					}
				}
			}
		}



		#region ToString

		/// <summary>
		/// Builds a readable dump of the base record and each property, with its index, type and
		/// value.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();

			sb.Append("------------------------------");
			sb.Append("\n");
			sb.Append(base.ToString());
			sb.Append("\n\n");

			if (this.properties != null)
			{
				for (int i = 0; i < this.properties.Count; i++)
				{
					sb.AppendFormat("Property {0}: {1}\n", i, this.properties[i].PropertyType);

					// These three properties are shown as UTF-16 text with the last 2 bytes
					// dropped (one trailing character). A buffer shorter than 2 bytes makes the
					// length negative and throws.
					if (this.properties[i].PropertyType == PropertyType.BLIPName ||
						this.properties[i].PropertyType == PropertyType.GroupShapeName ||
						this.properties[i].PropertyType == PropertyType.GroupShapeDescription)
					{
						sb.AppendFormat("\tValue: {0}\n", Encoding.Unicode.GetString(((BinaryData)this.properties[i].Value).Buffer, 0, ((BinaryData)this.properties[i].Value).Buffer.Length - 2));
						continue;
					}
					
					if (this.properties[i].Value is BinaryData)
					{
						// Other binary values appear as dash-separated hex pairs.
						sb.AppendFormat("\tValue: {0}\n", BitConverter.ToString(((BinaryData)this.properties[i].Value).Buffer));
					}
					else
					{
						sb.AppendFormat("\tValue: {0}\n", this.properties[i].Value);
					}
				}
			}

			sb.Append("------------------------------");
			return sb.ToString();
		}

		#endregion ToString
		/// <summary>
		/// Null for a table built with the byte/instance/length constructor until Load runs;
		/// ToString checks for that, but Save does not.
		/// </summary>
		List<PropertyValue> properties;
		#region PropertyTableBase Bit Masks

		// FillStyle_
		public const int FillStyleProp_fUsefRecolorFillAsPicture = 22;
		/// <summary>
		/// These constants are bit positions inside boolean property values. Each fUsef position is
		/// 16 above its matching flag; for example, fUsefFilled 20 pairs with fFilled 4.
		/// </summary>
		public const int FillStyleProp_fUsefUseShapeAnchor = 21;
		public const int FillStyleProp_fUsefFilled = 20;
		public const int FillStyleProp_fUsefHitTestFill =  19;
		public const int FillStyleProp_fUsefillShape = 18;
		public const int FillStyleProp_fUsefillUseRect = 17;
		public const int FillStyleProp_fUsefNoFillHitTest = 16;
		public const int FillStyleProp_fRecolorFillAsPicture = 6;
		public const int FillStyleProp_fUseShapeAnchor = 5;
		public const int FillStyleProp_fFilled = 4;
		public const int FillStyleProp_fHitTestFill =  3;
		public const int FillStyleProp_fillShape = 2;
		public const int FillStyleProp_fillUseRect = 1;
		public const int FillStyleProp_fNoFillHitTest = 0;

		// GroupShape_
		public const int GroupShapeProp_fUsefLayoutInCell = 31;
		public const int GroupShapeProp_fUsefIsBullet = 30;
		public const int GroupShapeProp_fUsefStandardHR = 29;
		public const int GroupShapeProp_fUsefNoshadeHR = 28;
		public const int GroupShapeProp_fUsefHorizRule = 27;
		public const int GroupShapeProp_fUsefUserDrawn = 26;
		public const int GroupShapeProp_fUsefAllowOverlap = 25;
		public const int GroupShapeProp_fUsefReallyHidden = 24;
		public const int GroupShapeProp_fUsefScriptAnchor = 23;
		public const int GroupShapeProp_fUsefEditedWrap = 22;
		public const int GroupShapeProp_fUsefBehindDocument= 21;
		public const int GroupShapeProp_fUsefOnDblClickNotify =  20;
		public const int GroupShapeProp_fUsefIsButton = 19;
		public const int GroupShapeProp_fUsefOneD = 18;
		public const int GroupShapeProp_fUsefHidden = 17;
		public const int GroupShapeProp_fUsefPrint = 16;
		/// <summary>
		/// Positions 0 to 15 are the flags themselves; positions 16 to 31 hold the matching fUsef
		/// bits.
		/// </summary>
		public const int GroupShapeProp_fLayoutInCell = 15;
		public const int GroupShapeProp_fIsBullet = 14;
		public const int GroupShapeProp_fStandardHR = 13;
		public const int GroupShapeProp_fNoshadeHR = 12;
		public const int GroupShapeProp_fHorizRule = 11;
		public const int GroupShapeProp_fUserDrawn = 10;
		public const int GroupShapeProp_fAllowOverlap = 9;
		public const int GroupShapeProp_fReallyHidden = 8;
		public const int GroupShapeProp_fScriptAnchor = 7;
		public const int GroupShapeProp_fEditedWrap = 6;
		public const int GroupShapeProp_fBehindDocument= 5;
		public const int GroupShapeProp_fOnDblClickNotify = 4;
		public const int GroupShapeProp_fIsButton = 3;
		public const int GroupShapeProp_fOneD = 2;
		public const int GroupShapeProp_fHidden = 1;
		public const int GroupShapeProp_fPrint = 0;

		// LineStyle_
		public const int LineStyleProp_fUsefLineOpaqueBackColor = 25;
		public const int LineStyleProp_fUsefInsetPen = 22;
		public const int LineStyleProp_fUsefInsetPenOK = 21;
		public const int LineStyleProp_fUsefArrowheadsOK = 20;
		public const int LineStyleProp_fUsefLine = 19;
		public const int LineStyleProp_fUsefHitTestLine = 18;
		public const int LineStyleProp_fUsefLineFillShape = 17;
		public const int LineStyleProp_fUsefNoLineDrawDash = 16;
		public const int LineStyleProp_fLineOpaqueBackColor = 9;
		public const int LineStyleProp_fInsetPen = 6;
		public const int LineStyleProp_fInsetPenOK =  5;
		public const int LineStyleProp_fArrowheadsOK = 4;
		public const int LineStyleProp_fLine =  3;
		public const int LineStyleProp_fHitTestLine = 2;
		public const int LineStyleProp_fLineFillShape = 1;
		public const int LineStyleProp_fNoLineDrawDash = 0;

		// Protection_
		public const int ProtectionProp_fUsefLockAgainstUngrouping = 25;
		public const int ProtectionProp_fUsefLockRotation = 24;
		public const int ProtectionProp_fUsefLockAspectRatio = 23;
		public const int ProtectionProp_fUsefLockPosition = 22;
		public const int ProtectionProp_fUsefLockAgainstSelect = 21;
		public const int ProtectionProp_fUsefLockCropping = 20;
		public const int ProtectionProp_fUsefLockVertices = 19;
		public const int ProtectionProp_fUsefLockText = 18;
		public const int ProtectionProp_fUsefLockAdjustHandles = 17;
		public const int ProtectionProp_fUsefLockAgainstGrouping = 16;
		public const int ProtectionProp_fLockAgainstUngrouping = 9;
		public const int ProtectionProp_fLockRotation = 8;
		public const int ProtectionProp_fLockAspectRatio = 7;
		public const int ProtectionProp_fLockPosition = 6;
		public const int ProtectionProp_fLockAgainstSelect = 5;
		public const int ProtectionProp_fLockCropping = 4;
		public const int ProtectionProp_fLockVertices = 3;
		public const int ProtectionProp_fLockText = 2;
		public const int ProtectionProp_fLockAdjustHandles = 1;
		public const int ProtectionProp_fLockAgainstGrouping = 0;

		// Shape_
		public const int ShapeProp_fUsefPolicyLabel = 25;
		public const int ShapeProp_fUsefPolicyBarcode = 24;
		public const int ShapeProp_fUsefFlipHOverride = 23;
		public const int ShapeProp_fUsefFlipVOverride = 22;
		public const int ShapeProp_fUsefOleIcon = 21;
		public const int ShapeProp_fUsefPreferRelativeResize = 20;
		public const int ShapeProp_fUsefLockShapeType = 19;
		public const int ShapeProp_fUsefInitiator = 18;
		public const int ShapeProp_fUsefDeleteAttachedObject = 17;
		public const int ShapeProp_fUsefBackground = 16;
		public const int ShapeProp_fPolicyLabel = 9;
		public const int ShapeProp_fPolicyBarcode = 8;
		public const int ShapeProp_fFlipHOverride = 7;
		public const int ShapeProp_fFlipVOverride = 6;
		public const int ShapeProp_fOleIcon = 5;
		public const int ShapeProp_fPreferRelativeResize = 4;
		public const int ShapeProp_fLockShapeType = 3;
		public const int ShapeProp_fInitiator = 2;
		public const int ShapeProp_fDeleteAttachedObject = 1;
		public const int ShapeProp_fBackground = 0;

		// Text_
		public const int TextProp_fUsefSelectText = 20;
		public const int TextProp_fUsefAutoTextMargin = 19;
		public const int TextProp_fUsefRotateText = 18;
		public const int TextProp_fUsefFitShapeToText = 17;
		public const int TextProp_fUsefFitTextToShape = 16;
		public const int TextProp_fSelectText = 4;
		public const int TextProp_fAutoTextMargin = 3;
		public const int TextProp_fRotateText = 2;
		public const int TextProp_fFitShapeToText = 1;
		public const int TextProp_fFitTextToShape = 0;

		#endregion
	}
	#endregion PropertyTableBase
}
