/*
 * Adds alerts, a revive countdown and tap-to-move to one teammate's status view. A dead-teammate
 * log starts the death animation before the alert is shown.
 */
using DG.Tweening;
using UnityEngine;
using BlackSurvival.Model;

public class TeamPlayerViewEntry : TeamPlayerStatusViewEntry
{
	public TeamReviveView reviveView;
	public UILabel reviveDesc;
	public PanelTeamAlert alert;

	ItemToolTip itemToolTip;

	void Awake()
	{

	}

	public void SetItemTooltip(ItemToolTip itemTooltip)
	{
		this.itemToolTip = itemTooltip;
	}

    public void ShowLog(TeamPlayerLog log)
    {
        if (log.alertType == TeamAlertType.DeadTeamPlayer)
        {
            ShowDeadAnimation();
        }

        alert.ShowLog(log);
    }

    public void ShowReviveTime(float reviveTime)
	{
		// Only the duration is passed on; the countdown gets no icon, text or end callback.
		reviveView.StartProgress(reviveTime, null, "", "", null);
	}

	public void OnClickMoveMap()
	{
		// A move is sent only while the game is Idle and the teammate's field is known (nonzero)
		// and is not the POW camp. The tooltip is hidden before the socket request.
		if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Idle)
		{
			AcLogger.LogError("[TeamPlayerStatusViewEntry.OnClickMoveMap] gameStatus is {0}", Ingame.inst.game.gameStatus.ToString());
			return;
		}

		if (fieldType == 0)
		{
			AcLogger.LogError("[TeamPlayerStatusViewEntry.OnClickMoveMap] field type is zero");
			return;
		}

		if (fieldType == (int)AcE_FIELD_TYPE.POW_CAMP)
		{
			AcLogger.Debug("[TeamPlayerStatusViewEntry.OnClickMoveMap] cant move to powcamp");
			return;
		}

		MonoBehaviourInstance<IngameUIManager>.inst.HideTooltip();

		if (Ingame_Socket.Instance != null)
		{
            Ingame_Socket.Instance.StartMoveMap(fieldType);
		}
	}
}
