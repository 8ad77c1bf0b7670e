/*
 * Start-up step that initializes the sound manager, triggers the GameDB loader after a half-second
 * pause, and calls End only once the loader reports initialized.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 서버로부터 GameDB를 내려 받는 단계.
/// </summary>
public class AcUIS_Step_GameDBLoad : AcUIS_StepBase
{
    protected override void _Excute()
    {
        AcSingleton<AcSoundManager>.Instance.Init();
        SetStateUI("Doing load game data.");
        StartCoroutine(LoadGameDB());
    }

    private IEnumerator LoadGameDB()
    {
        yield return new WaitForSeconds(0.5f);
        SingletonMonoBehaviour<GameDBLoader>.Instance.Load();

        yield return new WaitForSeconds(0.5f);
        // Polls once per frame with no timeout, so the step stays here until isInitialized turns
        // true.
        while (!SingletonMonoBehaviour<GameDBLoader>.Instance.isInitialized)
            yield return null;

        End();
    }
}
