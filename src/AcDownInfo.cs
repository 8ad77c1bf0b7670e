/*
 * Carries one download. GetURL joins _path and _fileName with nothing between them, so "a/" and
 * "b.txt" give "a/b.txt" and _path needs its own trailing separator.
 */
using System;
using UnityEngine.Networking;

/// <summary>
/// CDN에서 받을 파일 하나와 받은 결과
/// </summary>
public class AcDownInfo
{
    public string _fileName;
    public string _path;
    public Action<AcDownInfo, bool> _callBackFunc;
    public bool _errorLog = true;

    public UnityWebRequest _down;
    public string _dataText;
    public byte[] _dataByte;
    public string _url;

    public AcDownInfo(string fileName, string path, Action<AcDownInfo, bool> callBackFunc)
    {
        _fileName = fileName;
        _path = path;
        _callBackFunc = callBackFunc;
    }

    public string GetURL()
    {
        return _path + _fileName;
    }
}
