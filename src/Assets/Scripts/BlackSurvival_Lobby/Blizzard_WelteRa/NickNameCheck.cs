/*
 * Checks a proposed nickname against a fixed series of rules and, when any rule fails, shows an
 * error dialog and returns true. The checks run in order and each failing one overwrites the
 * message and title, so only the last failing rule is reported. The dialog depends on the loaded
 * scene, and the optional callback is handed to it.
 */
using BlackSurvival;
using UnityEngine;

/// <summary>
/// 닉네임 입력 시, 지원하지 않는 문자(예외문자) 포함여부 체크 
/// </summary>
public static class NicknameCheck
{
    /// <summary>
    /// Returns true after showing the error, or false with no UI when every rule passes.
    /// </summary>
    public static bool IsException(string hopeNick, EventDelegate.Callback callback = null)
    {
        string messaage = string.Empty;
        string title = string.Empty;

        if (StringUtil.IsIncludedLineFeed(hopeNick))
        {
            messaage = "개행문자 입력은 불가능합니다.";
            title = "불가능한 닉네임";
        }
        if (!StringUtil.IsVaildStr(hopeNick))
        {
            messaage = "특수문자나 공백은 불가능합니다.";
            title = "불가능한 닉네임";
        }
        if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordNickName(hopeNick))
        {
            messaage = "닉네임에 금지 단어가 포함되어 있습니다.";
            title = "경고";
        }
        if (hopeNick.Length < 2)
        {
            messaage = "최소 2글자 이상\\n 닉네임을 설정해주세요.";
            title = "글자수 미만";
        }
        if (StringUtil.IsOverSizeANSI(hopeNick, 16))
        {
            messaage = "닉네임은 최대 8글자 입니다.";
            title = "글자수 초과";
        }
        if (StringUtil.IsIncludedSpaceChar(hopeNick))
        {
            messaage = "닉네임에 공백은 불가능합니다.";
            title = "불가능한 닉네임";
        }

        // A non-empty message or title means at least one rule failed.
        if (messaage.Length > 0 || title.Length > 0)
        {
            // In the Story scene the error goes through PopUpControl with localized text;
            // elsewhere the lobby message box gets the raw text keys.
            if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Story))
            {
                PopUpControl.inst.Error(LocalizationDB.Dynamic(title)
                    , LocalizationDB.Dynamic(messaage), callback);
            }
            else
            {
                // error message
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(messaage
                        , title, AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                    (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        // The callback is optional, so dismissing the box may do nothing more.
                        if (callback != null)
                        {
                            callback();
                        }
                    });
            }

            return true;
        }
        return false;
    }
}
