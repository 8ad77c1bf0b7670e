using UnityEngine;

/// <summary>
/// 프로필 화면의 항목. 제목과 도움말 버튼을 가지며, 보여질 때 자료를 채운다.
/// </summary>
public abstract class AcUIL_ProfilePart : AcUIPart
{
    protected const string PROFILE_RECORD_ITEM_PREFABS = "UIL_Profile_RecordItem";

    public virtual void Init(bool isActiveTitle, bool isActiveTip, string titleText = "")
    {
        GameObject title = AcSingleton<AcUIManager>.Instance.SetGameObjectActive(gameObject, "Title", isActiveTitle);
        AcSingleton<AcUIManager>.Instance.SetUILabel(title, "Label", titleText);

        GameObject tip = AcSingleton<AcUIManager>.Instance.SetGameObjectActive(gameObject, "Btn_Tip", isActiveTip);
        if (tip != null)
            AcUIButton.EventClick(tip, () => ShowTitleTip(tip), AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected abstract void SetData();

    public virtual void ShowTitleTip(GameObject target) { }

    public override void _ChangePart()
    {
        SetData();
    }

    public override void _ClosePart() { }
}
