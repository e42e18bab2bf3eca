using System.Text;

namespace GALRARIX.CommonClasses
{
	public static class MD5
	{
		/// <summary>
		/// Lower-case hex MD5 of the UTF-8 bytes: "abc" gives "900150983cd24fb0d6963f7d28e17f72".
		/// </summary>
		public static string GetMd5String(this string value)
		{
			using (var md5 = System.Security.Cryptography.MD5.Create())
			{
				var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
				var sb = new StringBuilder(hash.Length * 2);
				foreach (var b in hash)
					sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}
	}
}
