/*
 * Runs a scripted tutorial as a chain of step methods, starting at _Step_1, which _Awake registers
 * with SetStartFunc. Each step highlights UI with FocusUI, places the guide arrow and the message
 * box, and queues messages. The next step starts from a button callback, a focus callback or a
 * message-completion delegate, through NextStep, Invoke or a direct call. _Awake caches the
 * purchase popup, the message popup and the mark sprite, hides them, and later steps reparent and
 * show them. The flow ends in the Step_21 coroutine, which calls EndTutorial after its last
 * messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcTutorialUI_Research : AcTutorialUI
{
    /// <summary>
    /// Cached once in _Awake and shared by steps: _Step_3 moves both popups under p_goStep, and
    /// _Step_7_1 and _Step_12 attach the mark sprite to the gauge's "Fill" child.
    /// </summary>
    private GameObject _goPurchasePopup = null;
	private GameObject _goMessagePopup = null;
	private UISprite _sprMark = null;

	/// <summary>
	/// The three lookups expect these children under this object; if one is missing, the SetActive
	/// calls below throw. All three start hidden until a step shows them.
	/// </summary>
	public override void _Awake()
	{
		this._goPurchasePopup = AcGameObject.FindChild(base.gameObject, "PurchasePopup");
		this._goMessagePopup = AcGameObject.FindChild(base.gameObject, "MessageBoxPopup");
		AcGameObject.FindComponent<UISprite>(base.gameObject, "Sprite_Mark", ref this._sprMark, false);

		this._goPurchasePopup.SetActive(false);
		this._goMessagePopup.SetActive(false);
		this._sprMark.gameObject.SetActive(false);

		SetStartFunc(_Step_1);
	}

	/// <summary>
	/// Left empty; every step is driven by callbacks instead of per-frame polling.
	/// </summary>
	private void Update()
	{
	}

	/// <summary>
	/// Returns true for every tutorial_key, so no key is checked here.
	/// </summary>
	public override bool _IsRun(int tutorial_key)
	{
		return true;
	}

	/// <summary>
	/// The tutorial is skipped once the player's p_isDefaultPerk flag is false.
	/// </summary>
	public override bool _SkipCondition()
	{
		if(!AcSingleton<AcPlayerInfo>.Instance.p_isDefaultPerk)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The FocusUI callback moves on to _Step_2_1. The focus overlay is turned off while the first
	/// two messages play and is turned back on by the third message's callback.
	/// </summary>
	void _Step_1()
	{
		GameObject btn = LocateGuideArrow(FocusUI(FindUI(null, "BTN_Experiment"), delegate ()
		{
			NextStep(_Step_2_1, null, 0.3f);
		}, E_DIRECTION.None), E_DIRECTION.Top);

		SetActiveFocusUI(false);

		AddMessage(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene1_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene1_1_2", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene1_1_3", "Tutorial_Research_Perk_Speaker", "Tomas", delegate ()
				{
					SetActiveFocusUI(true);	
				})
			}
			, null
		);	

		// The message box sits above the focused button, raised 50 units.
		p_messageBox.SetPostionTarget(btn, E_DIRECTION.Top, 0, 50);
	}

	/// <summary>
	/// 튜토리얼 퍼크
	/// </summary>
	void _Step_2_1()
	{
		// Focuses the experiment scene UI and the lobby navigation bar together. When the three
		// messages finish, the delegate calls _Step_2_2 directly instead of going through
		// NextStep.
		GameObject goExperimentUI;
		goExperimentUI = AcSingleton<AcUIManager>.Instance.GetSceneUI(AcE_UI_SCENE.L_Experiment).gameObject;
		FocusUI(goExperimentUI);

		GameObject goNaviBar;
		goNaviBar = AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject;
		FocusUI(goNaviBar);

		AddMessage
		(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene2_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene2_1_2", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene2_1_3", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			},
			delegate ()
			{
				_Step_2_2();
			}
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_2_2()
	{
		// Clears the previous step's focus so only the first perk item stays highlighted.
		FocusUIAllHide();

		GameObject btn = AcGameObject.FindChild(AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.gameObject, "Item_01");
		GameObject btnFocus = FocusUI(btn);

		// AddButtonUI gets the object FocusUI returned and the real "Item_01" button, and moves to
		// _Step_3 on click.
		AddButtonUI(btnFocus, btn, ()=>
		{
			NextStep(_Step_3);
		});

		GameObject goGuideArrow = LocateGuideArrow(btnFocus, E_DIRECTION.Bottom);

		// The message has an empty delegate and a null completion, so only the button click above
		// moves the tutorial on.
		AddMessage(
			new MessageInfo("Tutorial_Research_Perk_scene2_2_1", "Tutorial_Research_Perk_Speaker", "Tomas", delegate()
			{
			})
			, null
		);

		p_messageBox.SetPostionTarget(goGuideArrow, E_DIRECTION.Bottom, 0, -40);
	}

	void _Step_3()
	{
		// The popup is reparented under p_goStep before it is shown, which puts it inside this
		// step's hierarchy.
		_goPurchasePopup.transform.parent = p_goStep.transform;
		_goPurchasePopup.SetActive(true);

		GameObject goPurchaseBtn = AcUIButton.EventClick(_goPurchasePopup, "Button_Purchase", ()=>
		{
			// On the purchase response, the purchase popup is hidden and the message popup is
			// moved under p_goStep and shown. The response object res is not read here.
			PerkApi.RequestAddNewPerk((PerkApi.PerkResult res)=>
			{
				_goPurchasePopup.SetActive(false);

				_goMessagePopup.transform.parent = p_goStep.transform;
				_goMessagePopup.SetActive(true);
				GameObject okBtn = AcUIButton.EventClick(_goMessagePopup, "BTN_OK", ()=>
				{
					// Shows the last entry of p_perkPresetList as the current preset, then opens
					// edit mode. With an empty list the index is -1 and this throws.
					AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList, AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList[AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList.Count - 1]);
					AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.OnClick_Btn_Edit(true);

					NextStep(_Step_4, null, 0.3f);
					_goMessagePopup.SetActive(false);
				}, AcE_SOUND_FX_TYPE.UI_BTN);

				AcSingleton<AcUIManager>.Instance.SetUILabel(_goMessagePopup, "Label_Message", "상품 구매 성공");
				AcSingleton<AcUIManager>.Instance.SetUILabel(okBtn, "Label", "확인");

				LocateGuideArrow(okBtn, E_DIRECTION.Top);
			});
		}, AcE_SOUND_FX_TYPE.UI_BTN);

		// The product id is "PPE" followed by p_curDataCount padded to three digits, for example 7
		// gives "PPE007". Its price is rounded for the button label, so 1499.6 is shown as 1500.
		BlackSurvival.Model.Product data = GameDB.product.Find(string.Format("PPE{0}", AcUIL_ExperimentPart_Perk.p_curDataCount.ToString("000")));

		AcSingleton<AcUIManager>.Instance.SetUILabel(_goPurchasePopup, "Label_Message", "SB_PERK_20");
		AcSingleton<AcUIManager>.Instance.SetUILabel(goPurchaseBtn, "Label_Button", Mathf.RoundToInt(data.price).ToString(), false);

		LocateGuideArrow(goPurchaseBtn, E_DIRECTION.Top);
	}

	void _Step_4()
	{
		FocusUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject);
		FocusUI(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject);

		AddMessage
		(
			new MessageInfo("Tutorial_Research_Perk_scene3_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			, delegate ()
			 {
				 NextStep(_Step_5);
			 }
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_5()
	{
		// goLeftInfo and goBtn come from the real edit UI, while focusLeftInfo and btnFocus come
		// from the object FocusUI returned.
		GameObject goLeftInfo = FindUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject, "LeftInfo");
		GameObject focusLeftInfo = FocusUI(goLeftInfo);

		GameObject goBtn = AcGameObject.FindChild(goLeftInfo, "Button_PerkIcon");
		GameObject btnFocus = FindUI(focusLeftInfo, "Button_PerkIcon");

		AddButtonUI(btnFocus, goBtn, ()=>
		{
			// The perk select popup is set to main perks before moving on with 0.5f.
			AcSingleton<AcUIPopupManager>.Instance.p_perkSelect.SetData(PerkDB.AcE_PERK_TYPE.Main);
			NextStep(_Step_6_1, null, 0.5f);
		});

		// Hides the "Desc" child of the real LeftInfo panel.
		FindUI(goLeftInfo, "Desc").SetActive(false);

		GameObject Sprite_Plus = FindUI(btnFocus, "Sprite_Plus");

		AddMessage(
			new MessageInfo("Tutorial_Research_Perk_scene3_2_1", "Tutorial_Research_Perk_Speaker", "Tomas", delegate ()
			{

			})
			, null
		);	

		// Places the message box to the right of the plus sprite, shifted 250 across and 55 up.
		p_messageBox.SetPostionTarget(Sprite_Plus, E_DIRECTION.Right, 250, 55);

		LocateGuideArrow(focusLeftInfo, E_DIRECTION.Top, 0f, -60);

	}

	void _Step_6_1()
	{
		// The select popup is found by its object name; if it is renamed, this lookup breaks.
		GameObject popUp = FindUI(null, "UIL_Experiment_Perk_Edit_Select_Popup");

		AcUIL_Experiment_Perk_Edit_Select_Item[] items = FocusUI(popUp).GetComponentsInChildren<AcUIL_Experiment_Perk_Edit_Select_Item>();

		foreach(AcUIL_Experiment_Perk_Edit_Select_Item item in items)
		{
			// Each item goes two below the top panel depth; for example, a top depth of 100 puts
			// them at 98.
			SetPanelDepth(item.gameObject, p_topPanelDepth - 2);
		}

		AddMessage
		(
			new MessageInfo("Tutorial_Research_Perk_scene4_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			, delegate ()
			{
				// The popup found above is passed on, so _Step_6_2 searches within it.
				_Step_6_2(popUp);
			}
		);

		p_messageBox.SetPositionSide(E_DIRECTION.TopLeft);
	}
	void _Step_6_2(GameObject root)
	{
		FocusUIAllHide();

		GameObject goMain = FindUI(root, "Perk_Main");

		AcUIL_Experiment_Perk_Edit_Select_Item[] perk = goMain.GetComponentsInChildren<AcUIL_Experiment_Perk_Edit_Select_Item>();
		
		AcUIL_Experiment_Perk_Edit_Select_Item selectItem = null;

		// Only the item at index 1, the second main perk, is kept. With fewer than two items,
		// selectItem stays null and the FocusUI call below throws.
		for(int i=0; i<perk.Length; i++)
		{
			AcUIL_Experiment_Perk_Edit_Select_Item p = perk[i];
			if(i == 1)
			{
				selectItem = p;
			}
		}
		// GetPerk is called on the edit UI and its return value is discarded.
		AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.GetPerk();

		GameObject btnFocus = FocusUI(selectItem.gameObject, false);

		AddButtonUI(btnFocus, selectItem.gameObject, ()=>
		{
			// The item's own click handler runs first so the selection is applied, then the
			// tutorial moves to _Step_7_1.
			selectItem.OnClick_Btn();
			NextStep(_Step_7_1);
		});

		SetActiveFocusUI(false);

		AddMessage(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene4_1_2", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene4_1_3", "Tutorial_Research_Perk_Speaker", "Tomas", delegate ()
				{
					SetActiveFocusUI(true);	
				})
			}
			, null
		);

		p_messageBox.SetPositionSide(E_DIRECTION.TopLeft);
	}

	void _Step_7_1()
	{
		// Attaches the mark to the "Fill" child of the object FocusUI returned for the edit UI, 10
		// units above that child's origin.
		GameObject conditionPoint = AcGameObject.FindChild(FocusUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject), "Fill");

		FocusUI(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject);

		_sprMark.transform.parent = conditionPoint.transform;
		_sprMark.transform.localPosition = new Vector3(0f, 10f, 0f);
		_sprMark.gameObject.SetActive(true);

		AddMessage(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene5_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene5_1_2", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene5_1_3", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			}
			, delegate ()
			{
				// Invoke looks the method up by its name string, so renaming _Step_7_2 breaks this
				// call without any compile error.
				Invoke("_Step_7_2", 0.1f);
			}
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_7_2()
	{
		FocusUIAllHide();
		// The perk slots live under "Anchor_C"; _Step_8_1, _Step_8_2 and _Step_10 use the same
		// lookup.
		GameObject goPerkRoot = FindUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject, "Anchor_C");
		GameObject goSpecialPerk = AcGameObject.FindChild(goPerkRoot, "Perk_Special");
		GameObject goSpesicalPerkFocus = FocusUI(goSpecialPerk);

		AddMessage(
			new MessageInfo("Tutorial_Research_Perk_scene5_2_1", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			, delegate ()
			 {
				 NextStep(_Step_8_1);
			 }
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_8_1()
	{
		GameObject goPerkRoot = FindUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject, "Anchor_C");
		GameObject goNormalPerk1 = AcGameObject.FindChild(goPerkRoot, "Perk_Normal_1");
		GameObject go_NormalPerk1Focus = FocusUI(goNormalPerk1);

		FocusUI(AcGameObject.FindChild(goPerkRoot, "Perk_Normal_2"));

		AddMessage(
			new MessageInfo("Tutorial_Research_Perk_scene5_3_1", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			, delegate ()
			{
				_Step_8_2();
			}
		);

		p_messageBox.SetPostionTarget(go_NormalPerk1Focus, E_DIRECTION.Top, 0, 100);		
	}

	void _Step_8_2()
	{
		FocusUIAllHide();
		GameObject goPerkRoot = FindUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject, "Anchor_C");
		GameObject goNormalPerk1 = AcGameObject.FindChild(goPerkRoot, "Perk_Normal_1");
		GameObject go_NormalPerk1Focus = FocusUI(goNormalPerk1);

		// Here goBtn comes from the FocusUI result and goBtnFocus from the real slot. AddButtonUI
		// therefore gets them in the same order as in _Step_2_2 and _Step_5, focused object first.
		GameObject goBtn = FindUI(go_NormalPerk1Focus, "Button_Icon");
		GameObject goBtnFocus = AcGameObject.FindChild(goNormalPerk1, "Button_Icon");

		LocateGuideArrow(goBtn, E_DIRECTION.Top);

		AddButtonUI(goBtn, goBtnFocus, ()=>
		{
			// Opens the select popup for the first normal slot before moving to _Step_9.
			AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.OnClick_Btn_PerkIconNormal1();
			NextStep(_Step_9, null, 0.3f);
		});

		AddMessage(
			new MessageInfo("Tutorial_Research_Perk_scene5_4_1", "Tutorial_Research_Perk_Speaker", "Tomas", delegate ()
			{
			})
			, null
		);

		p_messageBox.SetPostionTarget(go_NormalPerk1Focus, E_DIRECTION.Top, 0, 100);	
	}

	void _Step_9()
	{
		// Takes the item named "UIL_Experiment_Perk_Edit_Select_Item" inside the popup and sets
		// its existing perk again with isLock cleared.
		AcUIL_Experiment_Perk_Edit_Select_Item selectItem = AcGameObject.FindComponent<AcUIL_Experiment_Perk_Edit_Select_Item>(FindUI(null, "UIL_Experiment_Perk_Edit_Select_Popup"), "UIL_Experiment_Perk_Edit_Select_Item");
		PerkData data = selectItem.p_perk;
		
		FocusUI(selectItem.gameObject, delegate()
		{
			NextStep(_Step_10, null, 0.3f);
		}, E_DIRECTION.Top);

		selectItem.SetData(new AcUIL_Experiment_Perk_Edit_Select_Item.PerkDataInfo{perkData = data, isLock = false});
	}

	void _Step_10()
	{
		GameObject goPerkRoot = FindUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject, "Anchor_C");
		// Despite its name, goNormalPerk1 holds the "Perk_Normal_2" slot in this step.
		GameObject goNormalPerk1 = AcGameObject.FindChild(goPerkRoot, "Perk_Normal_2");
		GameObject go_NormalPerk1Focus = FocusUI(goNormalPerk1);

		GameObject goBtn = FindUI(go_NormalPerk1Focus, "Button_Icon");
		GameObject goBtnFocus = AcGameObject.FindChild(goNormalPerk1, "Button_Icon");

		LocateGuideArrow(goBtn, E_DIRECTION.Top);

		AddButtonUI(goBtn, goBtnFocus, ()=>
		{
			AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.OnClick_Btn_PerkIconNormal2();
			NextStep(_Step_11, null, 0.3f);
		});
	}

	void _Step_11()
	{
		// Same as _Step_9, but reached from the second normal slot and moving on to _Step_12.
		AcUIL_Experiment_Perk_Edit_Select_Item selectItem = AcGameObject.FindComponent<AcUIL_Experiment_Perk_Edit_Select_Item>(FindUI(null, "UIL_Experiment_Perk_Edit_Select_Popup"), "UIL_Experiment_Perk_Edit_Select_Item");
		PerkData data = selectItem.p_perk;
		
		FocusUI(selectItem.gameObject, delegate()
		{
			NextStep(_Step_12, null, 0.3f);
		}, E_DIRECTION.Top);

		selectItem.SetData(new AcUIL_Experiment_Perk_Edit_Select_Item.PerkDataInfo{perkData = data, isLock = false});
	}

	void _Step_12()
	{
		// Attaches the mark to the gauge again, at the same 10-unit offset used in _Step_7_1.
		GameObject conditionPoint = AcGameObject.FindChild(FocusUI(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.gameObject), "Fill");

		FocusUI(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject);

		_sprMark.transform.parent = conditionPoint.transform;
		_sprMark.transform.localPosition = new Vector3(0f, 10f, 0f);
		_sprMark.gameObject.SetActive(true);

		AddMessage
		(
			new MessageInfo("Tutorial_Research_Perk_scene6_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			, delegate ()
			{
				NextStep(_Step_13);
			}
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_13()
	{
		GameObject goBackBtn = AcGameObject.FindChild(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject, "BTN_Back");
		GameObject goFocusBack = FocusUI(goBackBtn, ()=>
		{
			// The callback runs OnBack itself before moving on with 0.5f. _Step_15 passes no such
			// call.
			AcSingleton<AcUIManager>.Instance.OnBack();
			NextStep(_Step_14, null, 0.5f);
		}, E_DIRECTION.None);

		LocateGuideArrow(goFocusBack, E_DIRECTION.BottomRight, 20, -20);
	}

	void _Step_14()
	{
		FocusUI(AcSingleton<AcUIManager>.Instance.p_experimentUI.gameObject);
		FocusUI(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject);

		AddMessage(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene7_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene7_1_2", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			}
			, delegate ()
			{
				NextStep(_Step_15);
			}
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_15()
	{
		GameObject goBackBtn = FindUI(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject, "BTN_Back");
		// Unlike _Step_13, this callback only moves on and calls OnBack nowhere.
		GameObject goFocusBack = FocusUI(goBackBtn, ()=>
		{
			NextStep(_Step_16, null, 0.3f);
		}, E_DIRECTION.None);

		LocateGuideArrow(goFocusBack, E_DIRECTION.BottomRight, 20, -20);
	}

	void _Step_16()
	{
		// _Step_16 to _Step_18 each focus one lobby control by name and chain to the next step;
		// _Step_18 passes 1f instead of 0.3f.
		FocusUI(FindUI(null,"Btn_GameReady"), ()=>
		{
			NextStep(_Step_17, null, 0.3f);
		}, E_DIRECTION.Top);
	}

	void _Step_17()
	{
		FocusUI(FindUI(null,"UIL_Tab_02"), ()=>
		{
			NextStep(_Step_18, null, 0.3f);
		}, E_DIRECTION.Top);
	}

	void _Step_18()
	{
		FocusUI(FindUI(null, "Btn_Single"), ()=>
		{
			NextStep(_Step_19, null, 1f);
		}, E_DIRECTION.Top);
	}

	void _Step_19()
	{
		// Focuses the "Perk" part of the game ready settings, then its "Btn_Change" button inside
		// the object FocusUI returned.
		GameObject goSetting = FocusUI(AcGameObject.FindChild(AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_gameReadySetting.gameObject, "Perk"));
		GameObject goOpenReadyPerk = FocusUI(AcGameObject.FindChild(goSetting, "Btn_Change"), ()=>
		{
			// Fills the perk settings popup with the preset list before moving to _Step_20.
			AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPerk.SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList);

			NextStep(_Step_20, null, 0.3f);
		}, E_DIRECTION.None);

		LocateGuideArrow(goOpenReadyPerk, E_DIRECTION.Top);

		SetActiveFocusUI(false);

		AddMessage(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene8_1_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene8_1_2", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene8_2_1", "Tutorial_Research_Perk_Speaker", "Tomas", delegate ()
				{
					SetActiveFocusUI(true);	
				})
			}
			, null
		);	

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_20()
	{
		// Depends on the exact instantiated child name, including its "(Clone)" part and the "1"
		// suffix; if list items are named differently, this lookup returns nothing.
		GameObject goSelectRoot = AcGameObject.FindChild(AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPerk.gameObject, "UIL_GameReadySetting_Perk_Item(Clone)1");
		
		GameObject goSelectPerk = FocusUI(goSelectRoot, ()=>
		{
			NextStep(_Step_21, null, 0.3f);
		}, E_DIRECTION.None);

		LocateGuideArrow(goSelectPerk, E_DIRECTION.Top);

		SetActiveFocusUI(false);

		AddMessage(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene8_3_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene8_3_2", "Tutorial_Research_Perk_Speaker", "Tomas", delegate ()
				{
					SetActiveFocusUI(true);	
				})
			}
			, null
		);	

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}

	void _Step_21()
	{
		// Runs as a coroutine so the work below can wait one frame.
		StartCoroutine(Step_21());
	}

	IEnumerator Step_21()
	{
		GameObject goReady = FocusUI(AcSingleton<AcUIManager>.Instance.p_gameReadyUI.gameObject);
		goReady.GetComponent<AcUIL_GameReady>().UpdateData();
		// Waits one frame after UpdateData, then hides "SingleTitle" and removes the colliders
		// under the game ready UI.
		yield return null;
		AcGameObject.FindChild(goReady, "SingleTitle").SetActive(false);
		RemoveCollider(goReady);

		FocusUI(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.gameObject);

		AddMessage
		(
			new List<MessageInfo>{
				new MessageInfo("Tutorial_Research_Perk_scene8_4_1", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene8_4_2", "Tutorial_Research_Perk_Speaker", "Tomas", null),
				new MessageInfo("Tutorial_Research_Perk_scene8_4_3", "Tutorial_Research_Perk_Speaker", "Tomas", null)
			}
			, delegate ()
			{
				// EndTutorial runs only after the last of the three messages.
				EndTutorial(null);
			}
		);

		p_messageBox.SetPositionSide(E_DIRECTION.BottomLeft);
	}
}
