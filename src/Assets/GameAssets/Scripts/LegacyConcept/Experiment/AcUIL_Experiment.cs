/*
 * Scene with three tabs in one toggle group for the perk, preset and potential parts. _Awake finds
 * the three parts and exposes them as properties, and _Start wires each tab to ask the UI manager
 * to change this scene to that part. _ChangeScene highlights the tab that matches the given part.
 */
using UnityEngine;

public class AcUIL_Experiment : AcUIScene
{
	public AcUIL_ExperimentPart_Preset p_partPreset { get; private set; }

	public AcUIL_ExperimentPart_Perk p_partPerk { get; private set; }

	public AcUIL_ExperimentPart_Potential p_partPotential { get; private set; }

	public override void _Awake()
	{
		p_partPerk = FindPart<AcUIL_ExperimentPart_Perk>(AcE_UI_PART.L_Experiment_Perk, "Part_Perk");
		p_partPreset = FindPart<AcUIL_ExperimentPart_Preset>(AcE_UI_PART.L_Experiment_Preset, "Part_Preset");
		p_partPotential = FindPart<AcUIL_ExperimentPart_Potential>(AcE_UI_PART.L_Experiment_Potential, "Part_Potential");
	}

	public override void _Start()
	{
		GameObject gameObject = null;
		gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment, base.gameObject, "UIL_Experiment_Tab_Perk", OnClick_Tab_Perk);
		// The text is localized here, so build_string_key is false for both labels.
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Selected", LocalizationDB.Dynamic("SB_PERK_01"), build_string_key: false);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_UnSelected", LocalizationDB.Dynamic("SB_PERK_01"), build_string_key: false);
		gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment, base.gameObject, "UIL_Experiment_Tab_Preset", OnClick_Tab_Preset);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Selected", LocalizationDB.Dynamic("즐겨찾기"), build_string_key: false);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_UnSelected", LocalizationDB.Dynamic("즐겨찾기"), build_string_key: false);
		gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Experiment, base.gameObject, "UIL_Experiment_Tab_Potential", OnClick_Tab_Potential);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Selected", LocalizationDB.Dynamic("잠재력"), build_string_key: false);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_UnSelected", LocalizationDB.Dynamic("잠재력"), build_string_key: false);
	}

	public override void _ChangeScene(AcE_UI_PART partType)
	{
		// Part types other than these three leave the tab highlight unchanged.
		switch (partType)
		{
		case AcE_UI_PART.L_Experiment_Perk:
			AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Experiment, "UIL_Experiment_Tab_Perk");
			break;
		case AcE_UI_PART.L_Experiment_Preset:
			AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Experiment, "UIL_Experiment_Tab_Preset");
			break;
		case AcE_UI_PART.L_Experiment_Potential:
			AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Experiment, "UIL_Experiment_Tab_Potential");
			break;
		}
	}

	public override void _CloseScene()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}

	private void OnClick_Tab_Perk()
	{
		// Tab clicks go through the UI manager rather than switching parts here.
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment, AcE_UI_PART.L_Experiment_Perk);
	}

	private void OnClick_Tab_Preset()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment, AcE_UI_PART.L_Experiment_Preset);
	}

	private void OnClick_Tab_Potential()
	{
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment, AcE_UI_PART.L_Experiment_Potential);
	}
}
