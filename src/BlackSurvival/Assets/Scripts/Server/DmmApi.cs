/*
 * Builds the POST to /dmm/session that carries the given viewer id and one-time token in its body.
 */
using System.Collections.Generic;
using Neptune.Http;

public static class DmmApi
{
    public static HttpRequest DmmSessionCheck(string viewerId, string onetimeToken)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/dmm/session"), new Dictionary<string, object>
        {
            { "viewerId", viewerId }, { "onetimeToken", onetimeToken }
        });
    }
}
