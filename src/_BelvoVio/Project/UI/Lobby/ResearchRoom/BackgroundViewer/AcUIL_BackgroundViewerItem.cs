
/*
 * A scroll-view cell that shows one background, furniture or avatar entry and applies it when
 * clicked. _Init finds the child widgets and binds the click; SetData accepts only the five-item
 * tuple and drives thumbnail, name, selected marker and lock. On click, the runtime type of the
 * fifth item picks the branch, and the lab used for furniture depends on the current UI scene.
 * After a change, Refresh asks the owning screen to rebuild its viewer, so cells get fresh data
 * instead of editing themselves.
 */
using System;
using UnityEngine;

using BlackSurvival.Model;
using BlackSurvival.Resource;

// 연구실 가구, 배경, 아바타 창(AcUIL_ResearchRoomItemViewer, 프리팹 UIL_ResearchRoom_Item)의 한 칸.
// 창이 넘겨주는 줄: 썸네일, 이름, 배치(적용) 여부, 보유 여부, 그 종류(BackgroundType, FurnitureType, AvatarType).
public class AcUIL_BackgroundViewerItem : AcUIScrollViewItem
{
    private UITexture _thumbnailTexture;
    private UILabel _nameLabel;
    private GameObject _selectedObj;
    private GameObject _lockObj;

    /// <summary>
    /// Stays null until SetData gets a matching tuple, which makes clicks do nothing.
    /// </summary>
    private Tuple<Texture, string, bool, bool, object> _data;

    protected override void _Init()
    {
        AcUIButton.EventClick(gameObject, OnClick_Item, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(gameObject, "Texture_Item", ref _thumbnailTexture);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        _selectedObj = AcGameObject.FindChild(gameObject, "Selected");
        _lockObj = AcGameObject.FindChild(gameObject, "Lock");
    }

    public override void SetData(object data)
    {
        // Any other object leaves _data null and the widgets showing their previous values.
        _data = data as Tuple<Texture, string, bool, bool, object>;
        if (_data == null)
            return;

        _thumbnailTexture.mainTexture = _data.Item1;
        _nameLabel.text = _data.Item2;
        _selectedObj.SetActive(_data.Item3);
        // Lock is shown only for entries not owned.
        _lockObj.SetActive(!_data.Item4);
    }

    // 배경은 보유했으면 연구실 배경으로 바꾸고, 아니면 상품 구매 창을 연다. 가구와 아바타는 놓거나 치운다(창을 닫을 때 저장).
    private void OnClick_Item()
    {
        if (_data == null)
            return;

        bool isResearchRoom = AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_ResearchRoom;
        // Theme lab in the research room, otherwise the SD room's current lab; only the furniture
        // branch uses it.
        LabGoods lab = isResearchRoom ? AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetThemeLab() : AcSingleton<AcUIManager>.Instance.p_sdRoom.GetCurrentLab();

        if (_data.Item5 is BackgroundType background)
        {
            if (!_data.Item4)
            {
                // Looked up by BACKGROUND goods type and the background's p_type; if no product
                // exists the click does nothing, and the viewer refreshes only after a purchase
                // callback.
                Product product = GameDB.product.FindType(GoodsType.BACKGROUND, background.p_type);
                if (product != null)
                    AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData { product = product, purchasedCallback = res => Refresh(AcE_VIEWER_TYPE.BACKGROUND) });
                return;
            }
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyBackground.SetRoomBackgroundType(background);
            Refresh(AcE_VIEWER_TYPE.BACKGROUND);
        }
        else if (_data.Item5 is FurnitureType furniture)
        {
            // Acts as a toggle: placed furniture is removed by lab number, unplaced furniture is
            // added with lab type and number.
            if (_data.Item3)
                AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.RemoveFurniture(lab.labNum, furniture);
            else
                AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.AddFurniture(lab.labType, lab.labNum, furniture);
            Refresh(AcE_VIEWER_TYPE.FURNITURE);
        }
        else if (_data.Item5 is AvatarType avatar)
        {
            // Same toggle for avatars; removal goes by the avatar's code.
            if (_data.Item3)
                SDCharacterManager.Instance.RemoveAvater(avatar.p_code);
            else
                SDCharacterManager.Instance.AddAvatar(avatar);
            Refresh(AcE_VIEWER_TYPE.AVATAR);
        }
    }

    private void Refresh(AcE_VIEWER_TYPE type)
    {
        // Same scene check as the lab choice, so the refresh reaches the screen this cell belongs
        // to.
        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_ResearchRoom)
            AcSingleton<AcUIManager>.Instance.p_researchRoom.RefreshViewer(type);
        else
            AcSingleton<AcUIManager>.Instance.p_sdRoom.RefreshViewer(type);
    }
}
