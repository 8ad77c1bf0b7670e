/*
 * A dropdown entry that keeps its category, takes its label text from that category's index, and
 * reports clicks to a callback that the shop supplies.
 */
using UnityEngine;

/// <summary>
/// 토너먼트 상점의 분류 선택 항목.
/// </summary>
public class AcUIL_Tournament_Shop_DropBox_Item : MonoBehaviour
{
    // None: nothing chosen yet, so the shop's first choice (All) fills its list.
    public enum AcE_TYPE
    {
        None,
        All,
        ArtBook,
        Live2DSkin,
        Skin,
        Monologue,
        Statue,
        Title
    }

    private AcE_TYPE _type;
    private GameObject _selectObj;
    private System.Action<AcE_TYPE> _clickCallback;

    public void Init(AcE_TYPE type)
    {
        _type = type;
        _selectObj = AcGameObject.FindChild(gameObject, "Sprite_Select");
        // The key uses the two-digit enum index, so Skin (4) reads TOURNAMENT_SHOP_DROPDOWN_04.
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "TOURNAMENT_SHOP_DROPDOWN_" + ((int)type).ToString("00"));
        // The lambda reads _clickCallback at click time, so SetClickCallback may follow Init but
        // must come before the first click.
        AcUIButton.EventClick(gameObject, () => _clickCallback(_type), AcE_SOUND_FX_TYPE.UI_BTN);
        ActiveSelectObj(false);
    }

    public void SetClickCallback(System.Action<AcE_TYPE> callback)
    {
        _clickCallback = callback;
    }

    public void ActiveSelectObj(bool isActive)
    {
        _selectObj.SetActive(isActive);
    }
}
