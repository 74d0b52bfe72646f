/*
 * A work item that carries the result it completed with.
 */
namespace Infragistics.Documents.Core
{
	internal class WorkItem<T> : WorkItem
	{
		public WorkItem(T result)
		{
			this.Result = result;
		}

		public T Result { get; private set; }
	}
}
