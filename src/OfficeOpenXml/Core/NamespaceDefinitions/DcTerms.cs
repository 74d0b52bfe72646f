/*
 * Writes and reads the dcterms created and modified dates of the core properties part. Dates are
 * written in UTC to whole seconds with an xsi:type of dcterms:W3CDTF, and they are read back as
 * UTC DateTime values.
 */
using System;
using System.Globalization;
using System.Xml;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal static class DcTerms
	{
		public const String Namespace = "http://purl.org/dc/terms/";
		public const String Prefix = "dcterms";
		public const String XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

		public static void WriteCreatedElement(XmlPartManagerBase partManager, DateTime created)
		{
			WriteW3CDTFElement(partManager, "created", created);
		}

		public static void WriteModifiedElement(XmlPartManagerBase partManager, DateTime modified)
		{
			WriteW3CDTFElement(partManager, "modified", modified);
		}

		public static void ReadCreatedElement(XmlPartManagerBase partManager, out DateTime created)
		{
			created = XmlConvert.ToDateTime(partManager.CurrentElement.Value, XmlDateTimeSerializationMode.Utc);
		}

		public static void ReadModifiedElement(XmlPartManagerBase partManager, out DateTime modified)
		{
			modified = XmlConvert.ToDateTime(partManager.CurrentElement.Value, XmlDateTimeSerializationMode.Utc);
		}

		private static void WriteW3CDTFElement(XmlPartManagerBase partManager, String localName, DateTime value)
		{
			partManager.XmlWriteManager.WriteStartElement(Prefix, localName, Namespace);
			partManager.XmlWriteManager.WriteAttributeString("xsi", "type", XsiNamespace, "dcterms:W3CDTF");
			// Local and unspecified times are converted to UTC and their fractional seconds are
			// dropped, so 14:30:15.7 local at UTC+02:00 is written as 12:30:15Z; the invariant
			// culture keeps the digits and separators independent of the thread's culture.
			partManager.XmlWriteManager.WriteString(value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
		}
	}
}
