/*
 * Wraps one HTTP call as an IEnumerator that a Unity coroutine steps through. The first MoveNext
 * builds and sends a UnityWebRequest. Later steps return true until the request is done; then
 * Finish records the status, body and elapsed time and classifies the result. If setup throws, the
 * request ends at once with the Exception state. Callers read the result properties once
 * enumeration has ended, and Dispose frees the underlying web request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine.Networking;

namespace Neptune.Http
{
    // One HTTP call: a coroutine (yield it, or StartCoroutine it) that sends through UnityWebRequest and keeps the answer.
    public class HttpRequest : IEnumerator, IDisposable
    {
        private readonly string _body;
        private readonly Dictionary<string, string> _headers;
        private UnityWebRequest _web;
        /// <summary>
        /// Set by a failed Send or by Finish. After that, MoveNext returns false for good, and
        /// since Reset does nothing, enumerating again never resends.
        /// </summary>
        private bool _done;

        public string Method { get; private set; }
        public string Url { get; private set; }
        public object Tag { get; set; }
        public HttpResultStates ResultState { get; private set; }
        public long StatusCode { get; private set; }
        public string ResponseText { get; private set; }
        public Exception Exception { get; private set; }
        public DateTime RequestTime { get; private set; }
        public TimeSpan Elapsed { get; private set; }

        public HttpRequest(string method, string url, string body, Dictionary<string, string> headers)
        {
            Method = method;
            Url = url;
            _body = body;
            _headers = headers;
        }

        /// <summary>
        /// Only meaningful after the request has finished, because ResponseText is set only in
        /// Finish.
        /// </summary>
        public T ResponseJson<T>()
        {
            return JsonConvert.DeserializeObject<T>(ResponseText);
        }

        public bool MoveNext()
        {
            if (_done)
                return false;
            // The first step sends, and it returns Send's result, so a setup failure ends the
            // coroutine on that same step.
            if (_web == null)
                return Send();
            if (!_web.isDone)
                return true;
            Finish();
            return false;
        }

        private bool Send()
        {
            RequestTime = DateTime.UtcNow;
            try
            {
                // A null body gets no upload handler and no Content-Type header; a non-null body
                // is sent as UTF-8 bytes.
                UploadHandlerRaw upload = _body == null ? null : new UploadHandlerRaw(Encoding.UTF8.GetBytes(_body));
                _web = new UnityWebRequest(Url, Method, new DownloadHandlerBuffer(), upload);
                foreach (var header in _headers)
                    _web.SetRequestHeader(header.Key, header.Value);
                if (_body != null)
                    _web.SetRequestHeader("Content-Type", "application/json");
                _web.SendWebRequest();
            }
            catch (Exception ex)
            {
                Exception = ex;
                ResultState = HttpResultStates.Exception;
                _done = true;
                return false;
            }
            return true;
        }

        private void Finish()
        {
            _done = true;
            // Measured from Send to the first step that sees isDone, so it includes up to one step
            // of polling delay.
            Elapsed = DateTime.UtcNow - RequestTime;
            StatusCode = _web.responseCode;
            ResponseText = _web.downloadHandler.text;
            // A response code of 0 means no HTTP response arrived, so the web request's error text
            // becomes the Exception.
            if (StatusCode == 0)
            {
                Exception = new Exception(_web.error);
                ResultState = HttpResultStates.Exception;
            }
            else if (StatusCode >= 500)
                ResultState = HttpResultStates.ServerError;
            else if (StatusCode >= 400)
                ResultState = HttpResultStates.ClientError;
            else if (StatusCode >= 300)
                ResultState = HttpResultStates.Redirected;
            else
                ResultState = HttpResultStates.OK;
        }

        public object Current
        {
            // Always null, so the coroutine runner simply resumes this on the next frame.
            get { return null; }
        }

        public void Reset()
        {
        }

        public void Dispose()
        {
            // Does nothing if the request was never sent.
            if (_web != null)
                _web.Dispose();
        }
    }
}
