/*
 * Base for part managers whose parts are XML. Load parses the whole part and visits the root and
 * every descendant in document order. For each element whose namespace and local name match a
 * registered callback, it sets CurrentElement to that element and runs the callback; the result is
 * always null. Save wraps PartStream in an XmlWriter for SaveCore and disposes the writer
 * afterwards, which flushes the output.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal abstract class XmlPartManagerBase : PartManagerBase
	{
		private readonly Dictionary<String, Action<XmlPartManagerBase>> elementLoadedCallbacks = new Dictionary<String, Action<XmlPartManagerBase>>();

		protected XmlPartManagerBase(String contentType, String relationshipType, String partName)
			: base(contentType, relationshipType, partName)
		{
		}

		public ContextStack ContextStack { get; private set; }

		public XElement CurrentElement { get; private set; }

		public XmlWriter XmlWriteManager { get; private set; }

		protected void RegisterOnElementLoadedCallback(String elementName, Action<XmlPartManagerBase> callback)
		{
			this.elementLoadedCallbacks[elementName] = callback;
		}

		public override WorkItem<Object> Load()
		{
			this.ContextStack = new ContextStack();

			foreach (XElement element in XDocument.Load(base.PartStream).Root.DescendantsAndSelf())
			{
				String namespaceName = element.Name.NamespaceName;
				// A key is the namespace, a slash and the local name; a namespace that already
				// ends in a slash gets no second one.
				if (!namespaceName.EndsWith("/"))
					namespaceName += "/";

				Action<XmlPartManagerBase> callback;
				if (this.elementLoadedCallbacks.TryGetValue(namespaceName + element.Name.LocalName, out callback))
				{
					this.CurrentElement = element;
					callback(this);
				}
			}

			return WorkItem.FromResult<Object>(null);
		}

		public override WorkItem Save(Object context)
		{
			using (this.XmlWriteManager = XmlWriter.Create(base.PartStream))
			{
				return this.SaveCore(context);
			}
		}

		protected abstract WorkItem SaveCore(Object context);
	}
}
