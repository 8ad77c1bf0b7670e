/*
 * Holds a player id and an attribute map from sign-in. The fields are readonly, but the getter
 * hands back the stored dictionary itself, so holders can still change its contents.
 */
using System.Collections.Generic;

/// <summary>
/// 로그인 플랫폼에서 받은 토큰: 플레이어 아이디와 속성
/// </summary>
public class AcAuthToken
{
    private readonly string _playerId;
    private readonly Dictionary<string, string> _attributes;

    public AcAuthToken(string playerId, Dictionary<string, string> attributes)
    {
        _playerId = playerId;
        _attributes = attributes;
    }

    public string GetPlayerId()
    {
        return _playerId;
    }

    public Dictionary<string, string> GetAttributesMap()
    {
        return _attributes;
    }
}
