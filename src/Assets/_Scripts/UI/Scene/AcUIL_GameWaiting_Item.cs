/*
 * Shows one joined player in the waiting room. Init looks up the child widgets once, SetData fills
 * them from a Character, and OnDisable clears them whenever the slot is hidden. ShowJoinEffect
 * either registers the slot's kick handler at once or first plays a shrink animation in Update and
 * registers it when that ends. Clicking the slot asks for confirmation and sends a ban through the
 * socket if IsAvailableBan allows it. The team button swaps the player between blue and red and
 * rebuilds the whole list through the waiting UI. Init must run before any other call, since every
 * other method uses the fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_GameWaiting_Item : MonoBehaviour
{
    /// <summary>
    /// Set only by SetData; the click handlers and the Update* helpers read it, so they need
    /// SetData to have run with a non-null character.
    /// </summary>
    public Character p_character { get; private set; }
    /// <summary>
    /// Kept apart from p_character.teamNumber; SetTeam writes it and the team button reads it to
    /// pick the target team.
    /// </summary>
    public TeamNumber p_teamNumber { get; set; }

    private BoxCollider2D _collider2D;
    private GameObject _seasonObj;
    private UISprite _seasonFrameSprite;
    private UISprite _seasonEffectSprite;
    private UILabel _userNameLabel;
    private GameObject _ownerIconObj;
    private UITexture _characterTexture;
    private GameObject _potentialObj;
    private UISprite _potentialIconSprite;
    private GameObject _perkObj;
    private UISprite _perkIconSprite;
    private GameObject _tournamentTitleObj;
    private UISprite _tournamentTitleSprite;
    private UILabel _skinNameLabel;
    private GameObject _live2dSpriteObj;
    private GameObject _teamObj;
    private UISprite _teamFrameSprite;
    private GameObject _teamChangeBtnObj;
    private UISprite _teamChangeBtnTriangleSprite;

    /// <summary>
    /// While true, Update animates the scale, measuring time from _join_effect_startTime; the
    /// duration is in seconds.
    /// </summary>
    private bool _needJoinEffect = false;
    private float _join_effect_startTime;
    private const float _JOIN_EFFECT_DURATION = 0.3f;

    public void Init()
    {
        // The collider is looked up by the object's own name; EnableBtn turns it off to stop
        // clicks on the slot.
        AcGameObject.FindComponent<BoxCollider2D>(gameObject, name, ref _collider2D, isWarning: false);
        _seasonObj = AcGameObject.FindChild(gameObject, "Season");
        AcGameObject.FindComponent<UISprite>(_seasonObj, "Sprite_SeasonFrame", ref _seasonFrameSprite, isWarning: false);
        AcGameObject.FindComponent<UISprite>(_seasonObj, "Sprite_SeasonEffect", ref _seasonEffectSprite, isWarning: false);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_UserName", ref _userNameLabel, isWarning: false);
        _ownerIconObj = AcGameObject.FindChild(gameObject, "Sprite_OwnerIcon");
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Character", ref _characterTexture, isWarning: false);

        // Each slot builds its own material, so the UV values UpdateCharacter writes into it
        // affect only this slot.
        Material material = new Material(Shader.Find("Unlit/Transparent Masked"));
        material.SetTexture("_Mask", AcSingleton<AcResourceManager>.Instance.LoadTexture2D("256", true));
        _characterTexture.material = material;

        _potentialObj = AcGameObject.FindChild(gameObject, "Potential");
        AcGameObject.FindComponent<UISprite>(_potentialObj, "Sprite_PotentialIcon", ref _potentialIconSprite, isWarning: false);
        _perkObj = AcGameObject.FindChild(gameObject, "Perk");
        AcGameObject.FindComponent<UISprite>(_perkObj, "Sprite_PerkIcon", ref _perkIconSprite, isWarning: false);
        _tournamentTitleObj = AcGameObject.FindChild(gameObject, "TournamentTitle");
        AcGameObject.FindComponent<UISprite>(_tournamentTitleObj, "Sprite_TournamentTitle", ref _tournamentTitleSprite, isWarning: false);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_SkinName", ref _skinNameLabel, isWarning: false);
        _live2dSpriteObj = AcGameObject.FindChild(gameObject, "Sprite_Live2D");
        _teamObj = AcGameObject.FindChild(gameObject, "Team");
        AcGameObject.FindComponent<UISprite>(_teamObj, "Sprite_TeamFrame", ref _teamFrameSprite, isWarning: false);
        // EventClick returns the button object, which is kept so ActiveChangeTeamBtn can show or
        // hide it and SetTeam can flip its triangle.
        _teamChangeBtnObj = AcUIButton.EventClick(_teamObj, "Btn_ChangeTeam", OnClick_Btn_ChangeTeam, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent<UISprite>(_teamChangeBtnObj, "Sprite_Triangle", ref _teamChangeBtnTriangleSprite, isWarning: false);
    }

    private void OnDisable()
    {
        // Hiding the slot wipes its contents, so a reused slot never shows the previous player.
        Clear();
    }

    void Update()
    {
        if (_needJoinEffect)
        {
            // Lerp clamps its factor, so the scale runs from 2 down to 1; 0.15 s after the start
            // the factor is 0.5 and the scale is 1.5.
            gameObject.transform.localScale = Vector2.one * Mathf.Lerp(2f, 1f, (Time.time - _join_effect_startTime) / _JOIN_EFFECT_DURATION);

            // Once the duration has passed, the animation stops, the kick handler is registered
            // and the stamp sound plays, so the kick handler only arrives at the end.
            if (Time.time - _join_effect_startTime >= _JOIN_EFFECT_DURATION)
            {
                _needJoinEffect = false;
                AcUIButton.EventClick(gameObject, name, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.PlaySound(AcE_SOUND_FX_TYPE.WAITROOM_STAMP);
            }
        }
    }

    public void SetData(Character character)
    {
        // A null character leaves the current contents as they are.
        if (character != null)
        {
            p_character = character;

            // set nickname label
            _userNameLabel.text = p_character.userNickname;

            // set grand prix title
            UpdateTournamentTitle();

            // set character texture
            UpdateCharacter();

            // set skin name label
            _skinNameLabel.text = GameDB.character.GetMatchingSkinName(p_character.activeCharacterSkinType);

            // set potential icon
            UpdatePotentialIcon();

            // set team 
            UpdateTeam();

            // set season title
            UpdateSeason();

            // set owner
            SetOwner(p_character.host);
        }
    }

    private void UpdateCharacter()
    {
        _live2dSpriteObj.SetActive(false);
        // The skin texture and its crop rectangle both come from the skin type; the crop is then
        // copied into the material as four floats, and MarkAsChanged makes the widget redraw with
        // them.
        _characterTexture.mainTexture = GameDB.character.GetSkinTexture(p_character.activeCharacterSkinType);
        _characterTexture.uvRect = GameDB.character.GetMatchingCharacterRect(p_character.activeCharacterSkinType);
        _characterTexture.material.SetFloat("_UVRectX", _characterTexture.uvRect.x);
        _characterTexture.material.SetFloat("_UVRectY", _characterTexture.uvRect.y);
        _characterTexture.material.SetFloat("_UVRectWidth", _characterTexture.uvRect.width);
        _characterTexture.material.SetFloat("_UVRectHeight", _characterTexture.uvRect.height);
        _characterTexture.MarkAsChanged();
    }

    private void UpdateTeam()
    {
        // teamNumber is an int on the character and is cast for the check; NONE hides the whole
        // team frame, and any other team tints it with that team's color.
        if (((TeamNumber)p_character.teamNumber).Equals(TeamNumber.NONE))
        {
            _teamObj.SetActive(false);
        }
        else
        {
            _teamObj.SetActive(true);
            _teamFrameSprite.color = ((TeamNumber)p_character.teamNumber).GetColor();
        }
    }

    public void UpdateSeason()
    {
        // The season frame is hidden in tournament mode and for any league border outside 1 to 5.
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TOURNURMENT || p_character.leagueBorder <= 0 || p_character.leagueBorder > 5)
        {
            _seasonObj.SetActive(false);
            return;
        }
        else
        {
            _seasonObj.SetActive(true);
        }

        string versionStr = ApiConstants.AppClientVersion;
        // The major version picks the sprite set; with "9.4.2" it is 9, giving "Season09_Frame_3"
        // for border 3. An empty version string falls back to 8.
        int version = 8;
        if (!string.IsNullOrEmpty(versionStr))
        {
            version = int.Parse(versionStr.Split('.')[0]);
        }
        _seasonFrameSprite.spriteName = string.Format($"Season{version:00}_Frame_{p_character.leagueBorder}");
        // Only borders 3 to 5 show a background effect; for 1 and 2 it is made transparent instead
        // of deactivated.
        switch (p_character.leagueBorder)
        {
            case 3:
            case 4:
            case 5:
                _seasonEffectSprite.alpha = 1;
                _seasonEffectSprite.spriteName = string.Format($"Season{version:00}_Bg_{p_character.leagueBorder}");
                break;
            default:
                _seasonEffectSprite.alpha = 0;
                break;
        }
    }

    private void UpdatePotentialIcon()
    {
        // A zero skill id is replaced by a fixed default and written back into the character, so
        // later reads of the character see the default.
        if (p_character.potentialSkillId == 0)
        {
            p_character.potentialSkillId = 6001;
        }
        _potentialObj.SetActive(true);
        _potentialIconSprite.spriteName = GameDB.skill.Find(p_character.potentialSkillId).GetIconSprite();
    }

    public void SetOwner(bool isOwner)
    {
        _ownerIconObj.SetActive(isOwner);
    }

    /// <summary>
    /// Only the first perk in the list sets the icon; an empty or null list hides the perk block,
    /// and an unknown id leaves the previous sprite name in place while the block is shown.
    /// </summary>
    public void SetPerkIcon(List<int> perkList)
    {
        if (perkList == null || perkList.Count <= 0)
        {
            _perkObj.SetActive(false);
            return;
        }

        _perkObj.SetActive(true);

        var tmp = GameDB.perk.GetPerkData(perkList[0]);

        if (tmp != null)
            _perkIconSprite.spriteName = tmp.GetPerkIconName_Main();
    }

    private void UpdateTournamentTitle()
    {
        // SetTitle hides the title for a null result or a code of 0 or less.
        ResearcherTitleType tmp = GameDB.product.FindResearcherTitle(p_character.researcherTitleCode);
        SetTitle(tmp);
    }

    public void SetTitle(ResearcherTitleType titleType)
    {
        if (titleType != null && titleType.p_code > 0)
        {
            _tournamentTitleObj.SetActive(true);
            _tournamentTitleSprite.spriteName = titleType.p_texture;
        }
        else
        {
            _tournamentTitleObj.SetActive(false);
        }
    }

    public void SetTeam(TeamNumber team)
    {
        p_teamNumber = team;
        // The triangle points the other way for RED; any other team leaves it unflipped.
        _teamChangeBtnTriangleSprite.flip = ((team == TeamNumber.RED) ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing);
    }

    public void ShowJoinEffect(bool isLastJoin)
    {
        // Only the most recent joiner gets the scale-down animation from twice its size; any other
        // slot gets its kick handler at once.
        if (isLastJoin)
        {
            gameObject.transform.localScale = new Vector3(2, 2, 1);
            _join_effect_startTime = Time.time;
            _needJoinEffect = true;
        }
        else
        {
            AcUIButton.EventClick(gameObject, name, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
        }
    }

    /// <summary>
    /// Checked in order, a kick is refused when the play mode disallows bans, when the mode needs
    /// the owner and the local player is not the owner, when the target is the local player, once
    /// start has been clicked, or while the room is counting down or starting.
    /// </summary>
    private bool IsAvailableBan(string nickName)
    {
        if (!AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsAvailableBan())
        {
            return false;
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsNecessaryCheckingOwner() && !AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isOwner)
        {
            return false;
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_user.nickname.Equals(nickName))
        {
            return false;
        }

        if (AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isClickedStart)
        {
            return false;
        }

        if (AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus == AcUIL_GameWaiting.AcE_STATE.COUNT_DOWN ||
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_waitRoomStatus == AcUIL_GameWaiting.AcE_STATE.START)
        {
            return false;
        }

        return true;
    }

    public void ActiveChangeTeamBtn(bool isShow)
    {
        _teamChangeBtnObj.SetActive(isShow);
    }

    public void EnableBtn(bool isEnable)
    {
        _collider2D.enabled = isEnable;
    }

    /// <summary>
    /// Resets every widget and stops a running join animation; the layout fields must already be
    /// filled by Init.
    /// </summary>
    private void Clear()
    {
        _seasonObj.SetActive(false);
        _userNameLabel.text = string.Empty;
        _ownerIconObj.SetActive(false);
        _characterTexture.mainTexture = null;
        _potentialObj.SetActive(false);
        _perkObj.SetActive(false);
        _tournamentTitleObj.SetActive(false);
        _skinNameLabel.text = string.Empty;
        _live2dSpriteObj.SetActive(false);
        _teamObj.SetActive(false);
        _teamChangeBtnObj.SetActive(false);
        _needJoinEffect = false;
    }

    private void OnClick_Btn()
    {
        // The check runs before the box opens and again on OK, because the room state can change
        // while the box is waiting for an answer.
        if (!IsAvailableBan(p_character.userNickname))
        {
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
            LocalizationDB.StringFormat("{0}(을)를 강퇴하시겠습니까?", p_character.userNickname),
            LocalizationDB.Dynamic("알림"),
            AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
            {
                if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                {
                    if (Ingame_Socket.Instance != null && IsAvailableBan(p_character.userNickname))
                    {
                        Ingame_Socket.Instance.UserBan(p_character.userNickname);
                    }
                }
            });
    }

    private void OnClick_Btn_ChangeTeam()
    {
        // Any team other than BLUE moves to BLUE; BLUE moves to RED.
        TeamNumber changedTeamNumber = p_teamNumber == TeamNumber.BLUE ? TeamNumber.RED : TeamNumber.BLUE;
        var item = AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.Find(x => x.userNum == p_character.userNum);
        // Counts players already on the target team; with 5 there, the move is refused, and with 4
        // it goes through and that team reaches 5.
        var count = AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.Where(x => x.teamNumber == (int)changedTeamNumber).ToList().Count;

        if (item != null && count < 5)
        {
            // The shared character record is edited directly, then the whole user list is rebuilt
            // from that same list so every slot reflects the change.
            item.teamNumber = (int)changedTeamNumber;
            AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.InitUserListAtJoinRoom(AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters, null);
        }
    }
}
