using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Runs queued items one after another on a background task; StartJob runs an item at once,
	/// beside the queue. An item stays in the queue while it runs, so a repeated request is
	/// recognised as a duplicate until the first one has finished.
	/// </summary>
	public class JobQueue
	{
		private readonly LinkedList<JobQueueItem> _queue = new LinkedList<JobQueueItem>();
		private readonly object _syncRoot = new object();
		private bool _running;

		public object SyncRoot
		{
			get { return _syncRoot; }
		}

		/// <summary>
		/// A snapshot of the waiting and running items, so callers may remove items from the queue
		/// while they walk it.
		/// </summary>
		public LinkedList<JobQueueItem> Queue
		{
			get
			{
				lock (_syncRoot)
				{
					return new LinkedList<JobQueueItem>(_queue);
				}
			}
		}

		public void QueueJob(JobQueueItem item)
		{
			lock (_syncRoot)
			{
				_queue.AddLast(item);
				if (_running)
				{
					return;
				}
				_running = true;
			}

			Task.Run(RunQueue);
		}

		public void StartJob(JobQueueItem item)
		{
			Task.Run(item.Run);
		}

		/// <summary>
		/// Removes the item from the queue; the caller holds SyncRoot.
		/// </summary>
		public void RmFromQueueSync(JobQueueItem item)
		{
			lock (_syncRoot)
			{
				_queue.Remove(item);
			}
		}

		/// <summary>
		/// Takes the item out of the queue and marks it cancelled, so it does not run if it has not
		/// started yet.
		/// </summary>
		public void CancelJob(JobQueueItem item)
		{
			lock (_syncRoot)
			{
				item.Canceled = true;
				_queue.Remove(item);
			}
		}

		private async Task RunQueue()
		{
			while (true)
			{
				JobQueueItem item;

				lock (_syncRoot)
				{
					if (_queue.Count == 0)
					{
						_running = false;
						return;
					}
					item = _queue.First.Value;
				}

				try
				{
					await item.Run();
				}
				catch (Exception e)
				{
					// Only a failing error handler gets here; the queue goes on with the next item.
					Console.WriteLine("JobQueue: error handler failed: " + e);
				}

				lock (_syncRoot)
				{
					_queue.Remove(item);
				}
			}
		}
	}
}
