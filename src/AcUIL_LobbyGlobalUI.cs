/*
 * Holds the lobby's shared overlay parts, namely a navigation bar, the matching UI and the
 * background, and forwards scene changes and back presses to them.
 */
using UnityEngine;

public class AcUIL_LobbyGlobalUI : AcUIGlobal
{
    private void Awake()
    {
        gameObject.FindComponent(out _notch, true);
        gameObject.FindComponent("NaviBar", out _lobbyNaviBar);
        gameObject.FindComponent("MatchingUI", out _matchingUI);
        gameObject.FindComponent("LobbyBackground", out _lobbyBackground);
    }
    
    

    public AcUIL_LobbyBackground p_lobbyBackground
    {
        get
        {
            return _lobbyBackground;
        }
    }

    public AcUIL_LobbyGlobalUI_NaviBar p_lobbyNaviBar
    {
        get
        {
            return _lobbyNaviBar;
        }
    }

    public AcUIL_MatchingUI p_matchingUI
    {
        get
        {
            return _matchingUI;
        }
    }

    /// <summary>
    /// The matching UI gets the back press first; the navigation bar sees it only if matching did
    /// not handle it, and false means neither did.
    /// </summary>
    public override bool OnBack()
    {
        if (_matchingUI.OnBack())
        {
            return true;
        }

        if (_lobbyNaviBar.OnBack())
        {
            return true;
        }

        return false;
    }
    

    public override void ChangeScene(AcE_UI_SCENE type, AcE_UI_PART part)
    {
        gameObject.SetActive(true);
        switch (type)
        {
            case AcE_UI_SCENE.L_Lobby:
            case AcE_UI_SCENE.L_ResearchRoom:
                _lobbyBackground.gameObject.SetActive(true);
                break;
            case AcE_UI_SCENE.L_GameWaiting:
                _matchingUI.Close();
                break;
            default:
                _lobbyBackground.gameObject.SetActive(false);
                break;
        }
        
        if (_notch != null)
        {
            _notch.UpdateAnchor();
        }
        
        // Matching stays visible only while it reports waiting, whichever scene is entered.
        _matchingUI.gameObject.SetActive(_matchingUI.IsWaiting(false));
        _matchingUI.ChangeScene(type, part);

        if (_lobbyNaviBar != null)
        {
            _lobbyNaviBar.gameObject.SetActive(true);
            _lobbyNaviBar.ChangeScene(type, part);
        }

        // The background is told about the scene even when hidden, so its blur state follows each
        // change.
        _lobbyBackground.ChangeScene(type, part);
    }

    public void Show(bool active)
    {
        gameObject.SetActive(active);
    }
    
    private AcNotchAnchor _notch;
    private AcUIL_LobbyBackground _lobbyBackground;
    private AcUIL_LobbyGlobalUI_NaviBar _lobbyNaviBar;
    private AcUIL_MatchingUI _matchingUI;
}
