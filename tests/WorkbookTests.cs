/*
 * Round-trips workbooks through Workbook.Save and Workbook.Load in memory streams. Two tests build
 * Open XML packages by hand with System.IO.Packaging, holding parts that Workbook has no model
 * for, then check with the same API that a load followed by a save writes them back with their
 * contents and relationships. The others cover document properties, including a padded or blank
 * author.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using Infragistics.Documents.Excel;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	public class WorkbookTests
	{
		/// <summary>
		/// Relationship types are this prefix plus a short name, so AddPart and Targets must build
		/// them the same way.
		/// </summary>
		private const String RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";

		[Fact]
		public void DocumentPropertiesRoundTrip()
		{
			Workbook workbook = new Workbook();
			DocumentProperties properties = workbook.DocumentProperties;
			properties.Title = "Title";
			properties.Subject = "Subject";
			// The padded author loads back as "Author", trimmed on the way through.
			properties.Author = " Author ";
			properties.Keywords = "Keywords";
			properties.Comments = "Comments";
			properties.Category = "Category";
			properties.Status = "Status";

			DocumentProperties loaded = Workbook.Load(Save(workbook)).DocumentProperties;

			Assert.Equal(new[] { "Title", "Subject", "Author", "Keywords", "Comments", "Category", "Status" },
				new[] { loaded.Title, loaded.Subject, loaded.Author, loaded.Keywords, loaded.Comments, loaded.Category, loaded.Status });
		}

		[Fact]
		public void BlankAuthorWritesNoCreator()
		{
			Workbook workbook = new Workbook();
			workbook.DocumentProperties.Author = "  ";

			using (Package package = Package.Open(Save(workbook), FileMode.Open, FileAccess.Read))
			{
				XDocument core = XDocument.Load(package.GetPart(new Uri("/docProps/core.xml", UriKind.Relative)).GetStream());
				String[] names = core.Root.Elements().Select(e => e.Name.LocalName).ToArray();

				// A whitespace-only author leaves no creator element, so only created and modified
				// remain, and a workbook with no connections gets no connections part.
				Assert.Equal(new[] { "created", "modified" }, names);
				Assert.False(package.PartExists(new Uri("/xl/connections.xml", UriKind.Relative)));
			}
		}

		[Fact]
		public void CustomXmlPartsRoundTrip()
		{
			MemoryStream stream = new MemoryStream();
			using (Package package = Package.Open(stream, FileMode.Create))
			{
				PackagePart workbookPart = AddPart(package, null, "/xl/workbook.xml", "officeDocument", "<workbook/>");
				for (int i = 1; i <= 2; i++)
				{
					// Each item hangs off the workbook part and has its own props part, so the
					// pairing can be checked after the save.
					PackagePart item = AddPart(package, workbookPart, "/customXml/item" + i + ".xml", "customXml", "<data" + i + "/>");
					AddPart(package, item, "/customXml/itemProps" + i + ".xml", "customXmlProps", "<props" + i + "/>");
				}
			}

			using (Package package = Package.Open(Save(Workbook.Load(stream)), FileMode.Open, FileAccess.Read))
			{
				// After the save the items are found through package-level relationships, and each
				// keeps exactly one props relationship, as Single requires.
				PackagePart[] items = Targets(package, package.GetRelationships(), "customXml");
				Assert.Equal(new[] { "<data1/>", "<data2/>" }, items.Select(Read));
				Assert.Equal(new[] { "<props1/>", "<props2/>" }, items.Select(p => Read(Targets(package, p.GetRelationships(), "customXmlProps").Single())));
			}
		}

		[Fact]
		public void ConnectionsAndControlPropertiesRoundTrip()
		{
			MemoryStream stream = new MemoryStream();
			using (Package package = Package.Open(stream, FileMode.Create))
			{
				PackagePart workbookPart = AddPart(package, null, "/xl/workbook.xml", "officeDocument", "<workbook/>");
				AddPart(package, workbookPart, "/xl/connections.xml", "connections", "<connections/>");
				PackagePart sheet = AddPart(package, workbookPart, "/xl/worksheets/sheet1.xml", "worksheet", "<worksheet/>");
				AddPart(package, sheet, "/xl/ctrlProps/ctrlProp7.xml", "ctrlProp", "<formControlPr objectType=\"CheckBox\"/>");
				AddPart(package, sheet, "/xl/ctrlProps/ctrlProp9.xml", "ctrlProp", "<formControlPr objectType=\"Button\"/>");
			}

			using (Package package = Package.Open(Save(Workbook.Load(stream)), FileMode.Open, FileAccess.Read))
			{
				Assert.Equal("<connections/>", Read(package.GetPart(new Uri("/xl/connections.xml", UriKind.Relative))));
				// The control property parts are renumbered from the first free number, keeping
				// their order: ctrlProp7 becomes ctrlProp1 and ctrlProp9 becomes ctrlProp2.
				Assert.Equal(new[] { "<formControlPr objectType=\"CheckBox\"/>", "<formControlPr objectType=\"Button\"/>" },
					new[] { "/xl/ctrlProps/ctrlProp1.xml", "/xl/ctrlProps/ctrlProp2.xml" }.Select(n => Read(package.GetPart(new Uri(n, UriKind.Relative)))));
			}
		}

		private static MemoryStream Save(Workbook workbook)
		{
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			return stream;
		}

		private static PackagePart AddPart(Package package, PackagePart source, String name, String relationshipType, String text)
		{
			PackagePart part = package.CreatePart(new Uri(name, UriKind.Relative), "application/xml");
			using (Stream stream = part.GetStream())
				stream.Write(Encoding.UTF8.GetBytes(text));

			// A null source gives a package-level relationship with the absolute part URI;
			// otherwise the target is relative to the source, so /customXml/item1.xml from
			// /xl/workbook.xml is stored as ../customXml/item1.xml.
			if (source == null)
				package.CreateRelationship(part.Uri, TargetMode.Internal, RelationshipsNamespace + relationshipType);
			else
				source.CreateRelationship(PackUriHelper.GetRelativeUri(source.Uri, part.Uri), TargetMode.Internal, RelationshipsNamespace + relationshipType);
			return part;
		}

		private static PackagePart[] Targets(Package package, PackageRelationshipCollection relationships, String relationshipType)
		{
			// Keeps the relationships of the given type and resolves each target against its
			// source to fetch the part.
			return relationships.Where(r => r.RelationshipType == RelationshipsNamespace + relationshipType)
				.Select(r => package.GetPart(PackUriHelper.ResolvePartUri(r.SourceUri, r.TargetUri))).ToArray();
		}

		private static String Read(PackagePart part)
		{
			// Reads the whole part as text; the StreamReader's default UTF-8 decoding matches the
			// UTF-8 bytes AddPart writes.
			using (StreamReader reader = new StreamReader(part.GetStream()))
				return reader.ReadToEnd();
		}
	}
}
