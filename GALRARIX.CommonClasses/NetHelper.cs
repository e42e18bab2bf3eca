using System;
using System.Reflection;

namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// Reading the error of a service reply. The HTTP calls are in NetHelper.Http.cs.
	/// </summary>
	public static partial class NetHelper
	{
		/// <summary>
		/// The ErrorCode every response contract carries (0: no error).
		/// </summary>
		public static int GetErrorCode<T>(T response) where T : class
		{
			var value = GetMemberValue(response, "ErrorCode");
			return value == null ? 0 : Convert.ToInt32(value);
		}

		public static string GetErrorDescription<T>(T response) where T : class
		{
			return (string)GetMemberValue(response, "ErrorDescription");
		}

		static object GetMemberValue(object response, string name)
		{
			var type = response.GetType();
			var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (property != null)
				return property.GetValue(response, null);

			var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
			return field != null ? field.GetValue(response) : null;
		}
	}
}
