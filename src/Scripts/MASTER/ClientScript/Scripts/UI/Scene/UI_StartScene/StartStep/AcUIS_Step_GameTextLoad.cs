/*
 * Start-up step that calls LocalizationDB.GameTextLoad, waits half a second and then calls End
 * without checking whether loading finished.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 서버로부터 GameText를 내려 받는 단계.
/// </summary>
public class AcUIS_Step_GameTextLoad : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing load gametext.");
        StartCoroutine(LoadGameText());
    }

    private IEnumerator LoadGameText()
    {
        LocalizationDB.GameTextLoad();

        yield return new WaitForSeconds(0.5f);
        End();
    }
}
