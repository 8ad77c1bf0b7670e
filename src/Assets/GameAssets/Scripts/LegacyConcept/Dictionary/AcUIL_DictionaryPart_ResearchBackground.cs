/*
 * Lists research background entries as buttons cloned from a template into a grid, each opening
 * the detail view at its index. Awake finds and initialises the detail view, and Start builds the
 * buttons from the "background" scenario titles. Back closes the detail view if it is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_DictionaryPart_ResearchBackground : AcUIPart
{
	private UIGrid _grid;

	private AcUIL_Dictionary_ResearchBackgroundDetailView _detialView;

	private void Awake()
	{
		AcGameObject.FindComponent(base.gameObject, "Grid_Button", ref _grid);
		AcGameObject.FindComponent(base.gameObject, "ResearchBackgroundDetail", ref _detialView);
		_detialView.Init();
	}

	private void Start()
	{
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_ResearchBackground", "lobby_scenario/main_menu/background");
		GameObject gameObject = AcGameObject.FindChild(base.gameObject, "Button");
		List<string> scenerioSelect = LocalizationDB.GetScenerioSelect("background");
		for (int i = 0; i < scenerioSelect.Count; i++)
		{
			// A per-iteration copy keeps each click bound to its own index.
			int index = i;
			GameObject obj = Object.Instantiate(gameObject);
			AcUIUtill.SetParent(obj, _grid.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
			obj.GetComponent<AcUIButton>().EventClick(delegate
			{
				_detialView.ShowResearchBackground(index);
			});
			AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label", scenerioSelect[index], build_string_key: false);
		}
		// The template is hidden only after cloning, so the clones start active.
		gameObject.SetActive(value: false);
		_grid.Reposition();
	}

	public override bool _OnBack()
	{
		// True only when the view was open and has been closed here.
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
