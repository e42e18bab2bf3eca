using System;

namespace Miretra.EventManager
{
	/// <summary>
	/// Receives every event that the pump takes from EvOperator.
	/// </summary>
	public interface IEvHandler
	{
		void HandleAppEvent(EvBase appEvent);
	}
}
