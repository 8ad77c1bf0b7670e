// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): real HTTP through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError
		}

		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";
		public const string kHttpVerbDELETE = "DELETE";

		static readonly HttpClient _client = new HttpClient();
		readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
		Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
		UnityWebRequestAsyncOperation _operation;

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler = null, UploadHandler uploadHandler = null)
		{
			this.url = url;
			this.method = method;
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer()); }
		public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE, new DownloadHandlerBuffer()); }
		public static UnityWebRequest Put(string uri, string bodyData) { return WithBody(uri, kHttpVerbPUT, bodyData, null); }

		public static UnityWebRequest Post(string uri, string postData, string contentType = "application/x-www-form-urlencoded")
		{
			return WithBody(uri, kHttpVerbPOST, postData, contentType);
		}

		static UnityWebRequest WithBody(string uri, string method, string body, string contentType)
		{
			UploadHandlerRaw upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body ?? "")) { contentType = contentType };
			return new UnityWebRequest(uri, method, new DownloadHandlerBuffer(), upload);
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public int timeout { get; set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; }
		public bool isDone { get { return _operation != null && _operation.isDone; } }
		public bool isNetworkError { get { return result == Result.ConnectionError; } }
		public bool isHttpError { get { return result == Result.ProtocolError; } }

		public void SetRequestHeader(string name, string value) { _headers[name] = value; }
		public string GetResponseHeader(string name) { return _responseHeaders.TryGetValue(name, out string v) ? v : null; }
		public Dictionary<string, string> GetResponseHeaders() { return _responseHeaders; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			_operation = new UnityWebRequestAsyncOperation(this);
			Task task = Send();
			lock (EngineLoop._pending) EngineLoop._operations.Add((task, _operation));
			return _operation;
		}

		async Task Send()
		{
			HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
			if (uploadHandler != null)
			{
				message.Content = new ByteArrayContent(uploadHandler.data);
				if (uploadHandler.contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
			}
			foreach (KeyValuePair<string, string> h in _headers)
				if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
				{
					message.Content = message.Content ?? new ByteArrayContent(new byte[0]);
					message.Content.Headers.Remove(h.Key);
					message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			try
			{
				using (var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan))
				using (HttpResponseMessage response = await _client.SendAsync(message, cts.Token))
				{
					responseCode = (long)response.StatusCode;
					_responseHeaders = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key, h => string.Join(", ", h.Value));
					byte[] data = await response.Content.ReadAsByteArrayAsync();
					if (downloadHandler != null) downloadHandler.data = data;
					result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
					if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				result = Result.ConnectionError;
				error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
			}
		}

		public void Dispose() { }
	}
}
