/*
 * Validates a requested nickname and returns a (message, title) pair, with both strings empty when
 * every check passes. The checks run in sequence, and each failing check overwrites the pair set
 * by earlier ones, so the last failing check decides the result. For example, a one-character name
 * equal to the current nickname reports the already-in-use message, not the too-short one.
 */
using System;
using DG.Tweening;

public class AcNickCheckManager : AcSingleton<AcNickCheckManager>
{
    public (string, string) IsException(string hopeNick, Action callback = null)
    {
        string errorComent = string.Empty;
        string errorTitle = string.Empty;

        if (StringUtil.IsIncludedLineFeed(hopeNick))
        {
            errorComent = "개행문자 입력은 불가능합니다.";
            errorTitle = "불가능한 닉네임";
        }

        if (!StringUtil.IsVaildStr(hopeNick))
        {
            errorComent = "특수문자나 공백은 불가능합니다.";
            errorTitle = "불가능한 닉네임";
        }

        if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordNickName(hopeNick))
        {
            errorComent = "닉네임에 금지 단어가 포함되어 있습니다.";
            errorTitle = "경고";
        }

        if (hopeNick.Length < 2)
        {
            errorComent = "최소 2글자 이상\\n 닉네임을 설정해주세요.";
            errorTitle = "글자수 미만";
        }

        // The limit passed to the ANSI size check is 16.
        if (StringUtil.IsOverSizeANSI(hopeNick, 16))
        {
            errorComent = "닉네임은 최대 8글자 입니다.";
            errorTitle = "글자수 초과";
        }

        if (StringUtil.IsIncludedSpaceChar(hopeNick))
        {
            errorComent = "닉네임에 공백은 불가능합니다.";
            errorTitle = "불가능한 닉네임";
        }

        // Matching the current nickname is checked last, so it wins over every other failure.
        if (hopeNick.Equals(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname))
        {
            errorComent = "사용하고 있는 닉네임입니다.";
            errorTitle = "존재하는 닉네임";
        }

        return (errorComent, errorTitle);
    }
}
