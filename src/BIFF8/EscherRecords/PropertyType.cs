/*
 * Every listed id fits in the 14 bits that ShapeContainer.BitMask.propID keeps of an entry's id
 * word, so a masked id can be cast to this enum; ids not listed here have no name.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	// Property ids of [MS-ODRAW].
	internal enum PropertyType : ushort
	{
		BLIPName = 0x0105,
		GeometryVertices = 0x0145,
		GeometrySegmentInfo = 0x0146,
		GeometryConnectionSites = 0x0151,
		GeometryConnectionSitesDirection = 0x0152,
		GeometryAdjustHandles = 0x0155,
		GeometryGuides = 0x0156,
		GeometryInscribe = 0x0157,
		GeometryFragments = 0x0159,
		FillStyleShadeColors = 0x0197,
		LineStyleDashStyle = 0x01CF,
		GroupShapeName = 0x0380,
		GroupShapeDescription = 0x0381,
		GroupShapeWrapPolygonVertices = 0x0383,
		DiagramRelationTable = 0x0504,
		LineLeftStyleDashStyle = 0x054F,
		LineTopStyleDashStyle = 0x058F,
		LineRightStyleDashStyle = 0x05CF,
		LineBottomStyleDashStyle = 0x060F,
		LineColumnStyleDashStyle = 0x064F,
		ClipVertices = 0x06C0,
		ClipSegmentsInfo = 0x06C1,
	}
}
