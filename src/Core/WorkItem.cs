using System;

namespace Infragistics.Documents.Core
{
	// Work here is synchronous: a work item is complete when it is returned.
	internal class WorkItem
	{
		public static WorkItem<T> FromResult<T>(T result)
		{
			return new WorkItem<T>(result);
		}

		public WorkItem Then(Action action)
		{
			action();
			return this;
		}
	}
}
