/*
 * Matching request that only forwards its WebSocket request and result type to IngameRequest.
 */
using System;

public class MatchingRequest : IngameRequest
{
    public MatchingRequest(WebSocketRequest request, Type resultType) : base(request, resultType)
    {
    }
}
