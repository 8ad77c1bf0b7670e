/*
 * Walks the player through three highlighted controls in order: the Btn_GameReady button, the
 * UIL_Tab_02 tab, then the Btn_Combat button. Each focus callback queues the next step after 0.3
 * seconds, and the last one ends the tutorial. The guide is skipped once the user has any
 * researcherExp.
 */
using UnityEngine;

public class AcTutorialUI_CombatTrainingGuide : AcTutorialUI
{
	#region override
	public override void _Awake()
	{
		SetStartFunc(_Step_1);
	}

	void Update()
	{
	}

	public override bool _IsRun(int tutorial_key)
	{
		return true;
	}

	public override bool _SkipCondition()
	{
		if(AcSingleton<AcPlayerInfo>.Instance.p_user.researcherExp > 0) return true;
		return false;
	}
	#endregion


	void _Step_1()
	{
		FocusUI(FindUI(null, "Btn_GameReady"), ()=>{
			NextStep(_Step_2, null, 0.3f);
		}, E_DIRECTION.Top);
	}

	void _Step_2()
	{
		FocusUI(FindUI(null, "UIL_Tab_02"), ()=>{
			NextStep(_Step_3, null, 0.3f);
		}, E_DIRECTION.Top);
	}

	void _Step_3()
	{
		FocusUI(FindUI(null, "Btn_Combat"), ()=>{
			EndTutorial();
		}, E_DIRECTION.Top);
	}


}
