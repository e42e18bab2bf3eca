// Stand-in for Android.Content.BroadcastReceiver (Mono.Android): the code that a broadcast is
// delivered to (see Android.Support.V4.Content.LocalBroadcastManager).
namespace Android.Content
{
	public abstract class BroadcastReceiver
	{
		public abstract void OnReceive(Context context, Intent intent);
	}
}
