/*
 * Keeps the server address, server type and location code, and builds every API URL from them. The
 * base address is the one set by SetServerUrl, or else the environment variable named by
 * SERVER_URL_SETTING, or else empty. Url appends a path to that base, filling in arguments when
 * there are any.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

// Where the game's server is: the address comes from the setting BLACKSURVIVAL_SERVER_URL, or from the server's own answer.
public static class ApiConstants
{
    private const string SERVER_URL_SETTING = "BLACKSURVIVAL_SERVER_URL";

    private static string _serverUrl;
    private static ServerType _serverType;
    private static AndroidJavaObject _javaObject;
    /// <summary>
    /// Only set here, so the location code stays GO unless this line changes.
    /// </summary>
    private static LocationType _locationType = LocationType.GO;

    public static string AppClientVersion
    {
        get { return BsConstants.appVersion; }
    }

    public static string RootHttpsUrl
    {
        // Trailing slashes are removed so that paths beginning with "/" don't produce a double
        // slash.
        get { return (_serverUrl ?? Environment.GetEnvironmentVariable(SERVER_URL_SETTING) ?? string.Empty).TrimEnd('/'); }
    }

    public static string locationCode
    {
        get { return _locationType.ToString(); }
    }

    public static string Url(string path, params object[] args)
    {
        // Without arguments the path is used as it is, so braces in it are not treated as format
        // items. For example, "/characters/{0}/dead" with 7 gives the base followed by
        // "/characters/7/dead".
        return RootHttpsUrl + (args.Length == 0 ? path : string.Format(path, args));
    }

    public static void SetServerUrl(string url)
    {
        _serverUrl = url;
    }

    public static void SetServerType(ServerType serverType)
    {
        _serverType = serverType;
    }

    public static string GetServerCode()
    {
        // The enum name of the last type set, or of its default value if none was set.
        return _serverType.ToString();
    }

    public static string GetWebResourceURL()
    {
        return Url("/web");
    }

    public static LocationType getLocationType()
    {
        return _locationType;
    }

    public static bool IsLocationChina()
    {
        // Compares the location enum's name text.
        return locationCode == "CN";
    }

    public static string GetMatchingLocationCode()
    {
        return locationCode;
    }

    public static void setJavaObject(AndroidJavaObject javaObject)
    {
        _javaObject = javaObject;
    }
}
