/*
 * Fades the UIPanel found on Awake in or out after an optional delay, then calls the optional
 * callback. SetUI stores the settings in fields that the coroutine reads. A second call made
 * before the first finishes overwrites them, and both coroutines keep running.
 */
using System;
using System.Collections;
using UnityEngine;

public class AcUIT_FadeInOut : MonoBehaviour
{
	private UIPanel	_panel;

	private float	_delayTime;
	private float	_playTime;
	private bool	_isFadeIn;

	private System.Action _event;

	private void Awake()
	{
		AcGameObject.FindComponent<UIPanel>(this.gameObject, ref _panel);
	}

	public void FadeIn(float delayTime = 0, float playTime = 0, System.Action nextEvent = null)
	{
		SetUI(true, delayTime, playTime, nextEvent);
	}

	public void FadeOut(float delayTime = 0, float playTime = 0, System.Action nextEvent = null)
	{
		SetUI(false, delayTime, playTime, nextEvent);
	}

	private void SetUI(bool isFadeIn, float delayTime, float playTime, System.Action nextEvent)
	{
		_isFadeIn = isFadeIn;
		_delayTime = delayTime;
		_playTime = playTime;
		_event = nextEvent;
		StartCoroutine(Play(isFadeIn));
	}

	private IEnumerator Play(bool isFadeIn)
	{
		yield return new WaitForSeconds(_delayTime);
		// A playTime of zero or less sets the final alpha at once.
		if(_playTime <= 0)
		{
			_panel.alpha = isFadeIn ? 1 : 0;
			if (_event != null)
			{
				_event.Invoke();
			}
		}
		else
		{
			// The step is sized for 0.01 s ticks. With playTime 0.5 it is 0.02, so 50 ticks. Each
			// wait lasts at least one frame, so the real fade can take longer.
			float value = 1 / (_playTime * 100);
			_panel.alpha = _isFadeIn ? 0 : 1;

			var waitTime = new WaitForSeconds(0.01f);

			if (_isFadeIn)
			{
				while (_panel.alpha < 1)
				{
					_panel.alpha += value;
					yield return waitTime;
				}
			}
			else
			{
				while(_panel.alpha > 0)
				{
					_panel.alpha -= value;
					yield return waitTime;
				}
			}

			if (_event != null)
			{
				_event.Invoke();
			}
		}
	}
}
