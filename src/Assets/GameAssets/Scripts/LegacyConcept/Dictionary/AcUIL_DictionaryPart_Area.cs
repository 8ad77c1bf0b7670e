/*
 * Shows a dictionary page with two map panels that a pair of tabs in one toggle group switch
 * between, and each panel's buttons open an area-detail popup. Awake wires the tabs, finds both
 * panels and binds every button under them. A tab click shows its own panel and hides the other.
 * Each button's GameObject name must be an integer, used both as the field type for its label key
 * and as the map number passed to the popup.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_DictionaryPart_Area : AcUIPart
{
	private GameObject _goSeoul;

	private GameObject _goLumia;

	private void Awake()
	{
		GameObject gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_Area, base.gameObject, "Tab_Seoul", OnClick_Tab_Seoul);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_UnSelected", "서울");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Selected", "서울");
		gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_Area, base.gameObject, "Tab_Lumia", OnClick_Tab_Lumia);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_UnSelected", "루미아섬");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Selected", "루미아섬");
		_goSeoul = AcGameObject.FindChild(base.gameObject, "SeoulMap");
		_goLumia = AcGameObject.FindChild(base.gameObject, "LumiaMap");
		SetOnClickEvent(_goSeoul);
		SetOnClickEvent(_goLumia);
	}

	public override bool _OnBack()
	{
		return false;
	}

	public override void _ChangePart()
	{
		// Opening the part selects the Lumia tab and calls its handler directly, so the visible
		// panel matches the highlighted tab.
		AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary_Area, "Tab_Lumia");
		OnClick_Tab_Lumia();
	}

	public override void _ClosePart()
	{
	}

	private void OnClick_Btn_Map(int MapNumber)
	{
		AcSingleton<AcUIPopupManager>.Instance.p_areaDetail.SetData(MapNumber);
	}

	private void SetOnClickEvent(GameObject root)
	{
		List<AcUIButton> list = new List<AcUIButton>();
		AcGameObject.FindComponentsInchild(root, ref list);
		list.ForEach(delegate(AcUIButton btn)
		{
			// Convert.ToInt32 throws on a non-numeric name. A button named "12" gives index 12 and
			// a label key of "Concept/Map_Name/" plus the FieldType name for 12 (the plain digits
			// if no member has that value).
			int index = Convert.ToInt32(btn.gameObject.name);
			FieldType fieldType = (FieldType)index;
			AcSingleton<AcUIManager>.Instance.SetUILabel(btn.gameObject, "Label_MapName", "Concept/Map_Name/" + fieldType.ToString());
			// index is declared inside the lambda, so each button's closure opens the popup with
			// its own number.
			btn.EventClick(delegate
			{
				OnClick_Btn_Map(index);
			});
		});
	}

	private void OnClick_Tab_Seoul()
	{
		_goSeoul.SetActive(value: true);
		_goLumia.SetActive(value: false);
	}

	private void OnClick_Tab_Lumia()
	{
		_goLumia.SetActive(value: true);
		_goSeoul.SetActive(value: false);
	}
}
