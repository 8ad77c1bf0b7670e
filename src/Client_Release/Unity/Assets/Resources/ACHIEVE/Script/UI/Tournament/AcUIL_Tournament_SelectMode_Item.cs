/*
 * One mode button in the tournament mode selection popup. Init hooks up the click and caches the
 * labels. SetData fills the title and the reward/prize text, and shows the event sprite on
 * weekends. Clicking applies the mode to the tournament UI and closes the popup.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_Tournament_SelectMode_Item : MonoBehaviour
{
	private UILabel _titleLabel;
	private UILabel _descLabel;
	private GameObject _eventObj;

	private AcE_TOURNAMENT_MODE _mode;
	public AcE_TOURNAMENT_MODE p_mode { get { return _mode; } }

	/// <summary>
	/// Must be called before SetData, which writes to the labels and event object cached here.
	/// </summary>
	public void Init()
	{
		AcUIButton.EventClick(gameObject, new Callback(OnClick_Btn), AcE_SOUND_FX_TYPE.UI_BTN);
		AcGameObject.FindComponent(gameObject, "Label_Title", ref _titleLabel);
		AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
		_eventObj = AcGameObject.FindChild(gameObject, "Sprite_Event");
	}

	public void SetData(AcE_TOURNAMENT_MODE mode)
	{
		_mode = mode;

		UpdateTitle();
		UpdateDesc();

		_eventObj.SetActive(AcSingleton<AcTournamentManager>.Instance.IsWeekend());
	}

	private void UpdateTitle()
	{
		_titleLabel.text = AcTournamentMode.GetModeTitle(_mode);
	}

	private void UpdateDesc()
	{
		// The reward goes on the first line and the prize on the second.
		_descLabel.text = AcTournamentMode.GetModeReward(_mode) + "\n" + AcTournamentMode.GetModePrize(_mode);
	}

	#region input
	private void OnClick_Btn()
	{
		AcSingleton<AcUIManager>.Instance.p_tournament.SetMode(_mode);

		AcSingleton<AcUIPopupManager>.Instance.p_tournamentSelectMode.Close();
	}
	#endregion
}
