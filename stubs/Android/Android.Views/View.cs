// Stand-in for Android.Views.View (Mono.Android): a view made from a layout file, with its id,
// enabled state and click handlers. PerformClick is how the host presses it.
using System;

namespace Android.Views
{
	public class View
	{
		public View()
		{
			Enabled = true;
		}

		public int Id { get; set; }

		public virtual bool Enabled { get; set; }

		public event EventHandler Click;

		// A disabled view takes no press: nothing runs and false comes back.
		public bool PerformClick()
		{
			if (!Enabled)
				return false;
			EventHandler handler = Click;
			if (handler != null)
				handler(this, EventArgs.Empty);
			return true;
		}
	}
}
