// Stand-in for ModernHttpClient (the native HTTP stack bridge): AwaitableOkHttp.EnqueueAsync sends a
// queued HTTP call and completes with its response; NativeCookieHandler keeps the cookies handed
// to the native cookie store. The app's start calls both with null only to warm the library up: a
// null call queues nothing and null cookies add none.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ModernHttpClient
{
	public static class AwaitableOkHttp
	{
		static readonly HttpClient client = new HttpClient();

		public static Task<HttpResponseMessage> EnqueueAsync(HttpRequestMessage call)
		{
			if (call == null)
				return Task.FromResult<HttpResponseMessage>(null);
			return client.SendAsync(call);
		}
	}

	public class NativeCookieHandler
	{
		readonly CookieContainer cookies = new CookieContainer();

		public void SetCookies(IEnumerable<Cookie> cookies)
		{
			if (cookies == null)
				return;
			foreach (Cookie cookie in cookies)
				this.cookies.Add(cookie);
		}
	}
}
