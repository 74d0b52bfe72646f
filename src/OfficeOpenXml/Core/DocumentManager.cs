/*
 * Reads and writes a package through part managers registered by relationship type. Load walks
 * relationships depth first from the package root and hands each reachable part to the manager for
 * its relationship type; OnPartLoaded lets subclasses collect the results. CreatePart adds a part
 * under the part currently being saved, or under the root, so CreatePart calls nested inside a
 * manager's Save build a tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class DocumentManager
	{
		private readonly Package package;
		private readonly Dictionary<String, PartManagerBase> partManagers = new Dictionary<String, PartManagerBase>();
		private readonly HashSet<Uri> loadedParts = new HashSet<Uri>();
		private PackagePart currentPart;

		public DocumentManager(Package package)
		{
			this.package = package;
		}

		protected void RegisterPartManager(PartManagerBase partManager)
		{
			// A later manager with the same relationship type replaces the earlier one.
			this.partManagers[partManager.RelationshipType] = partManager;
		}

		#region Load

		public void Load()
		{
			this.LoadRelationships(this.package.GetRelationships());
		}

		private void LoadRelationships(PackageRelationshipCollection relationships)
		{
			foreach (PackageRelationship relationship in relationships)
			{
				if (relationship.TargetMode != TargetMode.Internal)
					continue;

				Uri partUri = PackUriHelper.ResolvePartUri(relationship.SourceUri, relationship.TargetUri);
				// The set skips a part reached through a second relationship, which also stops
				// relationship cycles from recursing without end.
				if (!this.package.PartExists(partUri) || !this.loadedParts.Add(partUri))
					continue;

				PackagePart part = this.package.GetPart(partUri);
				PartManagerBase partManager;
				if (this.partManagers.TryGetValue(relationship.RelationshipType, out partManager))
				{
					using (Stream stream = part.GetStream(FileMode.Open, FileAccess.Read))
					{
						partManager.DocumentManager = this;
						partManager.PartStream = stream;
						this.OnPartLoaded(partManager, partManager.Load().Result);
					}
				}

				// A part's relationships are followed even when no manager handled it, and only
				// after its own result is delivered, so a parent's result arrives before its
				// children's.
				this.LoadRelationships(part.GetRelationships());
			}
		}

		protected virtual void OnPartLoaded(PartManagerBase partManager, Object result)
		{
		}
		#endregion // Load

		#region CreatePart

		public WorkItem CreatePart(PartManagerBase partManager, Object context, String relationshipId)
		{
			int number = 1;
			// For '/customXml/item{0}.xml' this tries item1.xml, then item2.xml and so on, up to
			// the first free name; a name without '{0}' is used as it is.
			Uri partUri = new Uri(String.Format(partManager.PartName, number), UriKind.Relative);
			while (partManager.PartName.Contains("{0}") && this.package.PartExists(partUri))
				partUri = new Uri(String.Format(partManager.PartName, ++number), UriKind.Relative);

			PackagePart part = this.package.CreatePart(partUri, partManager.ContentType, CompressionOption.Normal);

			if (this.currentPart == null)
				this.package.CreateRelationship(partUri, TargetMode.Internal, partManager.RelationshipType, relationshipId);
			else
				this.currentPart.CreateRelationship(partUri, TargetMode.Internal, partManager.RelationshipType, relationshipId);

			PackagePart parentPart = this.currentPart;
			this.currentPart = part;
			try
			{
				using (Stream stream = part.GetStream(FileMode.Create, FileAccess.Write))
				{
					partManager.DocumentManager = this;
					partManager.PartStream = stream;
					// The stream is closed when this returns, so the manager must finish writing
					// inside Save; a null result becomes a new WorkItem.
					return partManager.Save(context) ?? new WorkItem();
				}
			}
			finally
			{
				// Restoring the parent makes the next sibling attach to the same parent.
				this.currentPart = parentPart;
			}
		}
		#endregion // CreatePart
	}
}
