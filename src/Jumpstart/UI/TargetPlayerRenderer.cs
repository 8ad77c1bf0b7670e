using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 관전 상세의 대상 플레이어. 캐릭터 연출에 더해 머리 위 메세지 박스(휴식, 스킬, 아이템 사용)를 보여준다.
/// </summary>
public class TargetPlayerRenderer : PlayerRenderer
{
    private PlayerMessageBox _messageBox;

    private void Awake()
    {
        actionUI = AcGameObject.FindComponent<PlayerActionUI>(transform, "ActionPanel");
        _messageBox = AcGameObject.FindComponent<PlayerMessageBox>(transform, "MessageBox");
    }

    public void ShowMessageBox(CastingType castingType)
    {
        ShowMessageBox(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.IngameUI_1st).GetArchSprite(castingType.GetIconSprite()), castingType.GetTitle());
    }

    public void ShowMessageBox(Object image, string text)
    {
        _messageBox.Show(text, image);
    }

    public void CloseMessageBox()
    {
        _messageBox.Close();
    }
}
