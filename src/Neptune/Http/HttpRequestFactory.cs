/*
 * Builds HttpRequest objects and keeps two static header tables, one applied to every host and one
 * keyed by host name. Each verb method calls Create. Create copies the global headers, overlays
 * the headers for the URL's host, then the per-request headers, and serializes the body to JSON.
 * Because Create copies the headers, a header set after a request is built does not reach that
 * request.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Neptune.Http
{
    // Builds the game's requests: JSON bodies, the headers set for every host and those set for one host.
    public static class HttpRequestFactory
    {
        private static readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        private static readonly Dictionary<string, Dictionary<string, string>> _hostHeaders = new Dictionary<string, Dictionary<string, string>>();

        public static void SetHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public static void SetHeader(string host, string name, string value)
        {
            // The first header for a host creates that host's dictionary.
            if (!_hostHeaders.TryGetValue(host, out var headers))
                _hostHeaders[host] = headers = new Dictionary<string, string>();
            headers[name] = value;
        }

        public static HttpRequest Get(string url, object body = null)
        {
            return Create("GET", url, body);
        }

        public static HttpRequest Post(string url, object body = null, Dictionary<string, string> headers = null)
        {
            return Create("POST", url, body, headers);
        }

        public static HttpRequest Put(string url, object body = null)
        {
            return Create("PUT", url, body);
        }

        public static HttpRequest Delete(string url, object body = null)
        {
            return Create("DELETE", url, body);
        }

        private static HttpRequest Create(string method, string url, object body, Dictionary<string, string> requestHeaders = null)
        {
            var headers = new Dictionary<string, string>(_headers);
            // The match is on Uri.Host alone, with no scheme or port. A relative URL makes the Uri
            // constructor throw.
            _hostHeaders.TryGetValue(new Uri(url).Host, out var hostHeaders);
            // Later sources win on the same name, so request headers beat host headers, which beat
            // global ones; for example, global X=a with host X=b sends X=b.
            foreach (var extra in new[] { hostHeaders, requestHeaders })
                if (extra != null)
                    foreach (var header in extra)
                        headers[header.Key] = header.Value;
            // A null body stays null, so the request carries no body or Content-Type.
            return new HttpRequest(method, url, body == null ? null : JsonConvert.SerializeObject(body), headers);
        }
    }
}
