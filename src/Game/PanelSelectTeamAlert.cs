/*
 * Sends the chosen team alert over the in-game socket, attaching the local player's current field
 * type only for FallowMe and 0 for any other type; nothing is sent when there is no socket
 * instance.
 */
using UnityEngine;

public class PanelSelectTeamAlert : MonoBehaviour
{
	public void OnClickAlertEnrty(SelectTeamAlertEntry entry)
	{
		if (entry == null)
		{
			AcLogger.LogError("[PanelrMacroAlert.OnClickAlertEntry] entry is null");
			return;
		}
		if (Ingame_Socket.Instance != null)
		{
			TeamAlertType alertType = entry.alertType;
			if (alertType == TeamAlertType.FallowMe)
			{
				Ingame_Socket.Instance.SendTeamAlert(entry.alertType, Ingame.inst.player.currentFieldType, string.Empty);
				return;
			}
			Ingame_Socket.Instance.SendTeamAlert(entry.alertType, 0, string.Empty);
			return;
		}
	}
}
