/*
 * Fills two fixed child blocks once in _Awake: the first with the terms of service, the second
 * with the privacy policy.
 */
using UnityEngine;

/// <summary>
/// 이용약관과 개인정보 보호정책을 보여주는 팝업.
/// </summary>
public class AcUIL_TermAgreePopup : AcUIPopup
{
    protected override void _Awake()
    {
        GameObject terms = AcGameObject.FindChild(gameObject, "AccessTerms_1");
        AcSingleton<AcUIManager>.Instance.SetUILabel(terms, "Label_AccessTerms_Subtitle", "이용약관", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(terms, "Label_AccessTerms_Desc", LocalizationControl.GetTextData(eTextPath_01.Lobby_LUI, eTextPath_02.Setting_Info, "Terms_Desc"), false);
        // terms is reused for the second block. Both blocks have the same child label names, so
        // only the parent lookup changes.
        terms = AcGameObject.FindChild(gameObject, "AccessTerms_2");
        AcSingleton<AcUIManager>.Instance.SetUILabel(terms, "Label_AccessTerms_Subtitle", "개인정보 보호정책", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(terms, "Label_AccessTerms_Desc", LocalizationControl.GetTextData(eTextPath_01.Lobby_LUI, eTextPath_02.Setting_Info, "Personal_Desc"), false);
    }

    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
