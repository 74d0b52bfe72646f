using System;
using System.IO;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	// Part managers are singletons: the document manager hands each one its stream before Load or Save.
	internal abstract class PartManagerBase
	{
		protected PartManagerBase(String contentType, String relationshipType, String partName)
		{
			this.ContentType = contentType;
			this.RelationshipType = relationshipType;
			this.PartName = partName;
		}

		public String ContentType { get; private set; }

		public String RelationshipType { get; private set; }

		// "{0}" stands for the part's number, the first one free.
		public String PartName { get; private set; }

		public DocumentManager DocumentManager { get; internal set; }

		public Stream PartStream { get; internal set; }

		public abstract WorkItem<Object> Load();

		public abstract WorkItem Save(Object context);
	}
}
