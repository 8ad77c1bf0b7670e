/*
 * Routes in-game UI requests to panels set in the inspector and to the shared loading,
 * character-info and item-popup panels. Update hosts Ingame_Socket's TimeProcess coroutine,
 * restarting it on each frame in which the socket reports its timer as not started and stopping
 * the earlier run first. The reconnect and wifi methods log an error and return when their
 * reference is unset.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class IngameUIManager : MonoBehaviourInstance<IngameUIManager>
{
    [SerializeField] public IngameReconnectUIControl ingameReconnectUIControl;
    [SerializeField] public GameObject ingameWifiQualityCheck;
    [SerializeField] public PanelSkillCasting panelSkillCasting;
    [SerializeField] public PanelReviveGage panelReviveGage;
    [SerializeField] public PanelHacking panelHacking;
    [SerializeField] public PanelTooltip panelTooltip;

    protected override void _Awake()
    {
        // Observer and prologue tutorial scenes return early, so the p_door panel is closed only
        // when other scenes load.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Observer))
        {
            return;
        }
        
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.PrologueTutorial))
        {
            return;
        }

        if (AcSingleton<AcUIManager>.Instance.p_door != null)
        {
            AcSingleton<AcUIManager>.Instance.p_door.Close();
        }
    }

    private Coroutine timeProcessCoroutine;
    public void Update() {
        if (Ingame_Socket.Instance != null && Ingame_Socket.Instance.p_isTimerStart == false)
        {
            // Stopping the stored handle first leaves only the latest TimeProcess started here
            // running, since a new one may start every frame until p_isTimerStart turns true.
            if (timeProcessCoroutine != null)
                StopCoroutine(timeProcessCoroutine);
            timeProcessCoroutine = StartCoroutine(Ingame_Socket.Instance.TimeProcess());
        }
    }


    public void ShowReconnectUI(int startTime)
    {
        if (ingameReconnectUIControl == null)
        {
            AcLogger.LogError("[IngameUIManager] Failed to get ingameReconnectUIControl");
            return;
        }

        ingameReconnectUIControl.setStartTime(startTime);
        ingameReconnectUIControl.gameObject.SetActive(true);
    }


    public void HideReconnectUI()
    {
        if (ingameReconnectUIControl == null)
        {
            AcLogger.LogError("[IngameUIManager] Failed to get ingameReconnectUIControl");
            return;
        }

        ingameReconnectUIControl.gameObject.SetActive(false);
    }


    public void ShowWifiQualityUI()
    {
        if (ingameWifiQualityCheck == null)
        {
            AcLogger.LogError("[IngameUIManager] Failed to get ingameWifiQualityCheck");
            return;
        }

        ingameWifiQualityCheck.gameObject.SetActive(true);
    }


    public void HideWifiQualityUI()
    {
        if (ingameWifiQualityCheck == null)
        {
            AcLogger.LogError("[IngameUIManager] Failed to get ingameWifiQualityCheck");
            return;
        }

        ingameWifiQualityCheck.gameObject.SetActive(false);
    }


    public void ShowCastingUI(int skillId, float castingTime, string icon, string text, Action callback)
    {
        panelSkillCasting.StartProgress(skillId, castingTime, icon, text, callback);
    }


    public void HideCastingUI()
    {
        panelSkillCasting.Hide();
    }

    public void ShowHackingUI(Action callback)
    {
        // isNight picks both the warning message and the warning time from the play mode; the
        // casting time does not depend on it.
        bool isNight = Ingame.inst.game.IsNight;
        int fieldType = Ingame.inst.player.currentFieldType;
        string hackingWarningMessage = Ingame.inst.game.PlayMode.GetHackingWarningMessage(isNight);

        panelHacking.StartProgress(
            Ingame.inst.game.PlayMode.GetHackingCastingTime(),
            Ingame.inst.game.PlayMode.GetHackingWarningTime(isNight),
            Ingame.inst.game.IsNight,
            hackingWarningMessage,
            fieldType,
            callback);
    }

    public void ShwoReviveGage(float duration, string text, Action callback)
    {
        // The revive gauge gets no icon, unlike the casting panel.
        panelReviveGage.StartProgress(duration, null, text, callback);
    }

    public void HideHackingUI(bool isShowActionLog)
    {
        panelHacking.CancelHacking(isShowActionLog);
    }

    public void ShowTooltip(string desc, Vector2 position, float duration, PanelTooltip.ArrowDirection arrowDirection, Action buttonEvent)
    {
        // The panel takes position before desc, the reverse of this method's parameters.
        panelTooltip.ShowTooltip(position, desc, duration, arrowDirection, buttonEvent);
    }

    public void HideTooltip()
    {
        // HideTooltip returns quietly when the tooltip panel is missing.
        if (panelTooltip != null)
            panelTooltip.Hide();
    }

    public void OpenLoading() {
		Ingame_Panel<IngameLoading>.inst.open();
	}
	
	public void CloseLoading() {
		Ingame_Panel<IngameLoading>.inst.close();
	}

	public void OpenCharInfo() {
		if (Ingame_Panel<Ingame_CharInfo>.inst != null) {
			Ingame_Panel<Ingame_CharInfo>.inst.openPopup();
		}
	}
	
	public void CloseCharInfo() {
		if (Ingame_Panel<Ingame_CharInfo>.inst != null) {
			if (Ingame_Panel<Ingame_CharInfo>.inst.IsOpened()) {
				Ingame_Panel<Ingame_CharInfo>.inst.close();
                // The item popup is closed only as part of closing an open character-info panel;
                // if character info is already closed, the popup is left as it is.
                if (Ingame_Panel<Ingame_ItemPopup>.inst != null && Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
                {
                    Ingame_Panel<Ingame_ItemPopup>.inst.close();
                }
            }
		}
	}
	
	public void CloseIngamePanel(Ingame_Panel_Interface panel) {
		// When the main collider is active, closing goes through its close-click handler instead
		// of the panel; otherwise a warning is logged and the panel closes directly.
		if (Ingame_MainCollider.inst.isActiveAndEnabled) {
			Ingame_MainCollider.inst.OnClickCloseCollider();
		} else {
			AcLogger.LogWarning("[IngameUIManager.CloseIngamePanel] ingame_MainColiider is deactive");
			panel.close();
		}
	}
}
