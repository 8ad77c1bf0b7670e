/*
 * Holds one alert slot that shows a team log as an assist animation, a kill animation, or a text
 * bubble with an arrow, slides it from one point to another, then fades it out. isDone is false
 * from Show until the fade finishes or Clear runs, and PanelTeamAlert checks it together with
 * active state to pick free slots.
 */
using System;
using DG.Tweening;
using BlackSurvival.Model;
using System.Collections;
using UnityEngine;

public class TeamAlertEntry : MonoBehaviour
{
	private void Awake()
	{
	}

	public bool IsDone()
	{
		return this.isDone;
	}
	
	private void Init(TeamPlayerLog alertLog)
	{
		AcLogger.DebugHighlight("[TeamAlertEntry.ALertTaam] Init - alert type = " + alertLog.alertType.ToString());
		this.isDone = false;
		this.alertLog = alertLog;
		this.desc.text = alertLog.desc;
		this.assist.gameObject.SetActive(false);
		this.kill.gameObject.SetActive(false);
		this.desc.gameObject.SetActive(false);
		this.descBg.SetActive(false);
		this.arrow.SetActive(false);
		// None and any type other than Assist, Kill or KillUser fall through to the text bubble;
		// those three show only their animation.
		switch (alertLog.alertType)
		{
			case TeamAlertType.None:
				break;
			case TeamAlertType.Assist:
			{
				this.assist.gameObject.SetActive(true);
				this.assist.Play("Assist_P");
				return;
			}
			default:
			{
 				if(alertLog.alertType == TeamAlertType.Kill || alertLog.alertType == TeamAlertType.KillUser)
				{
					this.kill.gameObject.SetActive(true);
					this.kill.Play("Kill_P");
					return;
				}
				break;
			}
		}
		this.arrow.SetActive(true);
		this.descBg.SetActive(true);
		this.desc.gameObject.SetActive(true);
	}
	
	public void Show(TeamPlayerLog log, Ease curve, float moveDuration, float fadeOutDuration, Vector2 from, Vector2 to)
	{
		if(isDone == false)
		{
			AcLogger.LogError("[TeamAlertEntry.Init] isDone == false");
			return;
		}
		Init(log);

		transform.localPosition = from;
		// Any running tween is killed before the move; in the end-game state the entry stays at
		// from and isDone remains false until Clear runs.
		transform.DOKill();
		if(AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND) return;
		transform.DOLocalMove(to, moveDuration, true).SetEase(curve).OnComplete(delegate()
		{
			// The fade starts only once any fade already under way has ended, and isDone turns
			// true when the fade-out completes.
			StartCoroutine(WaitingFade(delegate()
			{
				gameObject.GetComponent<FadeControl>().FadeOut(delegate()
				{
					isDone = true;
				}, fadeOutDuration);
			}));
		});
	}
	
	private IEnumerator WaitingFade(Action callback)
	{
		while (this.gameObject.GetComponent<FadeControl>().isFading)
		{
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
		yield break;
	}

	public void Clear()
	{
		if(isActiveAndEnabled == true) //시작 씬에서 처리된 메세지 때문에 이것을 지나치고, OnDisable에서 터지는 버그있음 
		{
			// On an inactive object none of this runs, so isDone keeps its value.
			transform.DOKill();
			StopAllCoroutines();
			gameObject.GetComponent<FadeControl>().ClearEventList();
			gameObject.SetActive(false);
			isDone = true;
		}
	}

	public bool IsSameAlert(TeamPlayerLog log)
	{
		// Matches by type and nickname through the stored log, which is set only once Show has
		// run.
		if(alertLog.IsSameAlert(log.alertType, log.nickName))
		{
			return true;
		}
		return false;
	}

	public UILabel desc;

	public GameObject arrow;

	public Animator assist;

	public Animator kill;

	public GameObject descBg;

	private TeamPlayerLog alertLog;

	private bool isDone = true;
}
