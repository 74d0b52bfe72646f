/*
 * Maps the package core-properties part to and from the workbook's DocumentProperties. For
 * loading, the constructor registers one handler for each element. The coreProperties root handler
 * pushes DocumentProperties onto the context stack, and each child handler looks it up there, so
 * child elements only take effect after the root has run. Saving opens the root, writes each
 * non-empty property as an element and closes it straight away, then closes the root. Created,
 * modified and lastModifiedBy values are read on load but not kept.
 */
using System;

using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelCorePropertiesPartManager : CorePropertiesPartManager
	{
		public static readonly ObjectModelCorePropertiesPartManager Instance = new ObjectModelCorePropertiesPartManager();

		private ObjectModelCorePropertiesPartManager()
		{
			// Each key is a namespace URI joined directly to an element's local name, and the
			// handler passed with it is registered for that element.
			this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/category", LoadCategoryElement);
			this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/contentStatus", LoadContentStatusElement);
			// The root element's handler is the one that supplies the DocumentProperties that
			// every other handler here looks up.
			this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/coreProperties", LoadCorePropertiesElement);
			this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/keywords", LoadKeywordsElement);
			this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/lastModifiedBy", LoadLastModifiedByElement);
			this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/creator", LoadCreatorElement);
			this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/description", LoadDescriptionElement);
			this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/subject", LoadSubjectElement);
			this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/title", LoadTitleElement);
			this.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/created", LoadCreatedElement);
			this.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/modified", LoadModifiedElement);
		}

		#region SaveCore

		protected override WorkItem SaveCore(Object context)
		{
			var workbook = this.ExcelDocumentManager.Workbook;

			// Opens the coreProperties root element, which stays open for all the child elements
			// and is closed by the final WriteEndElement.
			CoreProperties.WriteCorePropertiesElement(this);

			if (!String.IsNullOrEmpty(workbook.DocumentProperties.Title))
			{
				DcElements.WriteTitleElement(this, workbook.DocumentProperties.Title);
				this.XmlWriteManager.WriteEndElement();
			}

			if (!String.IsNullOrEmpty(workbook.DocumentProperties.Subject))
			{
				DcElements.WriteSubjectElement(this, workbook.DocumentProperties.Subject);
				this.XmlWriteManager.WriteEndElement();
			}

			// Author is tested with IsNullOrWhiteSpace and trimmed, unlike the other properties:
			// an Author of "  Sales  " is written as "Sales", and "   " is skipped, while a Title
			// of "   " would be written as it stands.
			if (!String.IsNullOrWhiteSpace(workbook.DocumentProperties.Author))
			{
				DcElements.WriteCreatorElement(this, workbook.DocumentProperties.Author.Trim());
				this.XmlWriteManager.WriteEndElement();
			}

            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Keywords))
			{
				// No id is passed, matching the load side, which discards the id it reads.
				CoreProperties.WriteKeywordsElement(this, null, workbook.DocumentProperties.Keywords);
				this.XmlWriteManager.WriteEndElement();
			}

			if (!String.IsNullOrEmpty(workbook.DocumentProperties.Comments))
			{
				DcElements.WriteDescriptionElement(this, workbook.DocumentProperties.Comments);
				this.XmlWriteManager.WriteEndElement();
			}

			// lastModifiedBy is filled from the same trimmed Author, because the loaded
			// lastModifiedBy value is never stored.
			if (!String.IsNullOrWhiteSpace(workbook.DocumentProperties.Author))
			{
				CoreProperties.WriteLastModifiedByElement(this, workbook.DocumentProperties.Author.Trim());
				this.XmlWriteManager.WriteEndElement();
			}

			// always write created and modified time
			DateTime timeNow = DateTime.Now;

			// Both elements share one DateTime.Now reading, so created always equals modified in
			// the output; the times read on load are discarded, so they cannot be carried over.
			DcTerms.WriteCreatedElement(this, timeNow);
			this.XmlWriteManager.WriteEndElement();
			DcTerms.WriteModifiedElement(this, timeNow);
			this.XmlWriteManager.WriteEndElement();

			if (!String.IsNullOrEmpty(workbook.DocumentProperties.Category))
			{
				CoreProperties.WriteCategoryElement(this, workbook.DocumentProperties.Category);
				this.XmlWriteManager.WriteEndElement();
			}

			if (!String.IsNullOrEmpty(workbook.DocumentProperties.Status))
			{
				CoreProperties.WriteContentStatusElement(this, workbook.DocumentProperties.Status);
				this.XmlWriteManager.WriteEndElement();
			}

			// Closes the coreProperties root opened at the start; every child element above is
			// already closed, so this end tag is the root's.
			this.XmlWriteManager.WriteEndElement();

			// No follow-up work item is returned, because all output has been written
			// synchronously above.
			return null;
		}
		#endregion //SaveCore	
   
		#region LoadCategoryElement
		private static void LoadCategoryElement(XmlPartManagerBase partManager)
		{
			// A null result means the root handler has not pushed a DocumentProperties, and the
			// element is then skipped without being read.
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String category;

			CoreProperties.ReadCategoryElement(partManager, out category);
			docProps.Category = category;
		}
		#endregion //LoadCategoryElement	
    
		#region LoadContentStatusElement
		private static void LoadContentStatusElement(XmlPartManagerBase partManager)
		{
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String contentStatus;

			CoreProperties.ReadContentStatusElement(partManager, out contentStatus);
			docProps.Status = contentStatus;
		}
		#endregion //LoadContentStatusElement	

		#region LoadCorePropertiesElement
		private static void LoadCorePropertiesElement(XmlPartManagerBase partManager)
		{
			var workbook = GetExcelDocumentManager(partManager).Workbook;

			// The object pushed is the workbook's own DocumentProperties, so the child handlers
			// write straight into the workbook; nothing here pops it.
			partManager.ContextStack.Push(workbook.DocumentProperties);
		}
		#endregion //LoadCorePropertiesElement	
    
		#region LoadCreatedElement
		private static void LoadCreatedElement(XmlPartManagerBase partManager)
		{
			DateTime created;

			// The value is read and then dropped, so after loading and saving, the file carries
			// the save time instead.
			DcTerms.ReadCreatedElement(partManager, out created);

			// ### currently this information is not part of our object model
		}
		#endregion //LoadCreatedElement	
    
		#region LoadCreatorElement
		private static void LoadCreatorElement(XmlPartManagerBase partManager)
		{
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String creator;

			DcElements.ReadCreatorElement(partManager, out creator);
			docProps.Author = creator;
		}
		#endregion //LoadCreatorElement	

		#region LoadDescriptionElement
		private static void LoadDescriptionElement(XmlPartManagerBase partManager)
		{
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String description;

			DcElements.ReadDescriptionElement(partManager, out description);
			docProps.Comments = description;
		}
		#endregion //LoadDescriptionElement	

		#region LoadKeywordsElement
		private static void LoadKeywordsElement(XmlPartManagerBase partManager)
		{
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String id;
			String keywords;

			// Only the keyword text is kept; the id read alongside it is discarded.
			CoreProperties.ReadKeywordsElement(partManager, out id, out keywords);
			docProps.Keywords = keywords;
		}
		#endregion //LoadKeywordsElement	

		#region LoadLastModifiedByElement
		private static void LoadLastModifiedByElement(XmlPartManagerBase partManager)
		{
			String lastModifiedBy;

			// The value is dropped; on save, lastModifiedBy is rebuilt from Author.
			CoreProperties.ReadLastModifiedByElement(partManager, out lastModifiedBy);

			// ### currently this information is not part of our object model
		}
		#endregion //LoadLastModifiedByElement	

		#region LoadModifiedElement
		private static void LoadModifiedElement(XmlPartManagerBase partManager)
		{
			DateTime modified;

			// Dropped like created; the saved modified time is the moment of saving.
			DcTerms.ReadModifiedElement(partManager, out modified);

			// ### currently this information is not part of our object model
		}
		#endregion //LoadModifiedElement	

		#region LoadSubjectElement
		private static void LoadSubjectElement(XmlPartManagerBase partManager)
		{
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String subject;

			DcElements.ReadSubjectElement(partManager, out subject);
			docProps.Subject = subject;
		}
		#endregion //LoadSubjectElement	

		#region LoadTitleElement
		private static void LoadTitleElement(XmlPartManagerBase partManager)
		{
			var docProps = partManager.ContextStack.Get<DocumentProperties>();
			if (docProps == null)
				return;

			String title;

			DcElements.ReadTitleElement(partManager, out title);
			docProps.Title = title;
		}
		#endregion //LoadTitleElement	


		#region ExcelDocumentManager
		public new ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		/// <summary>
		/// Throws InvalidCastException if the part's document manager is not an
		/// ObjectModelExcelDocumentManager.
		/// </summary>
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}
		#endregion // ExcelDocumentManager
	}
}
