// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): real HTTP through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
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

		static readonly HttpClient _client = new HttpClient();
		readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
		UnityWebRequestAsyncOperation _operation;

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url;
			this.method = method;
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; }
		public bool isDone { get { return _operation != null && _operation.isDone; } }

		public void SetRequestHeader(string name, string value) { _headers[name] = value; }

		/// <summary>
		/// Each call here starts another send and replaces the operation, unlike Unity, which
		/// throws when a request is sent a second time.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			_operation = new UnityWebRequestAsyncOperation(this);
			Task task = Send();
			lock (EngineLoop._pending) EngineLoop._operations.Add((task, _operation));
			return _operation;
		}

		async Task Send()
		{
			try
			{
				HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
				if (uploadHandler != null) message.Content = new ByteArrayContent(uploadHandler.data);
				foreach (KeyValuePair<string, string> h in _headers)
					if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
					{
						message.Content = message.Content ?? new ByteArrayContent(new byte[0]);
						message.Content.Headers.Remove(h.Key);
						message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (HttpResponseMessage response = await _client.SendAsync(message))
				{
					responseCode = (long)response.StatusCode;
					byte[] data = await response.Content.ReadAsByteArrayAsync();
					if (downloadHandler != null) downloadHandler.data = data;
					result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
					if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				result = Result.ConnectionError;
				error = "Cannot connect to destination host: " + e.Message;
			}
		}

		/// <summary>
		/// This does nothing here, while Unity's Dispose releases the request and, by default, its
		/// download and upload handlers.
		/// </summary>
		public void Dispose() { }
	}
}
