/*
 * Shows a timed revive gauge. StartProgress opens the popup and arms a countdown, and Update fills
 * the bar by elapsed time and refreshes a whole-second countdown label. When time runs out the
 * panel closes and runs the end callback once. Hide resets and closes the panel without calling
 * the callback.
 */
using System;
using UnityEngine;

public class PanelReviveGage : Ingame_Panel<PanelReviveGage>
{

	protected override void _Awake()
	{
		SetOption(Options.Closable);
		AddOption(Options.BlockBackEvent);
		AddOption(Options.ForceOpen);
		gameObject.SetActive(false);
	}
	
	private void Reset()
	{
		// Stops the countdown, shows a full bar and drops the icon texture.
		this.isEnable = false;
		this.SetProgressBar(1f);
		if(this.icon.mainTexture != null) this.icon.mainTexture = null;
	}
	
	private void Update()
	{
		if (!this.isEnable)
		{
			return;
		}
		this.progressValue += Time.deltaTime;
		if (this.progressValue > this.duration)
		{
			this.progressValue = this.duration;
			this.isEnable = false;
			this.SetProgressBar(1f);
			this.close();
			if (this.endCallback != null)
			{
				this.endCallback();
				// The callback is cleared after it runs, so it fires only once per StartProgress.
				this.endCallback = null;
				return;
			}
		}
		else
		{
			this.SetProgressBar(this.progressValue / this.duration);
			this.UpdateDesc(this.duration - this.progressValue);
		}
	}

	private void UpdateDesc(float remainTime)
	{
		if (remainTime <= 0f)
		{
			this.label.text = this.baseText;
			return;
		}
		// Seconds are rounded up, and the label is rewritten only when the whole number changes;
		// 2.3 s remaining shows 3 until the time drops to 2.0.
		int num = Mathf.CeilToInt(remainTime);
		if (this.curreuntRemainTime != num)
		{
			this.curreuntRemainTime = num;
			this.label.text = string.Format("{0}...{1}", this.baseText, this.curreuntRemainTime.ToString());
		}
	}
	
	private void SetProgressBar(float value)
	{
		value = Mathf.Clamp(value, 0f, 1f);
		this.progressBar.value = value;
	}
	
	public void StartProgress(float duration, Texture2D texture, string text, Action endCallback)
	{
		this.openPopup();
		// Setting -1 forces the first UpdateDesc to write the label.
		this.curreuntRemainTime = -1;
		this.baseText = text;
		this.label.text = text;
		this.UpdateDesc(duration);
		if (this.icon != null && texture != null)
		{
			this.icon.mainTexture = texture;
		}
		base.gameObject.SetActive(true);
		this.isEnable = true;
		this.progressValue = 0f;
		this.duration = duration;
		this.endCallback = endCallback;
	}
	
	public void Hide()
	{
		Reset();
		this.close();
	}
	
	public UIProgressBar progressBar;
	
	public UILabel label;	
	
	public UITexture icon;	
	
	private Action endCallback;
	
	private float duration;	
	
	private float progressValue;
	
	private int curreuntRemainTime = -1;

	private string baseText = "";
	
	private bool isEnable;
}
