/*
 * Popup that lists the tournament modes and marks the one currently applied. _Awake initializes
 * each mode item found among the children, and _SetData slides the "Select" marker to the item
 * whose mode equals the manager's selected mode.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcUIL_Tournament_SelectMode_Popup : AcUIPopup
{
	private Transform _selectTr;

	private List<AcUIL_Tournament_SelectMode_Item> _modeItems = new List<AcUIL_Tournament_SelectMode_Item>();

	protected override void _Awake()
	{
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "TOURNAMENT_14");
		AcUIButton.EventClick(gameObject, "Button_Close", new Callback(Close), AcE_SOUND_FX_TYPE.UI_BTN);

		AcGameObject.FindComponentsInchild(gameObject, ref _modeItems);
		for (int i = 0; i < _modeItems.Count; ++i)
		{
			// The mode comes from child order, offset by one: index 0 gets mode value 1, and the
			// third item gets mode value 3.
			AcE_TOURNAMENT_MODE mode = (AcE_TOURNAMENT_MODE)(i + 1);
			_modeItems[i].Init();
			_modeItems[i].SetData(mode);
		}

		AcGameObject.FindComponent(gameObject, "Select", ref _selectTr);
		AcSingleton<AcUIManager>.Instance.SetUILabel(_selectTr.gameObject, "Label", "적용중");
	}

	protected override void _SetData(object data)
	{
		// Only x is replaced, so the marker keeps its y and z. If no item matches, it also keeps
		// its previous x.
		Vector3 localPos = _selectTr.localPosition;

		foreach (AcUIL_Tournament_SelectMode_Item item in _modeItems)
		{
			if (item.p_mode == AcSingleton<AcTournamentManager>.Instance.p_selectedMode)
			{
				localPos.x = item.transform.localPosition.x;
				break;
			}
		}

		_selectTr.localPosition = localPos;
	}

	protected override void _Close()
	{
	}

	protected override bool _OnBack()
	{
		return false;
	}
}
