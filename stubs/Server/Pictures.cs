// Stand-in for the web server that hosts the pictures the app downloads and caches (ModelPicture,
// PicturesStorage, NetHelper.GetBytesFromUrl): a plain GET of BaseUrl + "pictures/<name>" answers
// the bytes put there (404 for a name it does not hold), with no credentials.
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Server
{
	public partial class ServiceStandIn
	{
		/// <summary>Relative path under which the pictures are served.</summary>
		public const string PicturesPath = "pictures/";

		private readonly Dictionary<string, byte[]> pictures = new Dictionary<string, byte[]>();

		/// <summary>Puts (or replaces) a picture and returns its URL.</summary>
		public string AddPicture(string name, byte[] bytes)
		{
			lock (sync)
				pictures[name] = bytes;
			return BaseUrl + PicturesPath + WebUtility.UrlEncode(name);
		}

		private void AnswerPicture(HttpListenerContext context, string name)
		{
			byte[] bytes;
			lock (sync)
				pictures.TryGetValue(WebUtility.UrlDecode(name), out bytes);
			var response = context.Response;
			if (context.Request.HttpMethod != "GET")
				response.StatusCode = 405;
			else if (bytes == null)
				response.StatusCode = 404;
			else
			{
				response.ContentType = FileTypeOf(name);
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			response.Close();
		}
	}
}
