/*
 * Gets a sign-in token for one provider and passes the error message, provider and token to a
 * callback. Every provider other than NONE fails at once with a message and a null token. NONE
 * reads a guest id from PlayerPrefs, creates and saves a new one the first time, and returns a
 * token whose attributes hold that same id under "playerId".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로그인 플랫폼에서 토큰을 받아 온다. 게스트(NONE)는 이 기기에 저장한 아이디를 쓴다.
/// </summary>
public class AuthTokenAcquirer
{
    private const string KEY_GUEST_PLAYER_ID = "GuestPlayerId";

    private readonly AuthProvider _authProvider;

    private AuthTokenAcquirer(AuthProvider authProvider)
    {
        _authProvider = authProvider;
    }

    public static AuthTokenAcquirer Create(AuthProvider authProvider)
    {
        return new AuthTokenAcquirer(authProvider);
    }

    public void FetchToken(Action<string, AuthProvider, AcAuthToken> callback)
    {
        if (_authProvider != AuthProvider.NONE)
        {
            // An error message with a null token; the callback must check the token.
            callback(string.Format("{0} sign-in is not available", _authProvider), _authProvider, null);
            return;
        }

        string playerId = PlayerPrefs.HasKey(KEY_GUEST_PLAYER_ID) ? PlayerPrefs.GetString(KEY_GUEST_PLAYER_ID) : string.Empty;
        // A missing or empty saved id is replaced, so the guest id stays fixed on this device once
        // it is saved.
        if (string.IsNullOrEmpty(playerId))
        {
            // "N" format gives 32 hex digits without hyphens.
            playerId = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(KEY_GUEST_PLAYER_ID, playerId);
        }

        // A null error message marks success.
        callback(null, _authProvider, new AcAuthToken(playerId, new Dictionary<string, string> { { "playerId", playerId } }));
    }
}
