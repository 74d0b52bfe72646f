/*
 * Push appends; Get<T> returns the latest pushed item of type T, or default(T) when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Core
{
	internal class ContextStack
	{
		private readonly List<Object> items = new List<Object>();

		public void Push(Object item)
		{
			this.items.Add(item);
		}

		public T Get<T>()
		{
			return this.items.OfType<T>().LastOrDefault();
		}
	}
}
