using System;

using Android.Content;

using Android.Support.V4.Content;

// спецификация общих событий
using EventsAndModels;

namespace ConnectivityLayerAndroid
{
	//Соединительный слой между RF Common и платформой Android
	public class ConnectivityAndroidEventsController : EventsAndModels.ConnectivityPlatfromEventsInterface
	{
		/// <summary>
		/// Static, so the most recently constructed instance's context is used by all instances.
		/// It is the application's context, which outlives the activity that constructs this.
		/// </summary>
		private static Context context;

        public ConnectivityAndroidEventsController(Context c_context)
        {
            // Регистрируем контекст android
            context = c_context.ApplicationContext;
        }

        //Отправляем событие для передачи в платформу
        public void SendEvent(string eventName, byte [] buffer)
        {
			// The event name is used as the intent action, so receivers filter on the exact same
			// string.
			var intent = new Intent(eventName);

			// The receiver reads the payload under the key "data"; both sides must use the same
			// key.
			intent.PutExtra("data", buffer);

			LocalBroadcastManager.GetInstance(context)
				.SendBroadcast(intent);
		}

		public object AddEventObserver(string eventName, Action<byte[]> handler)
		{
			// A new receiver is created for every call, so registering the same name twice calls
			// the handler twice.
			var connectivityListener = new ConnectivityListener(handler);

			LocalBroadcastManager.GetInstance(context)
				.RegisterReceiver(connectivityListener, new IntentFilter(eventName));

			return connectivityListener;
		}

		public void RemoveEventObserver(object observer)
		{
			LocalBroadcastManager.GetInstance(context)
				.UnregisterReceiver((BroadcastReceiver)observer);
		}

		private class ConnectivityListener : BroadcastReceiver
		{
			//Подключаем делегат (параметр - метод, принимает полученные данные)
			private Action<byte[]> handler;

			public ConnectivityListener(Action<byte[]> c_handler)
			{
				handler = c_handler; 
			}

			/// <summary>
			/// If the intent has no "data" extra, a null array is passed to the handler.
			/// </summary>
			public override void OnReceive(Context context, Intent intent)
			{
				//Вызываем обработчик делегата с полученными данными
				handler(intent.GetByteArrayExtra("data"));
			}
		}
	}
}
