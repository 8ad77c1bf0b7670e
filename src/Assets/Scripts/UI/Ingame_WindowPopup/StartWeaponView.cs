/*
 * One choice in the start-weapon picker. Awake finds the icon, label and highlight children and
 * sends clicks to the start-weapon panel. SetItem fills the slot and shows it, and Clear empties
 * it and hides it. An item code of 0 marks an empty slot.
 */
using UnityEngine;

/// <summary>
/// 시작 무기 고르기의 무기 하나. 아이콘과 이름을 보여주고, 누르면 그 무기를 고른다.
/// </summary>
public class StartWeaponView : MonoBehaviour
{
    private UITexture _iconTexture;
    private UILabel _nameLabel;
    private GameObject _highlightObj;
    private int _itemCode;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Texture_Icon", ref _iconTexture);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        _highlightObj = AcGameObject.FindChild(gameObject, "Highlight");
        // Passes this view to the panel, which then reads the chosen code through GetItemCode.
        AcUIButton.EventClick(gameObject, () => Ingame_Panel<PanelStartWeapon>.inst.OnClickStartWeapon(this), AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// 화면 왼쪽부터 차례로 채우도록 가로 위치로 비교한다.
    /// </summary>
    public int CompareTo(StartWeaponView other)
    {
        // Orders views by local x, so a view at x = -100 sorts before one at x = 50 and slots fill
        // from left to right.
        return transform.localPosition.x.CompareTo(other.transform.localPosition.x);
    }

    public void SetItem(int itemCode, string name, Texture icon)
    {
        _itemCode = itemCode;
        _nameLabel.text = name;
        _iconTexture.mainTexture = icon;
        gameObject.SetActive(true);
    }

    public void SetGrayScale(bool isGray)
    {
        _iconTexture.color = isGray ? Color.gray : Color.white;
    }

    public void SetActiveHighlight(bool isActive)
    {
        _highlightObj.SetActive(isActive);
    }

    public bool IsDirty()
    {
        // True once SetItem has stored a non-zero code; Clear sets it back to 0.
        return _itemCode != 0;
    }

    public void Clear()
    {
        _itemCode = 0;
        gameObject.SetActive(false);
    }

    public int GetItemCode()
    {
        return _itemCode;
    }
}
