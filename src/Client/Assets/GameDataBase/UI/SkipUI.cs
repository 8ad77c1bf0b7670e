/*
 * Provides a skip control for a panel: the panel counts as skippable only while its alpha is above
 * zero. Clicking it opens a two-button confirmation popup whose callback sets skipFlag, which
 * callers poll through GetSkipFlag and clear with Reset.
 */
using UnityEngine;

public class SkipUI : MonoBehaviourInstance<SkipUI>
{
	private UIPanel uiPanel;
	public string    desc;
	private bool     skipFlag;

	public void Awake()
	{
		uiPanel = GetComponent<UIPanel>();
	}

	public bool IsSkipable()
	{
		return uiPanel.alpha > 0f;
	}

	public bool IsOnClickedBackKey()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) return true;
		return false;
	}

	public void OnClick()
	{
		ShowSkipPopUp();
	}

	public void DoSkip()
	{
		this.skipFlag = true;
	}

	public bool GetSkipFlag()
	{
		return this.skipFlag;
	}

	/// <summary>
	/// Also hides the panel, which makes IsSkipable false until SetAlpha raises its alpha again.
	/// </summary>
	public void Reset()
	{
		this.skipFlag = false;
		this.desc = null;
		SetAlpha(0f);
	}

	public void ShowSkipPopUp()
	{
		if (uiPanel.alpha <= 0f) return;

		string message = LocalizationDB.Dynamic("알림");
		// Sets the back-key status to QUIT before the popup opens.
		AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.QUIT;
		PopUpControl.inst.CustomSimplePopup(ButtonCountType.TWO, BlackSurvival.Model.PopupTitleType.NOTITLE, 
			message, desc, "예", "아니오", delegate
			{
				DoSkip();
			});
	}

	public void SetAlpha(float a)
	{
		uiPanel.alpha = a;
	}

}
