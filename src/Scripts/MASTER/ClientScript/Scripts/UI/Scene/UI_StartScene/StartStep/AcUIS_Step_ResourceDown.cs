/*
 * A start step that begins the resource manager's preload and polls once per frame until it
 * reports complete. It then sets isDownload and ends the step.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 미리 읽어둘 리소스를 내려 받는 단계.
/// </summary>
public class AcUIS_Step_ResourceDown : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing resource download");
        StartCoroutine(Download());
    }

    private IEnumerator Download()
    {
        AcSingleton<AcResourceManager>.Instance.StartPreload();
        while (!AcSingleton<AcResourceManager>.Instance.IsPreloadComplete())
            yield return null;

        // Set only after the preload has completed, just before the step ends.
        AcSingleton<AcResourceManager>.Instance.isDownload = true;
        End();
    }
}
