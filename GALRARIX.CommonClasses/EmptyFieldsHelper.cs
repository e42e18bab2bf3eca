using System;
using System.Collections;
using System.Reflection;

namespace GALRARIX.CommonClasses
{
	public static class EmptyFieldsHelper
	{
		/// <summary>
		/// The UI sends unset text fields as empty strings; they are turned into null (no value) in
		/// the object, its nested objects and list items, before it is cached or sent to the server.
		/// </summary>
		public static T Process<T>(T obj)
		{
			Process(obj, 0);
			return obj;
		}

		static void Process(object obj, int depth)
		{
			if (obj == null || obj is string || obj.GetType().IsValueType || depth > 16)
				return;

			if (obj is IEnumerable list)
			{
				foreach (var item in list)
					Process(item, depth + 1);
				return;
			}

			foreach (var p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!p.CanRead || p.GetIndexParameters().Length != 0)
					continue;
				var value = p.GetValue(obj, null);
				if (p.PropertyType == typeof(string))
				{
					if (value != null && ((string)value).Trim().Length == 0 && p.CanWrite)
						p.SetValue(obj, null, null);
				}
				else
					Process(value, depth + 1);
			}

			foreach (var f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				var value = f.GetValue(obj);
				if (f.FieldType == typeof(string))
				{
					if (value != null && ((string)value).Trim().Length == 0 && !f.IsInitOnly)
						f.SetValue(obj, null);
				}
				else
					Process(value, depth + 1);
			}
		}
	}
}
