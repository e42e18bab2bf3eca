// Stand-in for the Android.Widget views and adapters the app uses (Mono.Android): TextView and
// Button keep their text, ListView keeps its adapter, ArrayAdapter<T> keeps its items in order.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public string Text { get; set; }
	}

	public class Button : TextView
	{
	}

	public class ListView : View
	{
		public IListAdapter Adapter { get; set; }
	}

	// What a list view reads from its adapter: how many rows, and the item of each row.
	public interface IListAdapter
	{
		int Count { get; }
		object GetItem(int position);
	}

	// The item layout (textViewResourceId) only says how a row is drawn; nothing is drawn here.
	public class ArrayAdapter<T> : IListAdapter
	{
		readonly List<T> items = new List<T>();

		public ArrayAdapter(Context context, int textViewResourceId)
		{
		}

		public int Count
		{
			get { return items.Count; }
		}

		public T GetItem(int position)
		{
			return items[position];
		}

		object IListAdapter.GetItem(int position)
		{
			return items[position];
		}

		public void Add(T item)
		{
			items.Add(item);
		}

		public void Clear()
		{
			items.Clear();
		}
	}
}
