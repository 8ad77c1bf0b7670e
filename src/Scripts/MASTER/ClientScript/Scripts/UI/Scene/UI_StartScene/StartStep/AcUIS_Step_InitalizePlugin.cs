/*
 * Start-up step that makes sure two named objects exist in the scene, creating each from its
 * prefab when absent, then ends synchronously.
 */
using UnityEngine;

/// <summary>
/// 플러그인을 초기화 합니다.
/// </summary>
public class AcUIS_Step_InitalizePlugin : AcUIS_StepBase
{
    protected override void _Excute()
    {
        SetStateUI("Doing initalize plugin.");

        Bind("SwearWordManager");
        Bind("IRV_Object");

        End();
    }

    /// <summary>
    /// Instantiates the same-named prefab only when the lookup fails; renaming drops Unity's
    /// "(Clone)" suffix so later lookups by name find it, and the optional callback learns whether
    /// it already existed.
    /// </summary>
    private void Bind(string objectName, System.Action<bool, GameObject> callback = null)
    {
        GameObject go = GameObject.Find(objectName);
        bool isExist = true;

        if (go == null)
        {
            go = Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab(objectName));
            go.name = objectName;
            isExist = false;
        }

        if (callback != null)
            callback(isExist, go);
    }
}
