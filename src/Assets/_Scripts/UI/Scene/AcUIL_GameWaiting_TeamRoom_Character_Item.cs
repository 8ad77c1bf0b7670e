/*
 * Draws one character choice in the team room's scroll list: _Init builds the masked material and
 * finds the widgets, and SetData fills the name, cropped portrait, grade stars, focus mark and
 * skin-grade frame from a Character. Clicking forwards the item to the team-room part's
 * SelectCharacter, but only for a purchased character that is not dead. The getters read the
 * stored Character, so they need SetData to have run.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_GameWaiting_TeamRoom_Character_Item : AcUIScrollViewItem
{
    private UITexture _skinTexture;
    private UILabel _nameLabel;
    private UIGrid _gradeGrid;
    private GameObject _focusObj;
    private GameObject _deadMark;

    private UISprite _skinGradeBgSprite;
    private UISprite _skinGradeLineSprite;

    private Material _materialSkin;

    private Character _character;

    protected override void _Init()
    {
        AcUIButton.EventClick(gameObject, OnClick_Btn);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Skin", ref _skinTexture);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent<UIGrid>(gameObject, "Grid_Grade", ref _gradeGrid);
        _focusObj = AcGameObject.FindChild(gameObject, "Sprite_Focus");
        _deadMark = AcGameObject.FindChild(gameObject, "Sprite_DeadMark");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_deadMark, "사망", true);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Bg_SkinGrade", ref _skinGradeBgSprite);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Bg_SkinGrade_Line", ref _skinGradeLineSprite);

        Texture2D texture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("256");
        // The null check keeps one material per item if _Init runs again, and every SetSkin writes
        // its UV values into this material.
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
        // Data that is not a Character is ignored and the previous contents stay.
        if (data != null && data is Character)
        {
            _character = data as Character;
            _nameLabel.text = GameDB.character.GetCharacterName(_character.characterClass);
            SetSkin(_character.activeCharacterSkinType, _character.characterPurchaseType != CharacterPurchaseType.NONE, _character.characterStatus == CharacterStatus.DEAD);
            SetCharacterGrade((int)_character.characterGrade);
            // The item is focused when its class matches the class the team room entered with.
            OnFocus(_character.characterClass == AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterCharacterClass);
            UpdateSkinGradeSprite();
        }
    }

    private void SetSkin(int activeSkinType, bool isOwn, bool isDead)
    {
        _skinTexture.mainTexture = GameDB.character.GetSkinTexture(activeSkinType);
        // Uses the team-view crop of the skin, copied into the material as four floats.
        _skinTexture.uvRect = GameDB.character.GetRectCharacterTeamView(activeSkinType);
        _materialSkin.SetFloat("_UVRectX", _skinTexture.uvRect.x);
        _materialSkin.SetFloat("_UVRectY", _skinTexture.uvRect.y);
        _materialSkin.SetFloat("_UVRectWidth", _skinTexture.uvRect.width);
        _materialSkin.SetFloat("_UVRectHeight", _skinTexture.uvRect.height);

        // An owned character is grayed and marked dead only when dead; an unowned one is always
        // grayed and its dead mark is not changed.
        if (isOwn)
        {
            _skinTexture.GrayScale(isDead);
            _deadMark.SetActive(isDead);
        }
        else
        {
            _skinTexture.GrayScale(true);
        }
    }

    private void SetCharacterGrade(int grade)
    {
        // Shows the first grade children; with grade 3 and 5 children, children 0 to 2 are shown.
        // A grade of 0 or less shows none, and a grade above the child count shows all.
        for (int i = 0; i < _gradeGrid.transform.childCount; i++)
        {
            _gradeGrid.transform.GetChild(i).gameObject.SetActive(i < grade);
        }

        _gradeGrid.Reposition();
    }

    public void OnFocus(bool isFocusOn)
    {
        _focusObj.SetActive(isFocusOn);
    }

    private void UpdateSkinGradeSprite()
    {
        // The frame shows only for skins graded above common; whether the skin counts as Live2D
        // comes from the product manager and changes which grade and sprites apply.
        var isActiveLive2D = AcSingleton<AcProductManager>.Instance.IsActiveLive2D(_character.activeCharacterSkinType);
        var gradeOverCommon = GameDB.character.IsSkinGradeOverCommon(_character.activeCharacterSkinType, isActiveLive2D);
        _skinGradeBgSprite.gameObject.SetActive(gradeOverCommon);
        _skinGradeLineSprite.gameObject.SetActive(gradeOverCommon);

        if (gradeOverCommon)
        {
            _skinGradeBgSprite.spriteName = GameDB.character.GetSkinGradeBgSprite(_character.activeCharacterSkinType, isActiveLive2D);
            _skinGradeLineSprite.spriteName = GameDB.character.GetSkinGradeLineSprite(_character.activeCharacterSkinType, isActiveLive2D);
        }
    }

    public int GetChracterClass()
    {
        return _character.characterClass;
    }

    public int GetActiveSkinType()
    {
        return _character.activeCharacterSkinType;
    }

    public int GetCharacterGrade()
    {
        return (int)_character.characterGrade;
    }

    private void OnClick_Btn()
    {
        // Unpurchased or dead characters can't be selected.
        if (_character.characterPurchaseType == CharacterPurchaseType.NONE || _character.characterStatus == CharacterStatus.DEAD)
        {
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.SelectCharacter(this);
    }
}
