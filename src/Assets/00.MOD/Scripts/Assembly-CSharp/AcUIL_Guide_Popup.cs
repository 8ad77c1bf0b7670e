/*
 * Shows a paged guide popup for one of three guide kinds. _SetData takes the kind, sets the title
 * and loads that kind's numbered textures once into a per-kind cache. It then grows a shared pool
 * of dot indicators to match the page count and shows the first page. The left and right buttons
 * wrap the page index with Mathf.Repeat. Each page change goes through UpdateInfo, which sets the
 * texture, the localized title and description, and the selected dot. Dots are reused across
 * kinds, and any beyond the current page count are hidden.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_Guide_Popup : AcUIPopup
{
	public enum AcE_TYPE
	{
		TeamGuide = 0,
		TournamentHelp = 1,
		AglaiaPassGuide = 2
	}

	private AcE_TYPE _type;

	private UILabel _titleLabel;

	private UITexture _guideTexture;

	private UILabel _guideTitleLabel;

	private UILabel _guideDescLabel;

	private UIGrid _dotsGrid;

	private int _pageIndex;

	/// <summary>
	/// Cache keyed by guide kind. Each kind is filled once for the popup's lifetime, so later opens
	/// of the same kind reuse the loaded textures.
	/// </summary>
	private Dictionary<AcE_TYPE, List<Texture>> _guideTextureList = new Dictionary<AcE_TYPE, List<Texture>>();

	private List<AcUI_Dot> _dotList = new List<AcUI_Dot>();

	protected override void _Awake()
	{
		AcGameObject.FindComponent(base.gameObject, "Label_Title", out _titleLabel);
		AcGameObject.FindComponent(base.gameObject, "Texture_Guide", out _guideTexture);
		AcGameObject.FindComponent(base.gameObject, "Label_GuideTitle", out _guideTitleLabel);
		AcGameObject.FindComponent(base.gameObject, "Label_GuideDesc", out _guideDescLabel);
		AcGameObject.FindComponent(base.gameObject, "Grid_Dots", out _dotsGrid);
		AcUIButton.EventClick(base.gameObject, "Button_Left", OnClick_Btn_Left);
		AcUIButton.EventClick(base.gameObject, "Button_Right", OnClick_Btn_Right);
	}

	protected override void _SetData(object data)
	{
		// The page index resets to 0 so each open starts on the first page. The order matters:
		// textures must be in the cache before UpdateDots and UpdateInfo read it.
		if (data != null && data is Enum)
		{
			_type = (AcE_TYPE)data;
			_pageIndex = 0;
			SetTitle();
			LoadTextures();
			UpdateDots();
			UpdateInfo(_pageIndex);
		}
	}

	protected override void _Close()
	{
	}

	protected override bool _OnBack()
	{
		return false;
	}

	private void SetTitle()
	{
		switch (_type)
		{
		case AcE_TYPE.TeamGuide:
			_titleLabel.text = LocalizationDB.Dynamic("팀 대전 가이드");
			break;
		case AcE_TYPE.TournamentHelp:
			_titleLabel.text = LocalizationDB.Dynamic("TOURNAMENT_HELP_TITLE");
			break;
		case AcE_TYPE.AglaiaPassGuide:
			_titleLabel.text = LocalizationDB.Dynamic("AGLAIAPASS_HELP_TITLE");
			break;
		}
	}

	private void LoadTextures()
	{
		// The key is added before loading, so a kind whose textures all fail to load stays cached
		// with an empty list and is not retried.
		if (_guideTextureList.ContainsKey(_type))
		{
			return;
		}
		_guideTextureList.Add(_type, new List<Texture>());
		switch (_type)
		{
		case AcE_TYPE.TeamGuide:
		{
			// Names use two zero-padded digits, e.g. k=3 gives "team_guide_03". Textures that fail
			// to load are skipped, so the page count is the number that loaded, at most 5.
			for (int k = 1; k <= 5; k++)
			{
				Texture texture3 = AcSingleton<AcResourceManager>.Instance.LoadTexture("team_guide_" + k.ToString("00"));
				if (texture3 != null)
				{
					_guideTextureList[AcE_TYPE.TeamGuide].Add(texture3);
				}
			}
			break;
		}
		case AcE_TYPE.TournamentHelp:
		{
			for (int j = 1; j <= 5; j++)
			{
				Texture texture2 = AcSingleton<AcResourceManager>.Instance.LoadTexture("Tournament_Guide_" + j.ToString("00"));
				if (texture2 != null)
				{
					_guideTextureList[AcE_TYPE.TournamentHelp].Add(texture2);
				}
			}
			break;
		}
		case AcE_TYPE.AglaiaPassGuide:
		{
			for (int l = 1; l <= 4; l++)
			{
				Texture texture = AcSingleton<AcResourceManager>.Instance.LoadTexture("APass_guide_" + l.ToString("00"));
				if (texture != null)
				{
					_guideTextureList[AcE_TYPE.AglaiaPassGuide].Add(texture);
				}
			}
			break;
		}
		}
	}

	private void UpdateDots()
	{
		// The pool only grows. With 5 dots already made and a 4-page kind, num is -1 and nothing
		// is created; the fifth dot is hidden by the loop below.
		int num = _guideTextureList[_type].Count - _dotList.Count;
		for (int i = 0; i < num; i++)
		{
			_dotList.Add(AcSingleton<AcUIManager>.Instance.CreateUI<AcUI_Dot>(_dotsGrid.transform, "UI_Dot"));
		}
		int count = _guideTextureList[_type].Count;
		for (int j = 0; j < _dotList.Count; j++)
		{
			_dotList[j].gameObject.SetActive(j < count);
		}
		_dotsGrid.Reposition();
	}

	private void UpdateInfo(int pageIdx)
	{
		// pageIdx is 0-based while the localization keys are 1-based. For example, page 0 of
		// TournamentHelp reads "TOURNAMENT_HELP_01_TITLE", while TeamGuide uses
		// "TeamGuide/Theme/1".
		_guideTexture.mainTexture = _guideTextureList[_type][pageIdx];
		switch (_type)
		{
		case AcE_TYPE.TeamGuide:
			_guideTitleLabel.text = LocalizationDB.Dynamic("TeamGuide/Theme/" + (pageIdx + 1));
			_guideDescLabel.text = LocalizationDB.Dynamic("TeamGuide/Desc/" + (pageIdx + 1));
			break;
		case AcE_TYPE.TournamentHelp:
			_guideTitleLabel.text = LocalizationDB.Dynamic($"TOURNAMENT_HELP_{(pageIdx + 1).ToString("00")}_TITLE");
			_guideDescLabel.text = LocalizationDB.Dynamic($"TOURNAMENT_HELP_{(pageIdx + 1).ToString("00")}_DESC");
			break;
		case AcE_TYPE.AglaiaPassGuide:
			_guideTitleLabel.text = LocalizationDB.Dynamic($"AGLAIAPASS_HELP_{pageIdx + 1}_TITLE");
			_guideDescLabel.text = LocalizationDB.Dynamic($"AGLAIAPASS_HELP_{pageIdx + 1}_DESC");
			break;
		}
		for (int i = 0; i < _dotList.Count; i++)
		{
			_dotList[i].Select(i == pageIdx);
		}
	}

	private void OnClick_Btn_Left()
	{
		// Mathf.Repeat wraps the index. From page 0 with 5 pages, -1 becomes 4, and the float
		// result is cast back to int.
		_pageIndex = (int)Mathf.Repeat(_pageIndex - 1, _guideTextureList[_type].Count);
		UpdateInfo(_pageIndex);
	}

	private void OnClick_Btn_Right()
	{
		// Moving right from the last page wraps to the first, e.g. 4 + 1 with a count of 5 gives
		// 0.
		_pageIndex = (int)Mathf.Repeat(_pageIndex + 1, _guideTextureList[_type].Count);
		UpdateInfo(_pageIndex);
	}
}
