/*
 * Writes and reads the core-properties elements of a package's properties part. The write helpers
 * open an element and write its text. WriteCorePropertiesElement also declares the dc, dcterms and
 * xsi prefixes on the root so child elements can reuse them. The read helpers take the text of the
 * part manager's CurrentElement, which XmlPartManagerBase.Load sets just before running a
 * registered callback.
 */
using System;
using System.Xml.Linq;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	// Each Write*Element writes the start element and its text; the caller writes the end element.
	internal static class CoreProperties
	{
		public const String Namespace = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
		public const String Prefix = "cp";

		public static void WriteCorePropertiesElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(Prefix, "coreProperties", Namespace);
			// An attribute with the xmlns prefix is written as a namespace declaration, not as an
			// ordinary attribute.
			partManager.XmlWriteManager.WriteAttributeString("xmlns", DcElements.Prefix, null, DcElements.Namespace);
			partManager.XmlWriteManager.WriteAttributeString("xmlns", DcTerms.Prefix, null, DcTerms.Namespace);
			partManager.XmlWriteManager.WriteAttributeString("xmlns", "xsi", null, DcTerms.XsiNamespace);
		}

		public static void WriteCategoryElement(XmlPartManagerBase partManager, String category)
		{
			WriteElement(partManager, "category", category);
		}

		public static void WriteContentStatusElement(XmlPartManagerBase partManager, String contentStatus)
		{
			WriteElement(partManager, "contentStatus", contentStatus);
		}

		// id is the keywords' language, written as xml:lang.
		public static void WriteKeywordsElement(XmlPartManagerBase partManager, String id, String keywords)
		{
			partManager.XmlWriteManager.WriteStartElement(Prefix, "keywords", Namespace);
			// A null language writes no xml:lang attribute at all.
			if (id != null)
				partManager.XmlWriteManager.WriteAttributeString("xml", "lang", null, id);
			partManager.XmlWriteManager.WriteString(keywords);
		}

		public static void WriteLastModifiedByElement(XmlPartManagerBase partManager, String lastModifiedBy)
		{
			WriteElement(partManager, "lastModifiedBy", lastModifiedBy);
		}

		public static void ReadCategoryElement(XmlPartManagerBase partManager, out String category)
		{
			// Value joins the text of all descendant nodes, so nested markup is flattened into one
			// string.
			category = partManager.CurrentElement.Value;
		}

		public static void ReadContentStatusElement(XmlPartManagerBase partManager, out String contentStatus)
		{
			contentStatus = partManager.CurrentElement.Value;
		}

		public static void ReadKeywordsElement(XmlPartManagerBase partManager, out String id, out String keywords)
		{
			// Casting an absent attribute to string yields null, which matches a keywords element
			// written without a language.
			id = (String)partManager.CurrentElement.Attribute(XNamespace.Xml + "lang");
			keywords = partManager.CurrentElement.Value;
		}

		public static void ReadLastModifiedByElement(XmlPartManagerBase partManager, out String lastModifiedBy)
		{
			lastModifiedBy = partManager.CurrentElement.Value;
		}

		private static void WriteElement(XmlPartManagerBase partManager, String localName, String value)
		{
			partManager.XmlWriteManager.WriteStartElement(Prefix, localName, Namespace);
			partManager.XmlWriteManager.WriteString(value);
		}
	}
}
