/*
 * Shows the end-of-match screen for a spectator: opening the panel ends play mode, stops skill
 * sounds, closes other panels and asks the socket for the final battle status. The reply picks a
 * win or draw look depending on whether any character has rank 1, and the animator is started in
 * every case, even when the reply is null. The status list is kept so OnClickEnd can pass it on to
 * the result screen.
 */
using System.Collections.Generic;

using BlackSurvival.Model;

public class Observer_EndEffect : Ingame_Panel<Observer_EndEffect> {

	public UnityEngine.Texture2D win;
	public UnityEngine.Texture2D draw;

	public UnityEngine.Animator anim;

	public UITexture result_texture;
	public UITexture pic;
	public UILabel char_subjecCode;

	public UILabel message; //우승 캐릭명 밑
	public UILabel result_message;
	public UITexture button;
	private EndGameAnimation endGameAnimation;
	

	private List<FieldCharacterStatus> fieldCharacterStatus;
	private bool isClickedBtnEnd;

	public bool EnabledButton { get { return button.gameObject.activeSelf; } }
	public List<FieldCharacterStatus> FieldCharacterStatus { get { return fieldCharacterStatus; } set { fieldCharacterStatus = value; } }
	
	protected override void _Awake() {
		base.SetOption( 
			Options.ALL_ANIMATION_END
		  | Options.LEVEL1);
		endGameAnimation = GetComponent<EndGameAnimation>();

	}

	protected override void OnOpen() {
		EffectStart();
	}

	public void EffectStart() {
		char_subjecCode.text = string.Empty;
		message.text = LocalizationDB.Dynamic("튜토리얼 우승");
		//게임 종료
		AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
		AcSingleton<AcSoundManager>.Instance.StopSkillEffect();
		AcSingleton<IngamePanelManager>.Instance.closeAll();
		
		// The callback may arrive later; until then fieldCharacterStatus keeps its previous value.
		Ingame_Socket.Instance.BattleStatusObserver((result) => {
			if(result != null && result.fieldCharacterStatus != null) {
				fieldCharacterStatus = result.fieldCharacterStatus;

				FieldCharacterStatus winner = result.fieldCharacterStatus.Find((x) => x.rank == 1);
				// No rank 1 entry is shown as the draw result where all characters died.
				if(winner == null) {
					result_texture.mainTexture = draw;
					pic.mainTexture = GameDB.monster.GetProfileTexture(9);//보로스로 골라주기
					result_message.text = LocalizationDB.Dynamic("모든 실험체가 사망하였습니다.");

				} else {
					result_texture.mainTexture = win;
					pic.mainTexture = GameDB.character.GetSkinProfileTexture(winner.characterSkinType);
					CharacterClassData cData = GameDB.character.FindClassDataBySkinType(winner.characterSkinType);
					// Falls back to "???" when no class matches the winner's skin type.
					char_subjecCode.text = cData == null ? "???" : cData.Code;
					result_message.text = LocalizationDB.Dynamic("실험체가 생존에 성공하였습니다.");

				}

			}
			anim.SetBool("Start", true);
		});
	}

	public void OnBackKey() {
		endGameAnimation.tvoff();
	}

	public void OnClickEnd() {
		// Blocks repeated clicks from closing and opening the panels more than once.
		if(isClickedBtnEnd) {
			return;
		}
		isClickedBtnEnd = true;
		AcLogger.Log("OnClickEnd");
		AcSingleton<IngamePanelManager>.Instance.closePanel(this);
		AcSingleton<IngamePanelManager>.Instance.openPanel(Observer_Result.inst);
		Ingame_Result_Players.inst.UpdatePlayerStatusObserver(fieldCharacterStatus);
		Observer_Result.inst.Show();
	}
}
