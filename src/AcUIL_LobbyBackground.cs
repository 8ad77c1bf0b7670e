/*
 * Owns the lobby backdrop. It swaps the main texture between the player's room background, a
 * default texture and a pass texture, toggles the furniture layer, and scales a blur material from
 * user settings. InitBackground and SetRoomBackgroundType set the room texture, SetBackround picks
 * the mode, and UpdateBackground applies both. A room background change is saved to the server in
 * CommitBackground, and onBackgroundChanged listeners run only after that save succeeds.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using BlackSurvival.Resource;
using UnityEngine;
using Random = UnityEngine.Random;

public class AcUIL_LobbyBackground : MonoBehaviour
{
    public enum BGType
    {
        MAIN,
        CHARACTER_SELECT,
        AGLAIA_PASS
    }
    
    private void Awake()
    {
        _default_tex = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("LobbyDefault");
        _aglaia_tex = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("C4");
        _furnitureHolder = gameObject.FindChild("Furnitures");
        gameObject.FindComponent("LobbyBlur", out _blur);
        gameObject.FindComponent("LobbyTexture", out _texLobbyBg);
    }

    public GameObject p_furnitureHolder
    {
        get
        {
            return _furnitureHolder;
        }
    }

    public void ChangeScene(AcE_UI_SCENE type, AcE_UI_PART part)
    {
        // The blur object is turned on first because SetLobbyBlur skips inactive objects; the
        // research room scene turns it off again afterwards.
        _blur.gameObject.SetActive(true);
        SetLobbyBlur();
        
        if (type == AcE_UI_SCENE.L_ResearchRoom)
        {
            _blur.gameObject.SetActive(false);
        }
    }

    public void SetLobbyBlur()
    {
        if (!_blur.gameObject.activeSelf)
        {
            return;
        }
        
        // The shader size is 1.5 times the user's blur value, so a setting of 2 gives a _Size of
        // 3.
        _blur.material.SetFloat("_Size", 1.5f * AcSingleton<AcUserConfig>.Instance.GetLobbyBlur());
    }
    
    public void InitBackground()
    {
        var lab = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetThemeLab();
        // With no theme lab nothing is loaded and the room texture stays as it was.
        if (lab != null)
        {
            _roomBackgroundType = GameDB.product.FindBackground(lab.bgSubType);
            _room_tex = lab.BackGroundResource.GetTexture();
            UpdateBackground();
        }
    }

    public void SetRoomBackgroundType(BackgroundType backgroundType)
    {
        // Picking the type already in use returns early, so no texture reload or save request
        // happens.
        if (_roomBackgroundType != null && backgroundType.p_type == _roomBackgroundType.p_type)
        {
            return;
        }

        var res = GoodsResource.Get(GoodsType.BACKGROUND, backgroundType.p_type);
        // If no goods resource exists for the type, neither the texture nor the stored type
        // changes.
        if (res != null)
        {
            _room_tex = res.GetTexture();
            _roomBackgroundType = backgroundType;
            CommitBackground();
        }
    }

    public BackgroundType GetRoomBackgroundType()
    {
        return _roomBackgroundType;
    }
    
    public void SetBackround(BGType type)
    {
        _currentType = type;
        UpdateBackground();
    }

    private void UpdateBackground()
    {
        _texLobbyBg.mainTexture = null;
        // _currentType starts as MAIN, the enum's first member, so before any SetBackround call
        // the room texture and furniture are shown.
        switch (_currentType)
        {
            case BGType.MAIN:
                _texLobbyBg.mainTexture = _room_tex;
                _furnitureHolder.gameObject.SetActive(true);
                break;
            case BGType.CHARACTER_SELECT:
                _texLobbyBg.mainTexture = _default_tex;
                _furnitureHolder.gameObject.SetActive(false);
                break;
            case BGType.AGLAIA_PASS:
                _texLobbyBg.mainTexture = _aglaia_tex;
                _furnitureHolder.gameObject.SetActive(false);
                break;
        }
    }

    private void CommitBackground()
    {
        var theme = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetThemeLab();
        // No request is sent when the lab already stores this type.
        if (theme.bgSubType == _roomBackgroundType.p_type)
        {
            return;
        }
        
        // The lab object is changed locally before the request, and the loading overlay stays up
        // until the response arrives.
        theme.bgSubType = _roomBackgroundType.p_type;
        
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        RequestDelegate.request<InvenApi.LabResult>(InvenApi.SaveLab(theme), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            // On success the inventory lab and theme furniture are refreshed before the backdrop
            // is redrawn and listeners are told.
            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.UpdateLab(theme);
            AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.InitThemeFurniture();
            UpdateBackground();
            EventDelegate.Execute(onBackgroundChanged);
        });
    }

    public List<EventDelegate> onBackgroundChanged = new List<EventDelegate>();

    public void OnClickBackGround()
    {
        // Tapping the backdrop hides the research room's navigation only while that room is active
        // and enabled.
        if (AcSingleton<AcUIManager>.Instance.p_researchRoom.isActiveAndEnabled)
        {
            AcSingleton<AcUIManager>.Instance.p_researchRoom.SetActiveNavi(false);
        }
    }
    
    private GameObject _furnitureHolder;
    private UITexture _texLobbyBg;
    private SpriteRenderer _blur;
    
    private BackgroundType _roomBackgroundType;
    private Texture _room_tex;
    private Texture2D _default_tex;
    private Texture2D _aglaia_tex;
    private BGType _currentType;
}
