/*
 * Handles the spectator view's UI. When it wakes, it closes the p_door panel if one exists. It
 * shows or hides the reconnect and wifi-quality objects and opens or closes the loading panel.
 */
using UnityEngine;

public class SpectatorUIManager : MonoBehaviourInstance<SpectatorUIManager>
{
	[SerializeField]
	public IngameReconnectUIControl 	ingameReconnectUIControl;
	
	[SerializeField]
	public GameObject 					ingameWifiQualityCheck;
	
	protected override void _Awake() {
		if (AcSingleton<AcUIManager>.Instance.p_door != null)
		{
			AcSingleton<AcUIManager>.Instance.p_door.Close();
		}
	}
	
	public void ShowReconnectUI(int startTime) {
		// Each show and hide method logs an error and returns without changing anything when its
		// serialized reference is unset.
		if (ingameReconnectUIControl == null) {
			AcLogger.LogError("[IngameUIManager] Failed to get ingameReconnectUIControl");
			return;
		}
		
		ingameReconnectUIControl.setStartTime(startTime);
		ingameReconnectUIControl.gameObject.SetActive(true);
	}
	
	public void HideReconnectUI() {
		if (ingameReconnectUIControl == null) {
			AcLogger.LogError("[IngameUIManager] Failed to get ingameReconnectUIControl");
			return;
		}
		
		ingameReconnectUIControl.gameObject.SetActive(false);
	}
	
	public void ShowWifiQualityUI() {
		if (ingameWifiQualityCheck == null) {
			AcLogger.LogError("[IngameUIManager] Failed to get ingameWifiQualityCheck");
			return;
		}
		
		ingameWifiQualityCheck.gameObject.SetActive(true);
	}
	
	public void HideWifiQualityUI() {
		if (ingameWifiQualityCheck == null) {
			AcLogger.LogError("[IngameUIManager] Failed to get ingameWifiQualityCheck");
			return;
		}
		
		ingameWifiQualityCheck.gameObject.SetActive(false);
	}

	public void OpenLoading() {
		Ingame_Panel<IngameLoading>.inst.open();
	}
	
	public void CloseLoading() {
		Ingame_Panel<IngameLoading>.inst.close();
	}
}
