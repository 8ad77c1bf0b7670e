/*
 * Draws one skin choice in the team room's scroll list: _Init builds the masked material and finds
 * the widgets, and SetData fills the name, cropped portrait, focus mark and skin-grade frame from
 * a CharacterSkin. Skins not owned are grayed and ignore clicks; owned ones forward the item to
 * the team-room part's SelectSkin. The getters read the stored skin, so they need SetData to have
 * run.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_GameWaiting_TeamRoom_Skin_Item : AcUIScrollViewItem
{
    private UITexture _skinTexture;
    private UILabel _nameLabel;
    private GameObject _focusObj;
    private UISprite _skinGradeBgSprite;
    private UISprite _skinGradeLineSprite;

    private Material _materialSkin;

    private CharacterSkin _characterSkin;

    protected override void _Init()
    {
        AcUIButton.EventClick(gameObject, OnClick_Btn);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Skin", ref _skinTexture);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Name", ref _nameLabel);
        _focusObj = AcGameObject.FindChild(gameObject, "Sprite_Focus");
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Bg_SkinGrade", ref _skinGradeBgSprite);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Bg_SkinGrade_Line", ref _skinGradeLineSprite);

        Texture2D texture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("256");
        // The null check keeps one material per item if _Init runs again, and SetSkin writes its
        // UV values into it.
        if (_materialSkin == null)
        {
            _materialSkin = new Material(Shader.Find("Unlit/Transparent Masked"));
            _materialSkin.SetTexture("_Mask", texture);
        }
        _skinTexture.material = _materialSkin;
        _skinTexture.MarkAsChanged();
    }

    public override void SetData(object data)
    {
        // Data that is not a CharacterSkin is ignored and the previous contents stay.
        if (data != null && data is CharacterSkin)
        {
            _characterSkin = data as CharacterSkin;
            _nameLabel.text = GameDB.character.GetSkinName(_characterSkin.characterSkinType);
            SetSkin(_characterSkin.characterSkinType, _characterSkin.owned);
            // The item is focused when its skin code equals the skin the team room entered with.
            OnFocus(_characterSkin.characterSkinType == AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterSkinCode);
            UpdateSkinGradeSprite();
        }
    }

    private void SetSkin(int skinCode, bool isOwn)
    {
        _skinTexture.mainTexture = GameDB.character.GetSkinTexture(skinCode);
        _skinTexture.uvRect = GameDB.character.GetRectCharacterTeamView(skinCode);
        _materialSkin.SetFloat("_UVRectX", _skinTexture.uvRect.x);
        _materialSkin.SetFloat("_UVRectY", _skinTexture.uvRect.y);
        _materialSkin.SetFloat("_UVRectWidth", _skinTexture.uvRect.width);
        _materialSkin.SetFloat("_UVRectHeight", _skinTexture.uvRect.height);
        // Unowned skins are drawn in grayscale.
        _skinTexture.GrayScale(!isOwn);
    }

    public void OnFocus(bool isFocusOn)
    {
        _focusObj.SetActive(isFocusOn);
    }

    private void UpdateSkinGradeSprite()
    {
        // For an owned skin the Live2D state comes from the product manager; for one not owned it
        // is taken from the catalog, true when the skin's goods type is LIVE2D_SKIN. This decides
        // which grade and frame sprites apply.
        var isActiveLive2D = _characterSkin.owned ? AcSingleton<AcProductManager>.Instance.IsActiveLive2D(_characterSkin.characterSkinType) : GameDB.product.FindCharacterSkin(_characterSkin.characterSkinType).goods.goodsType == GoodsType.LIVE2D_SKIN;
        var gradeOverCommon = GameDB.character.IsSkinGradeOverCommon(_characterSkin.characterSkinType, isActiveLive2D);
        _skinGradeBgSprite.gameObject.SetActive(gradeOverCommon);
        _skinGradeLineSprite.gameObject.SetActive(gradeOverCommon);

        if (gradeOverCommon)
        {
            _skinGradeBgSprite.spriteName = GameDB.character.GetSkinGradeBgSprite(_characterSkin.characterSkinType, isActiveLive2D);
            _skinGradeLineSprite.spriteName = GameDB.character.GetSkinGradeLineSprite(_characterSkin.characterSkinType, isActiveLive2D);
        }
    }

    public int GetSkinCode()
    {
        return _characterSkin.characterSkinType;
    }

    /// <summary>
    /// Returns the skin's own flag, not the value UpdateSkinGradeSprite works out.
    /// </summary>
    public bool IsActiveLive2D()
    {
        return _characterSkin.activeLive2D;
    }

    public bool IsOwn()
    {
        return _characterSkin.owned;
    }

    private void OnClick_Btn()
    {
        // Skins not owned can't be selected.
        if (!_characterSkin.owned)
        {
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.SelectSkin(this);
    }
}
