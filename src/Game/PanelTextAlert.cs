/*
 * Shows one text alert panel in three forms: timed text, timed text with an optional button, and a
 * step-by-step countdown. Each Show method opens the panel and calls StopAllCoroutines before
 * starting its own timer, so a newer alert replaces the pending close and callback of an older
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelTextAlert : Ingame_Panel<PanelTextAlert>
{	
	protected override void _Awake()
	{
		gameObject.SetActive(false);
		SetOption(Options.OpenableAfterEndGame);
		activeOff();
	}
	
	protected override void OnOpen()
	{
		activeOn();
	}

	protected override void OnClose() 
	{
		activeOff();
	}
	
	private void activeOn()
	{
		backShade.SetActive(true);
		this.desc.gameObject.SetActive(true);
	}
	
	private void activeOff()
	{
		backShade.SetActive(false);
		this.desc.gameObject.SetActive(false);
	}

	public void ShowTextAlert(string desc, float duration, bool isBlock, Vector2 position, Action callback)
	{
		open();
        this.desc.transform.localPosition = position;
		backShade.SetActive(isBlock);
		this.desc.text = desc;
		this.button.gameObject.SetActive(false);
		StopAllCoroutines();
		// With a duration of 0 or less no timer runs, and the alert stays open until it is closed
		// elsewhere.
		if (duration > 0f)
		{
			StartCoroutine(AlertDuration(duration, callback));
		}
	}
	
	private IEnumerator AlertDuration(float duration, Action callback)
	{
		yield return new WaitForSeconds(duration);
		if (callback != null)
		{
			callback();
		}
		close();
	}
	
	public void ShowTextAlertButton(string desc, float duration, bool isBlock, Vector2 position, Action buttonCallback, string buttonDesc)
	{
		open();
		this.desc.text = desc;
		this.desc.transform.localPosition = position;
        backShade.SetActive(isBlock);
		if (buttonCallback != null)
		{
			this.button.gameObject.SetActive(true);
			EventDelegate.Set(this.button.onClick, delegate()
			{
				buttonCallback();
			});
			this.buttonDesc.text = buttonDesc;
		}
		else
		{
			this.button.gameObject.SetActive(false);
		}
		StopAllCoroutines();
		if (duration > 0f)
		{
			// The button callback also serves as the timeout callback, so it runs on a click or
			// when the duration ends.
			StartCoroutine(AlertDuration(duration, buttonCallback));
		}
	}
	
	public void ShowTextCounting(string desc, int count, float countingPerDuration, bool isBlock, Action callback, Vector2 position, Action buttonCallback, string buttonDesc)
	{
		open();
		backShade.SetActive(isBlock);
		this.desc.transform.localPosition = position;
		if (buttonCallback != null)
		{
			this.button.gameObject.SetActive(true);
			EventDelegate.Set(this.button.onClick, delegate()
			{
				buttonCallback();
			});
			this.buttonDesc.text = buttonDesc;
		}
		else
		{
			button.gameObject.SetActive(false);
		}
		StopAllCoroutines();
		StartCoroutine(UpdateCounting(desc, count, countingPerDuration, callback));
	}
	
	private IEnumerator UpdateCounting(string desc, int count, float waitTime, Action callback)
	{
		// Counts below 5 are wrapped in a red color tag.
		if (count < 5)
		{
			this.desc.text = string.Format("{0} [FF0000FF]{1}초[-]", desc, count);
		}
		else
		{
			this.desc.text = string.Format("{0} {1}초", desc, count);
		}
		// At zero the callback runs after half a second and the panel closes; the coroutine still
		// waits waitTime but does not recurse.
		if (count <= 0)
		{
			yield return new WaitForSeconds(0.5f);
			if (callback != null)
			{
				callback();
			}
			close();
		}
		yield return new WaitForSeconds(waitTime);
		if (count > 0)
		{
			int num = count;
			count = num - 1;
			// Example: count 3 with waitTime 1 shows 3, 2, 1 and 0 one second apart, then closes
			// 0.5 s after 0 appears.
			StartCoroutine(UpdateCounting(desc, count, waitTime, callback));
		}
		yield break;
	}
	
	public GameObject backShade;
	
	public UILabel desc;
	
	public UIButton button;
	
	public UILabel buttonDesc;
}
