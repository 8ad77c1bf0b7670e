/// <summary>
/// 서버 종류의 주소: 게임 서버는 설정(ApiConstants)이 가리키는 한 곳이다.
/// </summary>
public static class ServerTypeExtansion
{
    public static string GetServerURL(ServerType serverType, string locationCode)
    {
        return ApiConstants.RootHttpsUrl;
    }
}
