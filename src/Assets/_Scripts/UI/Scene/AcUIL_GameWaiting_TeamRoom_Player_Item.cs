/*
 * Shows one player's entry in the team room: nickname, skin portrait and name, potential and perk
 * icons, and a ready mark, filled from a PlayerData by SetData. For the local player it also wires
 * the potential and perk buttons and finds their name labels; for others those labels stay null,
 * so the setters skip them. The buttons open the matching settings popup unless the team room is
 * already ready. IsDirty and IsSamePlayer let a caller tell whether the slot holds data and whose
 * it is.
 */
using UnityEngine;

public class AcUIL_GameWaiting_TeamRoom_Player_Item : MonoBehaviour
{
    private UILabel _nickNameLabel;
    private UITexture _chracterTexture;
    private UILabel _characterNameLabel;
    private UISprite _potentialIconSprite;
    private UILabel _potentialNameLabel;
    private UISprite _perkIconSprite;
    private UILabel _perkNameLabel;
    private GameObject _readyObj;

    /// <summary>
    /// True between SetData and the next Clear; only those two methods change it.
    /// </summary>
    private bool _isDirty;

    private PlayerData _playerData;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Nickname", ref _nickNameLabel);
        AcGameObject.FindComponent(gameObject, "Texture_Skin", ref _chracterTexture);
        AcGameObject.FindComponent(gameObject, "Label_ChracterName", ref _characterNameLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_PotentialIcon", ref _potentialIconSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_PerkIcon", ref _perkIconSprite);
        _readyObj = AcGameObject.FindChild(gameObject, "Ready");
    }

    public void SetData(PlayerData data)
    {
        // Clears first, so a null argument leaves the slot empty instead of showing the old
        // player.
        Clear();

        if (data != null && data is PlayerData)
        {
            _playerData = data;
            _isDirty = true;

            // The buttons and name labels are wired only for the local player's own entry.
            if (_playerData.userNumber == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum)
            {
                AcUIButton.EventClick(gameObject, "Button_Potential", OnClick_Btn_Potential);
                AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_PotentialTitle", "잠재력 선택", true);
                AcGameObject.FindComponent(gameObject, "Label_PotentialName", ref _potentialNameLabel);

                AcUIButton.EventClick(gameObject, "Button_Perk", OnClick_Btn_Perk);
                AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_PerkTitle", "SB_PERK_25", true);
                AcGameObject.FindComponent(gameObject, "Label_PerkName", ref _perkNameLabel);
            }

            SetCharacterTexture(_playerData.skinType);
            SetSkinName(_playerData.skinName);
            SetNickName(_playerData.nickname);
            // potentialData must be non-null, since its icon and name are read here without a
            // check.
            SetPotential(_playerData.potentialData.GetIconSprite(), _playerData.potentialData.GetName());
            SetTitle(_playerData.titleId);
            SetPerk(_playerData.perkIconName, _playerData.perkName);
        }
    }

    public bool IsDirty()
    {
        return _isDirty;
    }

    /// <summary>
    /// An empty slot never matches any user number.
    /// </summary>
    public bool IsSamePlayer(long userNumber)
    {
        if (_playerData == null)
        {
            return false;
        }
        return _playerData.userNumber == userNumber;
    }

    public void SetCharacterTexture(int skinType)
    {
        // Reads _playerData, so it only works after SetData has stored a player; the local player
        // gets the full skin texture and others get the profile texture.
        if (_playerData.userNumber == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum)
        {
            _chracterTexture.mainTexture = GameDB.character.GetSkinTexture(skinType);
        }
        else
        {
            _chracterTexture.mainTexture = GameDB.character.GetSkinProfileTexture(skinType);
        }
    }

    public void SetNickName(string nickName)
    {
        _nickNameLabel.text = nickName;
    }

    public void SetSkinName(string skinName)
    {
        _characterNameLabel.text = skinName;
    }

    public void SetPotential(string potentialSpriteName, string name)
    {
        _potentialIconSprite.spriteName = potentialSpriteName;
        
        // Only the local player's entry has this label.
        if(_potentialNameLabel != null)
            _potentialNameLabel.text = name;
    }

    public void ActivePerk(bool active)
    {
        _perkIconSprite.gameObject.SetActive(active);

        if (_perkNameLabel != null)
            _perkNameLabel.gameObject.SetActive(active);
    }

    public void SetPerk(string iconName, string name)
    {
        // A null or empty icon name hides the perk icon and its label, and the name is then
        // ignored.
        if (string.IsNullOrEmpty(iconName))
        {
            ActivePerk(false);
            return;
        }
        ActivePerk(true);
        _perkIconSprite.spriteName = iconName;

        if (_perkNameLabel != null)
            _perkNameLabel.text = name;
    }

    public void SetTitle(int title)
    {

    }

    public void ActiveReady(bool isReady)
    {
        _readyObj.SetActive(isReady);
    }

    public void Clear()
    {
        // Only the labels, ready mark, stored data and dirty flag are reset; the texture and icons
        // stay until the next SetData overwrites them.
        _nickNameLabel.text = string.Empty;
        _characterNameLabel.text = string.Empty;
        _readyObj.SetActive(false);

        _playerData = null;

        _isDirty = false;
    }

    private void OnClick_Btn_Potential()
    {
        // Once the player is ready in the team room, the potential and perk choices are locked.
        if (AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_isReady)
        {
            return;
        }

        AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPotential.SetData(null);
    }

    private void OnClick_Btn_Perk()
    {
        if (AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_isReady)
        {
            return;
        }

        // The perk popup is filled with the local player's perk presets, while the potential popup
        // gets null.
        AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPerk.SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList);
    }

    public class PlayerData
    {
        /// <summary>
        /// Compared with the local user's number to decide which texture to show and whether to
        /// wire the buttons.
        /// </summary>
        public long userNumber;
        
        public int skinType;
        public string skinName;
        
        public string nickname;

        public SkillData potentialData;
        public string perkIconName;
        public string perkName;

        public int titleId;
    }
}
