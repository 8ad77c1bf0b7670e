/*
 * Shows the targeted player's detail view. Its handlers are subscribed only while it is open: on
 * each update it redraws its three sub-UIs. Actions performed by a targeted player drive center
 * animations. Field effects are recorded for every field. Actions where a targeted player is a
 * victim show a hit or a death.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;

public class SpectatorDetailPanel : Ingame_Panel<SpectatorDetailPanel>
{
	public Spectator_PlayerUI playerUI;

	public AllPlayerUI allPlayerUI;

	public SpectateDetailCenterUI center;

	protected override void _Awake()
	{
		SetOption(Options.Closable);
	}

	protected override void OnOpen()
	{
		// Subscribed in OnOpen and removed in OnClose, so this panel reacts only while it is open.
		Spectator.inst.eventManager.OnUpdate += UpdateAll;
		Spectator.inst.eventManager.OnUpdatePlayerSkillStatus += playerUI.UpdateSkillStatus;
		Spectator.inst.eventManager.OnRemovePlayerSkillStatus += playerUI.RemoveSkillStatus;
		Spectator.inst.eventManager.OnReceiveLog += ReceiveMessage;
		Spectator.inst.eventManager.OnFieldUpdate += playerUI.ChangeField;
		// Immediate refresh, so opening shows the current state without waiting for the next
		// OnUpdate.
		UpdateAll();
		Spectator.inst.SceneType = SpectatorSceneType.DetailView;
	}

	protected override void OnClose()
	{
		if (Spectator.inst != null)
		{
			Spectator.inst.eventManager.OnUpdate -= UpdateAll;
			Spectator.inst.eventManager.OnUpdatePlayerSkillStatus -= playerUI.UpdateSkillStatus;
			Spectator.inst.eventManager.OnRemovePlayerSkillStatus -= playerUI.RemoveSkillStatus;
			Spectator.inst.eventManager.OnReceiveLog -= ReceiveMessage;
			Spectator.inst.eventManager.OnFieldUpdate -= playerUI.ChangeField;
		}
	}

	private void UpdateAll()
	{
		if (isOpened)
		{
			allPlayerUI.Init();
			playerUI.UpdateUI();
			center.Init();
		}
	}

	private void ReceiveMessage(BattleActionSet set)
	{
		if (set == null)
		{
			return;
		}
		if (set.myInfo != null && Spectator.inst.context.IsTargetedPlayer(set.myInfo.userNum))
		{
			// Any action by the targeted player cancels a background search before it is handled,
			// including a new SEARCH, which then starts again through StartSearch.
			MonoBehaviourInstance<Spectator_Background>.instance.CancelSearch();
			BattleActionType battleActionType = set.battleActionType;
			switch (battleActionType)
			{
			case BattleActionType.SEARCH:
				center.StartSearch(set);
				break;
			case BattleActionType.KILL_CHARACTER:
			case BattleActionType.KILL_MONSTER:
				if (set.enemyInfoList != null)
				{
					center.StartKillEffect();
				}
				break;
			case BattleActionType.ITEM_USE:
				if (set.Param1 != 0)
				{
					center.UseItem((int)set.Param1);
				}
				break;
			case BattleActionType.ACTIVE_SKILL:
				if (set.skillId != 0)
				{
					center.ActiveSkill(set.skillId);
				}
				break;
			case BattleActionType.PLAYER_HIT:
			case BattleActionType.MONSTER_HIT:
				center.Attack(set);
				break;
			case BattleActionType.RUN_AWAY:
				center.TargetExit();
				break;
			case BattleActionType.FIGHT_ADDITIONAL_EFFECT:
				playerUI.ReceiveEventEffect((FightAddtionalEffect)set.Param1);
				break;
			case BattleActionType.BEGIN_REST:
				center.StartRest((int)set.Param1);
				break;
			case BattleActionType.HACKING:
				center.TryHacking();
				break;
			case BattleActionType.ITEM_MAKE:
				// Param1 is shown as its decimal text, not looked up as an item.
				playerUI.ShowMakeItem(set.Param1.ToString());
				break;
			}
		}
		BattleActionType battleActionType2 = set.battleActionType;
		if (battleActionType2 == BattleActionType.FIELD_EFFECT)
		{
			center.effect.fieldEffect.AddEffect(set.fieldType, set.skillId, (float)set.Param1);
			// The effect is always recorded, but it joins the player UI's field skills only when
			// it is in the field currently being watched.
			if (set.fieldType == Spectator.inst.context.current.currentFieldType)
			{
				playerUI.AddFieldSkill(set.skillId, (float)set.Param1);
			}
		}
		// The targeted player as victim: killed by a character, or hit by a player or a trap.
		if (set.enemyInfoList != null && set.enemyInfoList.Exists((UnitInfo x) => Spectator.inst.context.IsTargetedPlayer(x.userNum)))
		{
			switch (set.battleActionType)
			{
			case BattleActionType.KILL_CHARACTER:
				center.Dead();
				break;
			case BattleActionType.PLAYER_HIT:
			case BattleActionType.TRAP_BOMB:
				center.Hit(set);
				break;
			}
		}
		// A kill without a victim list, where the targeted player is myInfo, counts as that
		// player's own death, like the killer-only death-reason line in the minimap log.
		if (set.enemyInfoList == null && set.battleActionType == BattleActionType.KILL_CHARACTER && set.myInfo != null && Spectator.inst.context.IsTargetedPlayer(set.myInfo.userNum))
		{
			center.Dead();
		}
	}
}
