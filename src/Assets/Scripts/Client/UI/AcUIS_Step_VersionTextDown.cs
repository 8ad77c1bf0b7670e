/*
 * Downloads ver.txt from the CDN and reads its key=value lines. Entries whose key contains
 * "version" and that target this device become a list of (version, file) pairs; all other keys go
 * into a settings map. The map fills the store, help and cafe links on AcGameManager, the CDN
 * path, and the server type and URL. CompareVersoin then either sets _next_ver_name/_next_ver_path
 * to redirect to another version file, which LoadInfo downloads and parses through itself, or
 * compares this file's version with the local one. That comparison ends in a quit dialog or a call
 * to End.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AcUIS_Step_VersionTextDown : AcUIS_StepBase
{
    /// <summary>
    /// If the download reports an error, the callback returns and the step is never ended.
    /// </summary>
    protected override void _Excute()
    {
        SetStateUI("Doing version txt down and check version.");
        AcDownloadManager.Instance.AddDown(new AcDownInfo("ver.txt", AcDownloadManager.CDN_URL, (downInfo, error) =>
        {
            if (error) { return; }
            System.Text.Encoding encoding = AcResourceUtil.GetEncodingType(downInfo._dataByte);
            LoadInfo(encoding.GetString(downInfo._dataByte), downInfo._fileName);
        }));
    }

    /// <summary>
    /// Set by CompareVersoin when a redirect is found. LoadInfo consumes them and clears them after
    /// queuing the download.
    /// </summary>
    private string _next_ver_name = string.Empty;
    private string _next_ver_path = string.Empty;
    /// <summary>
    /// Holds the first min_version seen across every file loaded during this step.
    /// </summary>
    private string _min_ver = string.Empty;

    private void LoadInfo(string text, string fileName, bool versionCheck = true)
    {
        // A version line is used only when its first comma field matches this key, ignoring case.
        string deviceKey = "windows64";

        Dictionary<string, string> mapVersionInfo = new Dictionary<string, string>();
        List<KeyValuePair<string, string>> listVersionList = new List<KeyValuePair<string, string>>();

        string[] tokens = text.Split('\n');
        for (int i = 0; i < tokens.Length; ++i) {
            // Empty lines and lines starting with ';' are skipped, as are lines with no '=' or
            // nothing after it.
            if (tokens[i].Length == 0 || tokens[i][0] == ';') continue;
            string line = tokens[i];
            int index = line.IndexOf('=');
            if (index == -1 || index + 1 >= line.Length) { continue; }
            string key = line.Substring(0, index);
            // The value is everything after the first '=', so further '=' signs stay in the value.
            // For example, "cdn=a=b" gives the key "cdn" and the value "a=b".
            string value = line.Substring(index + 1, line.Length - (index + 1));

            string keyString = key.ToLower();
            // Version values read device,version[,file]. For example,
            // "game_version=windows64,1.2.3,ver_b.txt" adds ("1.2.3", "ver_b.txt"). Without the
            // third field, the pair points to the file being parsed.
            if (keyString.Contains("version"))
            {
                string[] split = value.Split(',');
                if (deviceKey.ToLower() != split[0].ToLower())
                    continue;
      
                // Only the first matching min_version is kept. Later ones log an error and are
                // skipped.
                if (keyString.Contains("min_version"))
                {
                    if (_min_ver.Length <= 0)
                    {
                        _min_ver = RemoveChar(split[1]);
                    }
                    else
                    {
                        AcLogger.LogError("Erorr!!! min_version same target");
                    }
                    continue;
                }

                KeyValuePair<string, string> next_data = new KeyValuePair<string, string>(	RemoveChar(split[1]), 
                                                                                            (split.Length > 2) ? RemoveChar(split[2]) : fileName);
                // If a version string appears twice, the first entry wins.
                bool isAdd = true;
                foreach(var info in listVersionList)
                {
                    if (info.Key == next_data.Key)
                    {
                        isAdd = false;
                        AcLogger.LogError("Error !!! same game version : "+info.Key);
                        break;
                    }
                }

                if (isAdd) 
                    listVersionList.Add(next_data);
                
                continue;
            }

            // Other keys are stored lowercased. Each key may appear only once per file, because
            // Dictionary.Add rejects a duplicate.
            mapVersionInfo.Add(keyString, RemoveChar(value));
        }

		// Game Scene Info
		{
            // SetInfo leaves a field unchanged when its key is absent. The settings are applied
            // before the version comparison, so each file loaded, including a redirected one,
            // applies them again.
            SetInfo(mapVersionInfo, "store_android", ref AcSingleton<AcGameManager>.Instance.storeAndroid);
            SetInfo(mapVersionInfo, "store_ios", ref AcSingleton<AcGameManager>.Instance.storeIOS);
            SetInfo(mapVersionInfo, "store_chaina", ref AcSingleton<AcGameManager>.Instance.storeChaina);
            SetInfo(mapVersionInfo, "help_shift", ref AcSingleton<AcGameManager>.Instance.helpShift);
            SetInfo(mapVersionInfo, "cafe_qq", ref AcSingleton<AcGameManager>.Instance.cafeQQ);
            SetInfo(mapVersionInfo, "cafe_japan", ref AcSingleton<AcGameManager>.Instance.cafeJapan);
            SetInfo(mapVersionInfo, "cafe_default", ref AcSingleton<AcGameManager>.Instance.cafeDefault);
            SetInfo(mapVersionInfo, "dmm_termpage", ref AcSingleton<AcGameManager>.Instance.dmmTermPage);
        }
		
        string cdn_url = string.Empty;
        SetInfo(mapVersionInfo, "cdn", ref cdn_url);
        AcDownloadManager.Instance.SetCDNPath(cdn_url);

		string auth = string.Empty;
		SetInfo(mapVersionInfo, "auth", ref auth);
		// The auth text is converted to a ServerType, and the server URL is then rebuilt from that
		// type plus the location code.
		ServerType findType = AcEnum.Convert<ServerType>(auth);
		ApiConstants.SetServerType(findType);

		string _newUrl = ServerTypeExtansion.GetServerURL(findType, ApiConstants.locationCode);
		ApiConstants.SetServerUrl(_newUrl);
		_scene.ChangeGameVersion();


        CompareVersoin(listVersionList, fileName);


        // A redirect queues the named file from CDN_URL and parses it with this same method, so
        // the comparison runs again against that file's list.
        if (_next_ver_name.Length > 0)
        {
            AcDownloadManager.Instance.AddDown(new AcDownInfo(_next_ver_name, _next_ver_path, (downInfo, error) =>
            {
                if (error) { return; }
                System.Text.Encoding encoding = AcResourceUtil.GetEncodingType(downInfo._dataByte);
                LoadInfo(encoding.GetString(downInfo._dataByte), downInfo._fileName);
            }));
            _next_ver_name = string.Empty;
            _next_ver_path = string.Empty;
        }

    }

    /// <summary>
    /// targetValue is the version whose file matches the file just parsed. An entry for a different
    /// file whose version equals the local game version sets a redirect instead. For example,
    /// parsing ver.txt with ("1.0.0", ver.txt) and ("1.0.1", ver_101.txt) while running 1.0.1
    /// redirects to ver_101.txt and skips the comparison.
    /// </summary>
    private void CompareVersoin(List<KeyValuePair<string, string>> list, string fileName)
    {
        // An empty list, a missing target and a version with fewer than three parts all return
        // without End, so the step stays open.
        if (list.Count <= 0) return;
        string targetValue = string.Empty;

        foreach (var info in list)
        {
            if (info.Value == fileName)
            {
                targetValue = info.Key;
            }
            else
            {
                if (info.Key == AcSingleton<AcGameManager>.Instance.p_gameVersion) {
                    _next_ver_name = info.Value;
                    _next_ver_path = AcDownloadManager.CDN_URL;
                }    
            }
        }

        if (_next_ver_name.Length > 0)
            return;


        if (targetValue.Length <= 0)
        {
            AcLogger.LogError("Error!!! There is no version information in " + fileName);
            return;
        }

        AcE_CLIENT_UPDATE_TYPE msgType = AcE_CLIENT_UPDATE_TYPE.None;
        string[] sVersion = targetValue.Split('.');

        // from target server.
        if (sVersion.Length < 3) { return; }
        int targetMajor = int.Parse(sVersion[0]);
        int targetJuminor = int.Parse(sVersion[1]);
        int targetHotfix = int.Parse(sVersion[2]);

        // from local now app
        string[] sGameVersion = AcSingleton<AcGameManager>.Instance.p_gameVersion.Split('.');
        if (sGameVersion.Length < 3) { return; }
        int localMajor = int.Parse(sGameVersion[0]);
        int localMinor = int.Parse(sGameVersion[1]);
        int localHotfix = int.Parse(sGameVersion[2]);

        // Only a higher target triggers a message. Target 2.0.0 against local 1.9.9 is Necessary,
        // 1.3.0 against 1.2.5 is Necessary, 1.2.6 against 1.2.5 is Advice, and an equal or lower
        // target stays None and calls End.
        if (targetMajor > localMajor) { msgType = AcE_CLIENT_UPDATE_TYPE.Necessary; }
        if (targetMajor == localMajor && targetJuminor > localMinor) { msgType = AcE_CLIENT_UPDATE_TYPE.Necessary; }
        if (targetMajor == localMajor && targetJuminor == localMinor && targetHotfix > localHotfix) { msgType = AcE_CLIENT_UPDATE_TYPE.Advice; }

        switch (msgType)
        {
            // Both update types show the same message and quit on confirmation.
            case AcE_CLIENT_UPDATE_TYPE.Necessary:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("스팀 클라이언트를 재실행 해서 새로운 버전으로 업데이트를 받아주세요", "알림",
                    AcE_MESSAGE_BOX_TYPE.ERROR_OK, (confirm) => { AcSingleton<AcGameManager>.Instance.QuitApplication();});
                break;
            case AcE_CLIENT_UPDATE_TYPE.Advice:
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("스팀 클라이언트를 재실행 해서 새로운 버전으로 업데이트를 받아주세요", "알림",
                    AcE_MESSAGE_BOX_TYPE.ERROR_OK, (confirm) => { AcSingleton<AcGameManager>.Instance.QuitApplication(); });
                break;
            default:
                End();
                break;
        }
    }

    public enum AcE_CLIENT_UPDATE_TYPE
    {
        None,
        Necessary,
        Advice,
    }

    /// <summary>
    /// Compares only the hotfix part of _min_ver with the local version. It returns false when no
    /// min_version was read, true when either version has fewer than three parts, and otherwise
    /// whether the minimum hotfix is higher.
    /// </summary>
    private bool CheckAdvice()
    {
        if (_min_ver.Length <= 0)
            return false;

        string[] sGameVersion = AcSingleton<AcGameManager>.Instance.p_gameVersion.Split('.');
        if (sGameVersion.Length < 3) { return true; }
        int localHotfix = int.Parse(sGameVersion[2]);

        string[] mm = _min_ver.Split('.');
        if (mm.Length < 3) { return true; }
        int checkHotfix = int.Parse(mm[2]);
        return (checkHotfix > localHotfix) ? true : false;
    }

    /// <summary>
    /// Strips the '\r' left by splitting CRLF text on '\n', along with any stray '\n'.
    /// </summary>
    private string RemoveChar(string text){
        return text.Replace("\r", "").Replace("\n", "");
    }


    void SetInfo(Dictionary<string, string> mapVersionInfo, string key, ref string value)
    {
        value = mapVersionInfo.ContainsKey(key) ? mapVersionInfo[key] : value;
    }
}
