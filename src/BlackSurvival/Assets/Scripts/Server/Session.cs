// The session the game sends with every API request (X-Bs-Session): the shard and key given at sign-in, the app's version
// and the sign-in platform.
public class Session
{
    public int shardNum;
    public string sessionKey;
    public string appVersion;
    public AuthProvider authProvider;

    public static Session Create(int shardNum, string sessionKey)
    {
        return new Session { shardNum = shardNum, sessionKey = sessionKey, appVersion = ApiConstants.AppClientVersion };
    }

    public void setAuthProvider(AuthProvider authProvider)
    {
        this.authProvider = authProvider;
    }
}
