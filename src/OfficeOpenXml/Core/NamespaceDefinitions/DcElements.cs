/*
 * Writes and reads the Dublin Core title, subject, creator and description elements of the core
 * properties part, using the dc prefix that the coreProperties root declares. Each write leaves
 * its element open for the caller to close. Each read returns the current element's text, which is
 * empty rather than null for an empty element.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal static class DcElements
	{
		public const String Namespace = "http://purl.org/dc/elements/1.1/";
		public const String Prefix = "dc";

		public static void WriteCreatorElement(XmlPartManagerBase partManager, String creator)
		{
			WriteElement(partManager, "creator", creator);
		}

		public static void WriteDescriptionElement(XmlPartManagerBase partManager, String description)
		{
			WriteElement(partManager, "description", description);
		}

		public static void WriteSubjectElement(XmlPartManagerBase partManager, String subject)
		{
			WriteElement(partManager, "subject", subject);
		}

		public static void WriteTitleElement(XmlPartManagerBase partManager, String title)
		{
			WriteElement(partManager, "title", title);
		}

		public static void ReadCreatorElement(XmlPartManagerBase partManager, out String creator)
		{
			creator = partManager.CurrentElement.Value;
		}

		public static void ReadDescriptionElement(XmlPartManagerBase partManager, out String description)
		{
			description = partManager.CurrentElement.Value;
		}

		public static void ReadSubjectElement(XmlPartManagerBase partManager, out String subject)
		{
			subject = partManager.CurrentElement.Value;
		}

		public static void ReadTitleElement(XmlPartManagerBase partManager, out String title)
		{
			title = partManager.CurrentElement.Value;
		}

		private static void WriteElement(XmlPartManagerBase partManager, String localName, String value)
		{
			// Passing the namespace along with the prefix lets the writer reuse the dc declaration
			// already in scope instead of writing a new one.
			partManager.XmlWriteManager.WriteStartElement(Prefix, localName, Namespace);
			partManager.XmlWriteManager.WriteString(value);
		}
	}
}
