using System;

namespace EventsAndModels
{
	//Внутренние события для обмена данными внутри Xamarin
	public interface ConnectivityPlatfromEventsInterface
	{
		void SendEvent(string eventName, byte[] buffer);

		/// <summary>
		/// Returns a handle that must be passed back to RemoveEventObserver to stop delivery.
		/// </summary>
		object AddEventObserver(string eventName, Action<byte[]> handler);

		void RemoveEventObserver(object observer);
	}
}
