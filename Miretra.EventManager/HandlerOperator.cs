using System;

namespace Miretra.EventManager
{
	/// <summary>
	/// Adds handlers to the Register, which hands each queued event to all of them.
	/// </summary>
	public class HandlerOperator
	{
		private static readonly HandlerOperator instance = new HandlerOperator();

		public static HandlerOperator Instance { get { return instance; } }

		public void AddHandler(IEvHandler handler)
		{
			Register.Instance.RegisterHandler(handler);
		}
	}
}
