/*
 * Builds the training room screen: a back button returns to the lobby, and four mode buttons get
 * fixed Korean titles and descriptions.
 */
using UnityEngine;

public class AcUIL_TrainingRoom : AcUIScene
{
	private const string _btnModeTutorial = "";

	private const string _btnModePractice = "";

	private const string _btnModeSingle = "";

	private const string _btnModePrivate = "";

	public override void _Awake()
	{
		// EventClick binds the named child to a click callback and returns that button, whose
		// child labels are then set; goBTN is reused for each button in turn.
		GameObject goBTN = AcUIButton.EventClick(base.gameObject, "BTN_Back", new Callback(this.OnClickBack), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label", "뒤로가기", true);
		// The tutorial, practice, single and private click handlers below have empty bodies, so
		// wiring these four buttons triggers no scene change.
		goBTN = AcUIButton.EventClick(base.gameObject, "BTN_ModeTutorial", new Callback(this.OnClickTutorial), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Name", "튜토리얼", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Contents", "혼자서 배경스토리를 즐기며 연습할 수 있습니다.", true);
		goBTN = AcUIButton.EventClick(base.gameObject, "BTN_ModePractice", new Callback(this.OnClickPractice), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Name", "전투 훈련", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Contents", "AI를 상대로 기초적인 전투 기술을 연마할 수 있습니다.", true);
		goBTN = AcUIButton.EventClick(base.gameObject, "BTN_ModeSingle", new Callback(this.OnClickSingle), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Name", "싱글대전", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Contents", "AI와 함께 마음 편히 연습해보세요.(업적, 실험일지 조건 달성 불가능)", true);
		goBTN = AcUIButton.EventClick(base.gameObject, "BTN_ModePrivate", new Callback(this.OnClickPrivate), AcE_SOUND_FX_TYPE.UI_BTN);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Name", "비공개대전", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(goBTN, "Label_Contents", "친구들과 우정파괴 게임을 진행합니다(업적, 실험일지 조건 달성 불가능)", true);
		// The title and subtitle labels sit on the scene root rather than on any button.
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Title", "훈련장", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_SubTitle", "(실험일지 조건 달성 불가능)", true);
	}

	private void Start()
	{
	}

	public override void _ChangeScene(AcE_UI_PART partType)
	{
	}

	public override void _CloseScene()
	{
	}

	public override bool _OnBack()
	{
		return false;
	}

	private void OnClickBack()
	{
		// The back button switches the UI manager to the lobby scene with no part selected.
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
	}

	private void OnClickTutorial()
	{
	}

	private void OnClickPractice()
	{
	}

	private void OnClickSingle()
	{
	}

	private void OnClickPrivate()
	{
	}
}
