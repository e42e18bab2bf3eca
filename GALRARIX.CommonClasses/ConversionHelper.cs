using System;

namespace GALRARIX.CommonClasses
{
	public static class ConversionHelper
	{
		/// <summary>
		/// The number behind an enum value (or any other convertible value type), as stored in the
		/// database and sent over the wire.
		/// </summary>
		public static int ToInt<T>(this T value) where T : struct
		{
			return Convert.ToInt32(value);
		}
	}
}
