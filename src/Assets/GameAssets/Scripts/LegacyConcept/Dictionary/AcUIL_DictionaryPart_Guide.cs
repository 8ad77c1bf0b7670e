/*
 * Builds two lists of guide buttons from localized title lists, one for "faq" entries and one for
 * "beginner" entries, by cloning one template button into two grids. Awake locates the template,
 * grids and detail view and initialises the view, and Start fills the grids, so the view is ready
 * before any button exists. A click opens the detail view at that entry's position in its list.
 * Back closes the view while it is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_DictionaryPart_Guide : AcUIPart
{
	private const string RULE_TITLE_KEY = "faq";

	private const string GUIDE_TITLE_KEY = "beginner";

	private GameObject _goOrgBtnGuideItem;

	private UIGrid _gdRule;

	private UIGrid _gdGuide;

	private AcUIL_Dictionary_GuideDetailView _detialView;

	private List<string> _listRuleTitle = new List<string>();

	private List<string> _listGuideTitle = new List<string>();

	private void Awake()
	{
		// The template stays active until Start has cloned it, so clones start active; it is
		// hidden only afterwards.
		_goOrgBtnGuideItem = AcGameObject.FindChild(base.gameObject, "Btn_GuideItem");
		AcGameObject.FindComponent(base.gameObject, "Grid_Rule", ref _gdRule);
		AcGameObject.FindComponent(base.gameObject, "Grid_Guide", ref _gdGuide);
		AcGameObject.FindComponent(base.gameObject, "GuideDetailView", ref _detialView);
		_detialView.Init();
	}

	private void Start()
	{
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Rule", "lobby_scenario/main_menu/faq");
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Guide", "lobby_scenario/main_menu/beginner");
		_listRuleTitle = LocalizationDB.GetScenerioSelect("faq");
		_listGuideTitle = LocalizationDB.GetScenerioSelect("beginner");
		for (int i = 0; i < _listRuleTitle.Count; i++)
		{
			GameObject obj = Object.Instantiate(_goOrgBtnGuideItem);
			AcUIUtill.SetParent(obj, _gdRule.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
			AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label", _listRuleTitle[i], build_string_key: false);
			// Copying the counter gives each closure its own value; capturing i itself would make
			// every button see the value i has after the loop ends.
			int number = i;
			obj.GetComponent<AcUIButton>().EventClick(delegate
			{
				_detialView.ShowRuleGuide(number);
			});
		}
		for (int j = 0; j < _listGuideTitle.Count; j++)
		{
			GameObject obj2 = Object.Instantiate(_goOrgBtnGuideItem);
			AcUIUtill.SetParent(obj2, _gdGuide.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
			AcSingleton<AcUIManager>.Instance.SetUILabel(obj2, "Label", _listGuideTitle[j], build_string_key: false);
			int number = j;
			obj2.GetComponent<AcUIButton>().EventClick(delegate
			{
				// Title and body use the same index: button 2 shows _listGuideTitle[2] with
				// GetGuideText(2).
				_detialView.ShowGuide(_listGuideTitle[number], LocalizationDB.GetGuideText(number));
			});
		}
		// Both grids are laid out once, after every clone has been parented.
		_gdRule.Reposition();
		_gdGuide.Reposition();
		_goOrgBtnGuideItem.SetActive(value: false);
	}

	public override bool _OnBack()
	{
		// Returns true when it handled back by closing the view, false to leave the back press to
		// the caller.
		if (_detialView.gameObject.activeSelf)
		{
			_detialView.Close();
			return true;
		}
		return false;
	}

	public override void _ChangePart()
	{
	}

	public override void _ClosePart()
	{
	}
}
