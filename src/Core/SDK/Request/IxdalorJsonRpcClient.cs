/*
 * Wraps each call in a JSON-RPC request with a fresh GUID as its id and a new HttpClient, then
 * routes the answer to OnSuccess or OnError.
 */
using System;
using System.Collections.Generic;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Net;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.SDK.Request
{
	// JSON-RPC 2.0 over HttpClient.PostJSON. An "error" answer, or one that is not JSON, arrives at OnError
	// with the HTTP status of the answer (200), which AdError types as a JSON error.
	public class IxdalorJsonRpcClient
	{
		public event Action<Dictionary<string, object>> OnSuccess;
		public event Action<HttpError> OnError;

		public void CallMethod(string url, string method, IDictionary<string, object> parameters)
		{
			// The parameters are placed as given, so a null dictionary is sent as a null params
			// value.
			Dictionary<string, object> request = new Dictionary<string, object>() {
				{ "jsonrpc", "2.0" },
				{ "id", Runtime.GetGUID() },
				{ "method", method },
				{ "params", parameters }
			};

			HttpClient client = HttpClient.Create();
			client.OnSuccess += delegate(int status, string content) {
				Dictionary<string, object> response;
				try {
					response = JSONUtil.Deserialize(content);
				} catch (Exception e) {
					MLog.w(e.Message);
					RaiseError(new HttpError(status, "not a JSON-RPC answer: " + content));
					return;
				}
				// An answer with an error key goes to OnError even if it also has a result, and a
				// good answer is dropped when nothing subscribes to OnSuccess.
				if (response.ContainsKey(StringConst.error)) {
					RaiseError(new HttpError(status, JSONUtil.Serialize(response[StringConst.error])));
				} else if (OnSuccess != null) {
					OnSuccess(response);
				}
			};
			client.OnError += delegate(int status, string content) {
				RaiseError(new HttpError(status, content));
			};
			client.PostJSON(url, request);
		}

		private void RaiseError(HttpError error)
		{
			// When nothing subscribes to OnError, the error is discarded.
			if (OnError != null) {
				OnError(error);
			}
		}
	}
}
