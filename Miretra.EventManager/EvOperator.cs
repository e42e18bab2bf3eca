using System;
using System.Collections.Generic;

namespace Miretra.EventManager
{
	/// <summary>
	/// Process-wide event queue. Events may be added from any thread; a priority event goes ahead of
	/// every ordinary one, and within each kind the order of arrival is kept.
	/// </summary>
	public class EvOperator
	{
		private static readonly EvOperator instance = new EvOperator();
		private readonly object syncRoot = new object();
		private readonly Queue<EvBase> priorityEvents = new Queue<EvBase>();
		private readonly Queue<EvBase> events = new Queue<EvBase>();

		public static EvOperator Instance { get { return instance; } }

		public void AddEvent(EvBase ev, bool priority)
		{
			lock (syncRoot) {
				(priority ? priorityEvents : events).Enqueue(ev);
			}
			Register.ResumeProcessing();
		}

		public bool HasEvent()
		{
			lock (syncRoot) {
				return priorityEvents.Count > 0 || events.Count > 0;
			}
		}

		/// <summary>
		/// Takes the next event off the queue, or returns null when it is empty.
		/// </summary>
		public EvBase GetEvent()
		{
			lock (syncRoot) {
				if (priorityEvents.Count > 0)
					return priorityEvents.Dequeue();
				return events.Count > 0 ? events.Dequeue() : null;
			}
		}
	}
}
