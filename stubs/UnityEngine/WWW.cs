// Stand-in for the Unity engine's WWW class: real HTTP through the framework's HttpClient, started at once
// and waited for by a coroutine that yields it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private readonly Task request;
		private bool disposed;

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; }

		/// <summary>
		/// isDone is internal in this stub, unlike Unity's WWW, where it is public; here it also
		/// turns true once the object is disposed.
		/// </summary>
		internal bool isDone {
			get { return disposed || request.IsCompleted; }
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null) {
				message.Content = new ByteArrayContent(postData);
			}
			foreach (DictionaryEntry header in headers) {
				if (!message.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value)) {
					message.Content?.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value);
				}
			}
			request = Send(message);
		}

		private async Task Send(HttpRequestMessage message)
		{
			try {
				using HttpResponseMessage response = await http.SendAsync(message, cancel.Token);
				text = await response.Content.ReadAsStringAsync(cancel.Token);
				foreach (var header in response.Headers) {
					responseHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
				}
				string status = (int)response.StatusCode + " " + response.ReasonPhrase;
				responseHeaders["STATUS"] = "HTTP/1.1 " + status;
				error = response.IsSuccessStatusCode ? string.Empty : status;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public void Dispose()
		{
			disposed = true;
			cancel.Cancel();
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}
}
