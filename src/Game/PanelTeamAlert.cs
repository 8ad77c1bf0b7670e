/*
 * Defines text, timing and dedup rules for team alert types, and a panel that plays incoming team
 * logs on a pool of TeamAlertEntry slots. ShowLog drops a quick-call alert already queued or on
 * screen for the same sender, cuts short any entries still animating, queues the log, and starts a
 * ShowAlert pass when none is running. A pass hands logs to free entries 0.2 seconds apart and, if
 * logs remain, starts another pass one frame later. coShowAlert holds the current pass so that
 * Clear can stop it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using BlackSurvival.Model;

public static class TeamAlertTypeExtension
{
	public static string GetDesc(this TeamAlertType alertType, int option1, string option2)
	{
		switch (alertType)
		{
			case TeamAlertType.Help:
				return LocalizationDB.Dynamic("도와줘");
			case TeamAlertType.RunAway:
				return LocalizationDB.Dynamic("흩어져");
			case TeamAlertType.Enemy:
				return LocalizationDB.Dynamic("여기 적이 있어!");
			case TeamAlertType.Monster:
				return LocalizationDB.Dynamic("여기 야생동물이 있어!");
			case TeamAlertType.MadeItem:
				// MadeItem and Installed_Trap read option1 as an item id, GetBuff and
				// UsePotentialSkill read it as a skill id, ReviveStart returns option2 as it is,
				// and SkillUse builds a localization key from option1; unlisted types give an
				// empty string.
				return Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(을)를 만들었어!", GameDB.item.Find(option1).GetItemColorName()));
			case TeamAlertType.Installed_Trap:
				AcLogger.DebugHighlight("[PanelSelectTeamAlert.GetDesc] trapName = " + GameDB.item.Find(option1).GetItemColorName());
				return LocalizationDB.StringFormat("여기에 {0}(을)를 설치했어!", GameDB.item.Find(option1).GetItemColorName());
			case TeamAlertType.GetBuff:
				return Korean.ReplaceJosa(LocalizationDB.StringFormat("팀버프 {0}(을)를 차지했습니다.", GameDB.skill.Find(option1).GetName()));
			case TeamAlertType.UsePotentialSkill:
				return Korean.ReplaceJosa(LocalizationDB.StringFormat("잠재력 {0}(을)를 사용했습니다.", GameDB.skill.Find(option1).GetName()));
			case TeamAlertType.DeadTeamPlayer:
				return LocalizationDB.Dynamic("으윽.. 더는 힘들것 같아..");
			case TeamAlertType.ReviveStart:
				return option2;
			case TeamAlertType.SkillUse:	
				return LocalizationDB.Dynamic(string.Format("TEAM_HUD_{0}", option1.ToString()));
		}
		return "";
	}
	
	public static float GetMoveDuration(this TeamAlertType alertType)
	{
		TeamAlertType team = alertType;
		if (team != TeamAlertType.Kill)
		{
			if (team != TeamAlertType.KillUser)
			{
				if (team != TeamAlertType.Assist)
				{
					return 1f;
				}
			}
		}
		return 2f;
	}
	
	public static bool IsDelayAlert(this TeamAlertType alertType)
	{
		TeamAlertType team = alertType;
		// These are the four types the radial menu produces, and they are deduplicated in ShowLog.
		if (team == TeamAlertType.Enemy || team == TeamAlertType.Monster || team == TeamAlertType.Help || team == TeamAlertType.RunAway)
		{
			return true;
		}
		return false;
	}
	
	public static bool IsBlockRepeatedAlert(this TeamAlertType alertType)
	{
		return alertType == TeamAlertType.RequestItem;
	}
}

public class PanelTeamAlert : MonoBehaviour
{
	private void Awake()
	{
		this.queueAlert = new Queue<TeamPlayerLog>();
		foreach (var teamAlertEntry in alertEntries)
		{
			teamAlertEntry.gameObject.SetActive(false);
		}
	}
	
	public void ShowLog(TeamPlayerLog alert)
	{
		// Such an alert is dropped when the same type from the same nickname is waiting in the
		// queue or showing on an active entry.
		if (alert.alertType.IsDelayAlert())
		{
			if (this.queueAlert != null && this.queueAlert.Count > 0)
			{
				foreach (var teamPlayerLog in this.queueAlert)
				{
					if (teamPlayerLog.IsSameAlert(alert.alertType, alert.nickName) == true)
					{
						return;
					}
				}
			}
			if (alertEntries != null && alertEntries.Length > 0)
			{
				for (int i = 0; i < alertEntries.Length; i++)
				{
					if (alertEntries[i].gameObject.activeSelf && alertEntries[i].IsSameAlert(alert) == true)
					{
						return;
					}
				}
			}
		}
		
		// Every incoming log cuts short the entries still animating.
		ClearDoingAlerts();
		queueAlert.Enqueue(alert);
		// While a pass is running the log just waits in the queue, and that pass picks it up.
		if ((this.isActiveAndEnabled) && isDone)
		{
			StartShowAlert();
		}
	}
	
	private IEnumerator WaitingUsableLabel()
	{
		while (!isDone)
		{
			yield return null;
		}
		StartShowAlert();
		yield break;
	}
	
	private void StartShowAlert()
	{
		if(this.coShowAlert != null)
		coShowAlert = null;
		coShowAlert = ShowAlert();
		StartCoroutine(coShowAlert);
	}
	
	private IEnumerator ShowAlert()
	{
		if (!isDone)
		{
			AcLogger.LogError("[PanelTeamAlert.ShowAlert] this.isDone == false");
			yield break;
		}
		if (this.queueAlert.Count <= 0)
		{
			AcLogger.LogError("[PanelTeamAlert.ShowAlert] this.queueAlert.Count > 0 == false");
			yield break;
		}
		isDone = false;
		// Waits until at least one entry is inactive.
		while (!IsExistUsableAlerts())
		{
			yield return null;
		}
		for (int i = 0; i < alertEntries.Length; i++)
		{
			if (alertEntries[i] == null)
			{
				AcLogger.LogError("[PanelTeamAlert.ShowLabel] label{0} is null", i);
			}
			else if (alertEntries[i].IsDone() && !alertEntries[i].gameObject.activeSelf)
			{
				if (i != 0)
				{
					yield return new WaitForSeconds(showInterval);
				}
				if (this.queueAlert.Count > 0)
				{
					var entry = alertEntries[i];
					var log = this.queueAlert.Dequeue();
					entry.gameObject.SetActive(true);
					entry.Show(log, curve, log.alertType.GetMoveDuration(), fadeOutDuration, from, to);
				}
			}
		}
		isDone = true;
		if (this.queueAlert.Count > 0)
		{
			AcLogger.Debug("[PanelTeamAlert.ShowLabel] exsit lablel ({0})", this.queueAlert.Count);
			yield return null;
			StartShowAlert();
		}
		yield break;
	}
	
	private void ClearDoingAlerts()
	{
		for (int i = 0; i < alertEntries.Length; i++)
		{
			if (!alertEntries[i].IsDone())
			{
				alertEntries[i].Clear();
			}
		}
	}
	
	private bool IsExistUsableAlerts()
	{
		for (int i = 0; i < alertEntries.Length; i++)
		{
			if (!alertEntries[i].gameObject.activeSelf)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Stops the running pass, empties the queue, clears every entry and resets isDone so that the
	/// next ShowLog starts a pass at once.
	/// </summary>
	public void Clear()
	{
		if(coShowAlert != null)
		{

			StopCoroutine(coShowAlert);
			coShowAlert = null;
		}
		if(this.queueAlert != null)
		{
			if(queueAlert.Count > 0)
			{
				this.queueAlert.Clear();
			}
		}
		for (int i = 0; i < alertEntries.Length; i++)
		{
			alertEntries[i].Clear();
		}
		isDone = true;
	}
	
	public TeamAlertEntry[] alertEntries;
	
	private bool isDone = true;
	
	private float showInterval = 0.2f;
	
	private Queue<TeamPlayerLog> queueAlert;
	
	private Action callbackMoveEnd;
	
	private float fadeOutDuration = 2f;
	
	public Vector2 from;
	
	public Vector2 to;
	
	private Ease curve = Ease.OutBack;
	
	private IEnumerator coShowAlert;
}
