// Stand-in for Android.Content.Intent and IntentFilter (Mono.Android): an action name with named
// extras, and the set of actions a receiver listens to.
using System.Collections.Generic;

namespace Android.Content
{
	public class Intent
	{
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent(string action)
		{
			Action = action;
		}

		public string Action { get; set; }

		public Intent PutExtra(string name, byte[] value)
		{
			extras[name] = value;
			return this;
		}

		// An extra that is missing (or is no byte array) reads as null, as on Android.
		public byte[] GetByteArrayExtra(string name)
		{
			object value;
			extras.TryGetValue(name, out value);
			return value as byte[];
		}
	}

	public class IntentFilter
	{
		readonly List<string> actions = new List<string>();

		public IntentFilter(string action)
		{
			actions.Add(action);
		}

		internal bool HasAction(string action)
		{
			return actions.Contains(action);
		}
	}
}
