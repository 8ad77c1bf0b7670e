/*
 * Runs the team panel that lists every teammate, their logs and a shared inventory, in team play
 * modes only. _Awake builds an AllTeamView from the serialized entries and subscribes it and
 * UpdateTeamInventory to three team context events, and _OnDestroy removes those same handlers.
 * OnEnable reloads the view with the current team list. A press-and-drag toggle opens a radial
 * menu: UpdateToggle follows the pointer every frame until release, highlights the sector under
 * it, then sends the chosen alert through PanelSelectTeamAlert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

public class PanelAllTeamPlayers : MonoBehaviourInstance<PanelAllTeamPlayers>
{
	protected override void _Awake()
	{
		// Outside team modes the panel disables itself and teamView stays null.
		if (Ingame.inst.game.PlayMode != PlayMode.TEAM && Ingame.inst.game.PlayMode != PlayMode.TEAM_PRIVATE)
		{
			base.gameObject.SetActive(false);
			return;
		}
		var gameContext = Ingame.inst.game.Casting<TeamGameContext>();
		if (gameContext == null)
		{
			return;
		}
		teamView = new AllTeamView(playerViewEntries, gameContext.GetTeamPlayers().ToArray(), itemTooltip);
		gameContext.eventManager.OnUpdateAllTeamPlayers += teamView.UpdateTeamPlayerStatus;
		gameContext.eventManager.OnEnemyUpdated += teamView.UpdateSlayer;
		gameContext.eventManager.OnUpdateTeamInventory += UpdateTeamInventory;
		gameObject.SetActive(Ingame.inst.game.PlayMode == PlayMode.TEAM || Ingame.inst.game.PlayMode == PlayMode.TEAM_PRIVATE);
		// The radial menu is placed over the toggle, and its PanelSelectTeamAlert is cached for
		// UpdateToggle.
		teamMassgae.transform.localPosition = toggle.localPosition;
		alert = teamMassgae.GetComponent<PanelSelectTeamAlert>();
	}
	
	protected override void _OnDestroy()
	{
		// The game singleton or its context may already be gone when this panel is destroyed.
		if (Ingame.inst == null)
		{
			return;
		}
		if (Ingame.inst.game == null)
		{
			return;
		}
		var gameContext = Ingame.inst.game.Casting<TeamGameContext>();
		if (gameContext == null)
		{
			return;
		}
		gameContext.eventManager.OnUpdateAllTeamPlayers -= teamView.UpdateTeamPlayerStatus;
		gameContext.eventManager.OnUpdateTeamInventory -= UpdateTeamInventory;
		gameContext.eventManager.OnEnemyUpdated -= teamView.UpdateSlayer;
	}
	
	private void OnEnable()
	{
		AcLogger.DebugHighlight("[PanelAllTeamPlayers] OnEnable");
		var gameContext = Ingame.inst.game.Casting<TeamGameContext>();
		if (gameContext == null)
		{
			return;
		}
		// Reloads the teammate list each time the panel is shown.
		teamView.InitPlayers(gameContext.GetTeamPlayers().ToArray());
	}
	
	public AllTeamView GetView()
	{
		return teamView;
	}
	

	public void Open(bool isClosable)
	{
		closeBg.gameObject.SetActive(isClosable);
	}
	
	public void ShowLog(TeamPlayerLog log)
	{
		// Revive-start logs only update the revive timer and skip the log list and the assist
		// check.
		if(log.alertType == TeamAlertType.ReviveStart)
		{
			teamView.ShowReviveTime(log);
			return;
		}
		teamView.ShowTeamPlayerLog(log);
		TeamAlertType alertType = log.alertType;
		if (alertType == TeamAlertType.Assist)
		{
			// The assist effect plays only when the assisting nickname matches the local player.
			if (log.nickName.Equals(Ingame.inst.player.GetMyNickname()))
			{
				Ingame_Panel<EffectManager>.inst.ShowAssist();
			}
		}
	}
	
	public void ShowMyLog(TeamPlayerLog log)
	{
		if(log.alertType == TeamAlertType.ReviveStart)
		{
			return;
		}
		myTeamAlert.ShowLog(log);
	}
	
	public void ClearLog()
	{
		myTeamAlert.Clear();
		teamView.ClearTeamPlayerLog();
	}
	
	public void UpdateTeamInventory(List<TeamInvenBox> items)
	{
		teamInventory.UpdateInventory(items);
	}
	
	public void OnClickDownToggle()
	{
		teamMassgae.SetActive(true);
		// The coroutine runs until OnClickUpToggle hides the menu.
		base.StartCoroutine(UpdateToggle());
	}
	
	public void OnClickUpToggle()
	{
		teamMassgae.SetActive(false);
	}
	
	private IEnumerator UpdateToggle()
	{
		TeamAlertType alertType = TeamAlertType.None;
		while (teamMassgae.activeSelf)
		{
			yield return null;
			var inputPostion = Input.mousePosition;
			// Within 0.11 world units of the toggle the cancel sprite lights up and the result is
			// None.
			Vector2 point = Camera.main.ScreenToWorldPoint(inputPostion);
			var diff = new Vector2(point.x - toggle.position.x, point.y - toggle.position.y);
			if (Vector2.Distance(diff, Vector2.zero) < 0.11f)
			{
				alertType = TeamAlertType.None;
				this.selectedCancel.enabled = true;
				foreach (var item in alertEntryList)
				{
					item.GetComponent<UISprite>().enabled = false;
				}
			}
			else
			{
				// The two diagonals split the plane into four sectors: top is RunAway, left is
				// Help, right is Monster, bottom is Enemy. Example: diff (-0.2, 0) makes isLeft
				// true and isRight false, so the result is Help.
				bool isLeft = -diff.x + diff.y > 0;
				bool isRight = diff.x + diff.y > 0;
				if(isLeft == true)
				{
					alertType = (isRight == true) ? TeamAlertType.RunAway : TeamAlertType.Help;
				}
				else
				{
					alertType = (isRight == true) ? TeamAlertType.Monster : TeamAlertType.Enemy;
				}

				this.selectedCancel.enabled = false;
				foreach (var item in alertEntryList)
				{
					bool isFind = item.alertType == alertType;
					item.GetComponent<UISprite>().enabled = isFind;
				}
			}
		}
		// The last computed type is sent only if an entry carries that type.
		if(alertEntryList.Exists(x=>x.alertType == alertType))
		{
			var select = alertEntryList.Find(x=>x.alertType == alertType);
			this.alert.OnClickAlertEnrty(select);
		}
	}
	
	public TeamPlayerViewEntry[] playerViewEntries;
	
	public PanelTeamAlert myTeamAlert;
	
	public TeamInventory teamInventory;
	
	private AllTeamView teamView;
	
	public GameObject closeBg;
	
	public ItemToolTip itemTooltip;
	
	public GameObject teamMassgae;
	
	public Transform toggle;
	
	PanelSelectTeamAlert alert;

	public List<SelectTeamAlertEntry> alertEntryList;
	public UISprite selectedCancel;
}
