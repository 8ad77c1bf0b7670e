/*
 * Start-up step that checks for flagged processes. On a hit it reports the process string and user
 * number to the server without waiting for a reply and ends only after the popup is closed;
 * otherwise it ends at once.
 */
using UnityEngine;

using BlackSurvival;
using BlackSurvival.Model;

/// <summary>
/// 핵감지 프로세스 체크
/// </summary>
public class AcUIS_Step_HackingDetection : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing hacking detection");

        string processString;
        if (AcHackProcessDetector.check(out processString))
        {
            RequestDelegate.request(UserApi.usehack(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, processString), false);

            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(AcHackProcessDetector.popupMessage, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                type => { End(); });
        }
        else
        {
            End();
        }
    }
}
