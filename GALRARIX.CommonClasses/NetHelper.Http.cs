using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// The HTTP half of NetHelper: JSON calls of the web service and plain downloads.
	/// </summary>
	public static partial class NetHelper
	{
		private static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		/// <summary>
		/// How contracts are written and read as JSON: by their DataMember names. A [DataContract]
		/// class that marks no member at all is sent with all its public members, not as an empty
		/// object.
		/// </summary>
		public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { ContractResolver = new ContractsResolver() };

		private class ContractsResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				bool marksNoMember = !type.GetMembers().Any(m => m.IsDefined(typeof(DataMemberAttribute), true));
				return base.CreateProperties(type, marksNoMember ? MemberSerialization.OptOut : memberSerialization);
			}
		}

		/// <summary>
		/// Sends request as JSON to url and reads the reply as T (the contracts' DataMember names are
		/// the JSON names). A POST carries the request as its body (every caller passes useGet
		/// false, and no GET call of the service exists). login/password are the service's own HTTP
		/// Basic credentials; headers (WebServiceClient.GetHeaders) carry the user's access token.
		/// An HTTP error status raises HttpRequestException, a reply that is not JSON
		/// JsonException, no answer within Constants.ServiceTimeout TimeoutException.
		/// </summary>
		public static async Task<T> InvokeJsonSvc<T>(string url, object request, bool useGet, Dictionary<string, string> headers, string login, string password)
		{
			string json = JsonConvert.SerializeObject(request, JsonSettings);
			var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

			if (login != null)
				message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password)));
			if (headers != null)
				foreach (var header in headers)
					message.Headers.TryAddWithoutValidation(header.Key, header.Value);

			using (var response = await SendAsync(message, Constants.ServiceTimeout).ConfigureAwait(false))
			{
				response.EnsureSuccessStatusCode();
				return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false), JsonSettings);
			}
		}

		/// <summary>
		/// Downloads the contents of url (pictures); an HTTP error status raises HttpRequestException.
		/// </summary>
		public static async Task<byte[]> GetBytesFromUrl(string url)
		{
			using (var response = await SendAsync(new HttpRequestMessage(HttpMethod.Get, url), Constants.FetchPictureTimeout).ConfigureAwait(false))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
		}

		/// <summary>
		/// A request that outlives timeout is cancelled and reported as TimeoutException, which the
		/// controllers show as a server timeout.
		/// </summary>
		private static async Task<HttpResponseMessage> SendAsync(HttpRequestMessage message, TimeSpan timeout)
		{
			using (message)
			using (var cancel = new System.Threading.CancellationTokenSource(timeout))
			{
				try
				{
					return await http.SendAsync(message, cancel.Token).ConfigureAwait(false);
				}
				catch (TaskCanceledException e) when (cancel.IsCancellationRequested)
				{
					throw new TimeoutException("No answer from " + message.RequestUri + " within " + timeout, e);
				}
			}
		}
	}
}
