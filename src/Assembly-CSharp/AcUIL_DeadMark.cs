/*
 * Shows a countdown on a dead character's mark. StartDeadMark turns the object on and sets the
 * duration in seconds. Update adds frame time to the elapsed tick and redraws the label each
 * frame. When elapsed time reaches the duration, Update runs the expiry callback once, and Reset
 * turns the object off.
 */
using BlackSurvival;
using BlackSurvival.Model;
using System;
using UnityEngine;

public class AcUIL_DeadMark : MonoBehaviour
{
	private UILabel _lblTime;

	private UILabel _lblDead;

	private double _lastDuration;

	private double _duration;

	private double _progressTick;

	private bool _isStart;

	private Action _expireCallback;

	private void Awake()
	{
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Time", ref this._lblTime, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_Dead", ref this._lblDead, false);
		this._lblDead.text = LocalizationDB.Dynamic("사망");
		this.Reset();
	}

	private void Update()
	{
		if (!this._isStart)
		{
			return;
		}
		this._progressTick += (double)Time.deltaTime;
		this.UpdateLabel();
		if (this._progressTick < this._duration)
		{
			return;
		}
		// The callback is cleared right after it runs, so it fires at most once per countdown.
		if (this._expireCallback != null)
		{
			this._expireCallback();
			this._expireCallback = null;
		}
		this.Reset();
	}

	private void OnDisable()
	{
		this._expireCallback = null;
	}

	private void UpdateLabel()
	{
		// The label shows time left, which is duration minus elapsed; 3725 seconds left shows
		// 01:02:05. The day part of the TimeSpan is not printed.
		TimeSpan timeSpan = TimeSpan.FromSeconds(this._duration - this._progressTick);
		this._lblTime.text = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
	}

	private void Reset()
	{
		this._lastDuration = 0.0;
		this._duration = 0.0;
		this._progressTick = 0.0;
		this._isStart = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// time is read as seconds. A value of 0 or less leaves _isStart false, so Update never counts
	/// down, but the object stays active with a 00:00:00 label.
	/// </summary>
	public void StartDeadMark(long time, Action expireCallback = null)
	{
		if (this._lastDuration <= 0.0)
		{
			this._lastDuration = (double)time;
		}
		else if (this._lastDuration > (double)time)
		{
			this._lastDuration = (double)time;
			this._progressTick = 0.0;
		}
		this._expireCallback = expireCallback;
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		TimeSpan timeSpan = TimeSpan.FromSeconds((double)time);
		this._duration = timeSpan.TotalSeconds;
		this._isStart = (this._duration > 0.0);
		this.UpdateLabel();
	}

	public void hideLabel()
	{
		this._lblTime.enabled = false;
		this._lblDead.enabled = false;
	}
}
