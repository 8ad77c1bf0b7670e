/*
 * Drives the main in-game HUD panel, turning game-model updates into labels, progress bars, tweens
 * and button states. _Awake looks up every widget by hierarchy path, and OnInit fills the display
 * from the player model and subscribes to Ingame.inst.eventManager; _OnDestroy removes those
 * handlers. Click handlers check game status, the search collider and the ActiveAction flag, then
 * forward the request to Ingame_Socket, or run a local path when no socket exists (scenario action
 * stacks, local give-up). Shared state includes the six-slot InventoryItems array mirrored into
 * the InventoryInfo slot views, the battle fields (isBattleStatus, attackTargetInfo, the weapon
 * types) and coroutines that ease bars toward target percentages. _Awake must run before OnInit,
 * because OnInit uses the fields it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BlackSurvival.Model;
using Scenario;

/// <summary>
/// Other classes reach this panel through Ingame_Panel&lt;Ingame_Basic&gt;.inst, as CheckNoMove and
/// OnUseFieldSkill do, so only one live instance is expected.
/// </summary>
public class Ingame_Basic: Ingame_Panel<Ingame_Basic>
{
	//////////////// 메인 패널 공통 /////////////////
	private UIPanel			BasicPanel;
	private Transform		trBasicPanel;
	//14.01.09 interface수정
	private UIWidget		InfoCommand;
	/// <summary>
	/// Time box that StartFakeTimer shows on its first tick and hides once the fake count reaches
	/// zero.
	/// </summary>
	private GameObject		objLeftTime;
	//////////////// 캐릭터 채팅목록 /////////////////
	private ActionLogUI	actionLogUI;
    //////////////// 캐릭터 생존자 수 /////////////////
	private UILabel		aliveCount;
    //////////////// 이동 쿨다운 /////////////////
	public ButtonCoolDownControl moveButtonCoolDown;

	//////////////// 캐릭터 검색 핸들러 /////////////////
	private GameObject		searchCollider;

	//////////////// 회상 갯수 /////////////////
	private GameObject remember_box_obj;
	/// <summary>
	/// Shows how many remember entries are available; SetRememberButton caps the displayed number
	/// at 4.
	/// </summary>
	private UILabel remember_count_label;


	//14.01.09 interface수정
	public	 UIWidget		InfoStatus;
	public TweenAlpha InfoStatusTween;
	/// <summary>
	/// Assigned in InitStatus from the hierarchy, which replaces any value set on the public field;
	/// motion, trigger and health-speed calls all go to it.
	/// </summary>
	public SkinRenderer		myCharacter;	//SPUM 스킨 렌더러

	//////////////// 캐릭터 레벨 /////////////////
	private UIProgressBar	ExpProgress;

	//////////////// 무기별 숙련도 /////////////////
	private	UILabel			lbAttackValue;
	private UILabel			lbDefenseValue;
	private UISprite 		sprMasteryType;
	private MasteryUI		masteryUI;
	private UIProgressBar 	masteryExpProgress;
	private UISprite 		sprMasteryMark;
	//14.01.09 interface수정
	private UILabel			lbLevel;

	//////////////// 스탯 페인 /////////////////
	private	UILabel			lbHealthValue;
	private UILabel			lbStaminaValue;
	private UISprite		sprHealthBar;
	private UISprite		sprStaminaBar;
	private UIProgressBar	HealthProgress;
	private UIProgressBar	StaminaProgress;
	/// <summary>
	/// Each stat has a main bar and a "Result" bar; the easing coroutines move one bar while the
	/// other jumps straight to the target, giving a trailing damage or heal strip.
	/// </summary>
	private UIProgressBar	HealthResultProgress;
	private UIProgressBar	StaminaResultProgress;

	/// <summary>
	/// Holds the last value passed to SetHealth, clamped to the max; UpdateInfo reapplies it when
	/// only the max changes.
	/// </summary>
	private float			CurrentHealthPoint;			// 현재 체력수치
	private float			CurrentStaminaPoint;		// 현재 스테미너수치
	private float			totalMaxHealthPoint;		// 최대 체력수치
	private float			MaxStaminaPoint;			// 최대 스테미너수치

	/// <summary>
	/// Truncated integer totals kept so RemoveStimulant can subtract from the last shown values
	/// without asking the model.
	/// </summary>
	private int				CharTotalAttack;
	private int				CharTotalDefense;

	//////////////// 특성 ////////////////
	private SkillData			passiveSkillData;
	private SkillData			fieldSkillData;
	private SkillData		combatSkillData;
	/// <summary>
	/// Used by OnUsePotential; OnChangeSkillButton replaces it when the potential skill changes.
	/// </summary>
	private SkillData			potentialData;
	private string				PassiveSkillName = "";
	private string				FieldSkillName = "";

	private UISprite sirenIcon;
	//////////////// 스킬 이펙트 /////////////////
	private SkillEffectManager skillEffectManager;


	//14.01.09 interface수정
	private Transform CombatCommand;
	private TweenAlpha CombatCommandTween;
	public SkillButton combatSkillButton;
	public GameObject FirstAttackBtn;
	private	UILabel			lbFirstAttackBtn;
	private UISprite     FirstAttackBtnIcon;

	private GameObject SecondAttackBtn;
	private UILabel      lbSecondAttackBtn;
	private UISprite      SecondAttackBtnIcon;

	private GameObject RunAwayBtn;
	private	UILabel			lbRunAwayBtn;
	private UISprite		sprRunAwayIcon;

	/// <summary>
	/// Set by ReplaceAttackButtons to the player's equipped-familiarity weapon type and sent with
	/// the first attack button's request.
	/// </summary>
	private AcE_WEAPON_TYPE firstWeaponType;
	/// <summary>
	/// ReplaceAttackButtons always sets this to NONE, which hides the second attack button.
	/// </summary>
	private AcE_WEAPON_TYPE secondWeaponType;

	//14.01.09 interface수정
	private Transform FieldCommand;
	private TweenAlpha FieldCommandTween;

	/// <summary>
	/// Field skill button; fieldSkillData must be non-null before SetActiveFieldBtn shows it.
	/// </summary>
	private SkillButton fieldSkillButton;
	public SkillButton potentialButton;

	private UILabel lbCurrentPlace;

	private UISprite sprStanceIcon;

	public GameObject FieldBtn1;
	public GameObject FieldBtn2;

	private UISprite restButton;
	/// <summary>
	/// Disabled by DisableRestButton for one specific field status skill, which makes the rest
	/// button unclickable alongside the grayed sprite.
	/// </summary>
	private UnityEngine.BoxCollider2D restCollider;

	private GameObject FieldBtn3;

	//인벤토리 상태 이미지
	private UISprite quickBtnState_sprite;

	/// <summary>
	/// Parent of the quick-inventory and remember buttons; hidden for the scenario tutorial by
	/// InitButtons.
	/// </summary>
	private GameObject quick_and_remember_parent_obj;

	/// <summary>
	/// Blocks repeated battle commands: OnUseCombatSkill, OnClickAttack1, OnClickAttack2 and
	/// OnClickRunAway set it to true and return early while it is true, so it stays set until a
	/// caller passes false to SetActiveAction.
	/// </summary>
	private bool ActiveAction = false;

	/// <summary>
	/// Anchors repositioned by ChangeAnchors; each one is matched by its AnchorType string.
	/// </summary>
	public LobbyCustomAnchor[] customAnchors;

	//////////////// 팀 모드 /////////////////
	private GameObject teamBuff;
	private UILabel teamBuffDesc;
	private UILabel teamBuffAtkDesc;
	private UILabel teamBuffDefDesc;
	private UILabel teamDesc;
	private TeamScore teamScore;
	private GameObject tagSlayer;
	private GameObject teamView;
	private GameObject navigatorView;
	private UISprite teamViewButton;
	private UISprite navigatorViewButton;

	//////////////// 전투 /////////////////
	private BattleUserInfo attackTargetInfo;
	/// <summary>
	/// Handle to the running CheckNoMove coroutine so StopCheckMove can stop it before a new one
	/// starts.
	/// </summary>
	private IEnumerator coCheckMove;
	/// <summary>
	/// True while the combat command set is shown; IsReadySearch reports false while it is set,
	/// which blocks item, chat, alive-list and remember clicks.
	/// </summary>
	private bool isBattleStatus;

	/// <summary>
	/// Slot item picked in OnClickHaveItem, read there for the popup or the quick use.
	/// </summary>
	private FieldItem selectedHaveItem;

	/// <summary>
	/// Applies fixed per-widget anchor values when the user config reports a display cutout; with
	/// no cutout nothing changes. Anchors with a null entry or an AnchorType not listed in the
	/// switch are left as they are.
	/// </summary>
	private void ChangeAnchors()
	{
		if (AcSingleton<AcUserConfig>.Instance.GetDisplayCutout() == true)
		{
			// A null array means the inspector list was never filled; this is logged as an error
			// and no anchor is touched.
			if (customAnchors == null)
			{
				AcLogger.LogError("[Ingame_Basic.ChangeAnchors] customAnchors is null");
				return;
			}

			//기기 별 커스텀 앵커
			foreach (var anchor in customAnchors)
			{
				if (anchor == null)
					continue;

				// The match is exact and case-sensitive, so for example "invenSlot1" and
				// "Inventory" are separate cases; most cases pass two ratios and two offsets to
				// SetAnchor.
				switch (anchor.AnchorType)
				{
					//인벤토리
					case "Inventory":
						anchor.SetAnchor(1, 1, -250, -150);
						break;
					//특성
					case "PotentialButton":
						anchor.SetAnchor(1, 1, 137, 252);
						break;
					//스킬
					case "SkillButton":
						anchor.SetAnchor(1, 1, -7, 108);
						break;
					//이동
					case "MoveButton":
						anchor.SetAnchor(1, 1, 283, 398);
						break;
					case "RestButton":
						anchor.SetAnchor(1, 1, 137, 252);
						break;
					case "StanceButton":
						anchor.SetAnchor(1, 1, 283, 398);
						break;
					//시나리오 전투 커맨드 버튼
					case "CombatCommand":
						anchor.SetAnchor(1, 1, -251, -149);
						break;

					//액션로그
					case "ActionLog":
						// The action log is the one entry that uses the eight-argument SetAnchor
						// form.
						anchor.SetAnchor(0.5f, 0.5f, 0, 0, -50, 50, 80, 180);
						break;
					//단축이동
					case "TreetNavigator":
						anchor.SetAnchor(0, 0, 170, 270);
						break;
					//팀원보기버튼
					case "Btn_Team":
						anchor.SetAnchor(0, 0, -396, -266);
						break;
					//내비게이터
					case "Btn_Navi":
						anchor.SetAnchor(0, 0, -510, -398);
						break;
					//팀원보기 패널
					case "TeamPlayers":
						anchor.SetAnchor(0, 0, -156, -1);
						break;

					case "CharacterStatus":
						anchor.SetAnchor(0, 0, 660, 760);
						break;

					case "StatusIcon":
						anchor.SetAnchor(0, 0, 768, 868);
						break;

					case "Rest_HP":
						anchor.SetAnchor(0, 0, 161, 261);
						break;

					case "Rest_ST":
						anchor.SetAnchor(0, 0, 158, 258);
						break;

					case "Exhaust":
						anchor.SetAnchor(0, 0, -165, 265);
						break;

					case "StatAtkArrow":
						anchor.SetAnchor(0, 0, 147, 169);
						break;

					case "StatAtkLight":
						anchor.SetAnchor(0, 0, 143, 201);
						break;

					case "StatDfnArrow":
						anchor.SetAnchor(0, 0, 201, 213);
						break;

					case "StatDfnLight":
						anchor.SetAnchor(0, 0, 208, 266);
						break;

					case "StatTwinkle":
						anchor.SetAnchor(0, 0, 165, 239);
						break;

					case "LevelUp":
						anchor.SetAnchor(0, 0, 122, 378);
						break;

					case "ProfileObject":
						anchor.SetAnchor(0, 0, -726, -626);
						break;

					case "AliveList":
						anchor.SetAnchor(0, 0, 560, 860);
						break;

					case "Chatting":
						anchor.SetAnchor(0, 0, 660, 760);
						break;

					case "EventEffect":
						anchor.SetAnchor(0, 0, 215, 355);
						break;

					case "SkinShare_Share":
						anchor.SetAnchor(0, 0, 88, 158);
						break;

					case "SkinShare_Capture":
						anchor.SetAnchor(0, 0, 88, 158);
						break;

					case "invenSlot1":
						anchor.SetAnchor(1, 1, 363, 464);
						break;

					case "invenSlot2":
						anchor.SetAnchor(1, 1, 310, 410);
						break;

					case "makeItemSlot":
						anchor.SetAnchor(0, 0, -46, 60);
						break;

					case "makeItemCreate":
						anchor.SetAnchor(0, 0, -325, -225);
						break;

					case "naviOpen":
						anchor.SetAnchor(0, 0, -235, -185);
						break;

					case "naviClose":
						anchor.SetAnchor(0, 0, 431, 531);
						break;

					case "hotWater":
						anchor.SetAnchor(0, 0, 158, 258);
						break;

					case "naviInfo":
						anchor.SetAnchor(0, 0, -387, -287);
						break;

					case "battleAttack":
						anchor.SetAnchor(1, 1, -104, -4);
						break;

					case "corpseGet":
						anchor.SetAnchor(0, 0, 378, 478);
						break;

					case "corpseItem":
						anchor.SetAnchor(0, 0, 386, 486);
						break;

					case "stat":
						anchor.SetAnchor(0, 0, -404, 304);
						break;

					case "fieldBtn":
						anchor.SetAnchor(1, 1, 313, 413);
						break;

					case "navi":
						anchor.SetAnchor(0, 0, -423, -323);
						break;

					case "mastery":
						anchor.SetAnchor(0, 0, -328, 228);
						break;

					case "hp":
						anchor.SetAnchor(0, 0, -377, 277);
						break;

					case "sta":
						anchor.SetAnchor(0, 0, -244, -144);
						break;

					case "weapon":
						anchor.SetAnchor(0, 0, -430, -330);
						break;

					case "wound":
						anchor.SetAnchor(1, 1, 80, 180);
						break;

					case "fullInven":
						anchor.SetAnchor(1, 1, 85, 185);
						break;

					case "invenCenter":
						anchor.SetAnchor(1, 1, 414, 514);
						break;

					case "naviEn":
						anchor.SetAnchor(0, 0, -347, -247);
						break;

					case "naviKo":
						anchor.SetAnchor(0, 0, -396, -296);
						break;
					case "make":
						anchor.SetAnchor(0, 0, 176, 276);
						break;

					case "WarningWeaponMastery":
						anchor.SetAnchor(0, 0, -244, -144);
						break;
				}
			}
		}
	}

	//////////////// 캐릭터 액션 /////////////////
	public void PlayMotion(string ClipName)
	{
		// Also subscribed to OnAnimationUpdate, so model-driven and local calls such as PlayExp's
		// "E_success" reach the same renderer.
		myCharacter.PlayMotion(ClipName);
	}

	//////////////// 캐릭터 상태 //////////
	public void SetStatus(HealthStatus _healthStatus)
	{
		// NORMAL plays at speed 1; any other status divides 1 by its enum value, so a status whose
		// underlying value is 4 gives 0.25.
		float speed = _healthStatus == HealthStatus.NORMAL ? 1.0f : 1.0f / (int) _healthStatus;
		myCharacter.UpdateHealthStatus(speed);
	}

	////////////////////////////////////Trigger//////////////////////////////////////////
	public void PlayTrigger(string triggerName)
	{
		// Subscribed to OnAnimationSetTrigger; PlayExp raises the "rest" trigger through the event
		// manager, and that call ends up here.
		myCharacter.SetTri(triggerName);
	}

	#region Init

	/// <summary>
	/// Finds and wires every widget before any event can arrive; OnInit depends on all the fields
	/// set here.
	/// </summary>
	protected override void _Awake()
	{
		// Static panel option; _StartGame opens static panels through
		// IngamePanelManager.openAllStaticPanel.
		SetOption(Options.Static);

		//////////////////////////////////////
		AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYING;
		//////////////////////////////////////
		trBasicPanel = transform;
		// BasicPanel is the UIPanel on this same transform; the Init calls below search paths
		// relative to trBasicPanel, so it must be set first.
		BasicPanel = trBasicPanel.GetComponent<UIPanel>();
		InitCommand();
		InitInventory();
		InitActionLog();
		InitStatus();
		InitFieldCommand();
		InitCombatCommand();
		// Must follow InitFieldCommand and InitCombatCommand, because it plays both command tweens
		// and toggles fieldSkillButton.
		SetBtnStatusBattle(false);
		// Subscribes the debuff-message handlers and replays effects already active on the player;
		// it reads Ingame.inst, so Ingame must already exist when this panel wakes.
		InitDebuffEffect();

		// The popup root is a sibling named "PopUp" under this panel's parent; when it is found,
		// its connected objects are set up here so later popups have them ready.
		var pPopup = this.transform.parent.Find("PopUp");

		if (pPopup != null)
		{
			PopUpControl.inst      = pPopup.GetComponent<PopUpControl>();

			//유아이 세팅 변경 때문에 팝업의 연결 오브젝트를 Awake에서 초기화 처리
			PopUpControl.inst.InitConnectObject();
		}

		// Found under "SkillEffect/SkillEffect" and initialised before OnInit gives it the
		// character skin.
		skillEffectManager = AcGameObject.FindComponent<SkillEffectManager>(transform, "SkillEffect/SkillEffect");
		skillEffectManager.Init();

		// The command overlay prefab is created only when a socket exists, that is in networked
		// play, and is parented under "UI Root/Camera" with its scale reset to one.
		if (null != Ingame_Socket.Instance)
		{
			var overlayCanvas  = UnityEngine.Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("PanelCommandOverlay"));
			overlayCanvas.transform.SetParent(GameObject.Find("UI Root/Camera").transform);
			overlayCanvas.transform.localScale = Vector3.one;
		}

		// Runs last so the cutout offsets apply after all widgets are wired.
		ChangeAnchors();
	} //Awake

	protected override void OnOpened()
	{
		// The status-icon panel may not exist yet; when it does, reopening this panel makes it
		// reposition.
		if (MonoBehaviourInstance<PanelStatusIcon>.inst != null)
		{
			MonoBehaviourInstance<PanelStatusIcon>.inst.Reposition();
		}
	}

	/// <summary>
	/// Looks up the top info bar: timer, place label, chat, alive list, emoji, siren icon and the
	/// team-mode widgets, and binds their click callbacks.
	/// </summary>
	private void InitCommand()
	{
		InfoCommand = trBasicPanel.Find("InfoCommand").GetComponent<UIWidget>();
		objLeftTime = trBasicPanel.Find("InfoCommand/LeftTime").gameObject;
		// TimeLeft is declared in the timer region; ShowTime, SetTimer and the fake timer all
		// write this label.
		TimeLeft = trBasicPanel.Find("InfoCommand/LeftTime/Label_Time").GetComponent<UILabel>();

		trBasicPanel.Find("InfoCommand/Buttons/Btn_Chat").GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClickChat));
		trBasicPanel.Find("InfoCommand/Buttons/Btn_Alive").GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClickAliveList));

		aliveCount = trBasicPanel.Find("InfoCommand/Buttons/Btn_Alive/label").GetComponent<UILabel>();

		searchCollider = trBasicPanel.Find("SearchCollider").gameObject;
		sirenIcon      = AcGameObject.FindComponent<UISprite>(InfoCommand.transform, "LeftTime/SrirenIcon");

		// The emoji lambda resolves Ingame_Emoji.inst at click time, so that panel only has to
		// exist when the button is pressed.
		trBasicPanel.Find("InfoCommand/Buttons/Emoji/Btn_Emoji").GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(() => { MonoBehaviourInstance<Ingame_Emoji>.inst.OpenSelectEmoji(); }));

		teamScore      = AcGameObject.FindComponent<TeamScore>(trBasicPanel, "TeamScore");
		teamBuff       = transform.Find("TeamBuff").gameObject;
		teamBuffDesc    = AcGameObject.FindComponent<UILabel>(teamBuff.transform, "desc");
		teamBuffAtkDesc = AcGameObject.FindComponent<UILabel>(teamBuff.transform, "atk/desc");
		teamBuffDefDesc = AcGameObject.FindComponent<UILabel>(teamBuff.transform, "def/desc");
		teamDesc       = AcGameObject.FindComponent<UILabel>(trBasicPanel, "TeamDesc/desc");
		tagSlayer      = transform.Find("TeamTagSlayer").gameObject;

        // teamView and navigatorView share the same screen area; SetButtonTeamNavi shows exactly
        // one of them.
        teamView = trBasicPanel.Find("TeamPlayers").gameObject;
		navigatorView = trBasicPanel.Find("TreetNavigator").gameObject;

		teamViewButton      = AcGameObject.FindComponent<UISprite>(trBasicPanel, "InfoCommand/Btn_Team");
		teamViewButton.GetComponent<ArchTweenButton>()
			.SetClickCallback(new EventDelegate(OnClickTeamPlayers));

		navigatorViewButton = AcGameObject.FindComponent<UISprite>(trBasicPanel, "InfoCommand/Btn_Navi");
		navigatorViewButton.GetComponent<ArchTweenButton>()
			.SetClickCallback(new EventDelegate(OnClickNavigator));
	}

	/// <summary>
	/// Finds the character status widgets: profile renderer, level, experience, attack and defense,
	/// mastery, and the health and stamina bar pairs.
	/// </summary>
	private void InitStatus()
	{
		InfoStatus				= trBasicPanel.Find("CharacterStatus").GetComponent<UIWidget>();
		InfoStatusTween			= trBasicPanel.Find("CharacterStatus").GetComponent<TweenAlpha>();

		myCharacter				= trBasicPanel.Find("ProfileObject/Container/SkinRenderer").GetComponent<SkinRenderer>();

		lbLevel					= trBasicPanel.Find("CharacterStatus/Container/LevelObject/Label_Level").GetComponent<UILabel>();
		ExpProgress				= trBasicPanel.Find("CharacterStatus/Container/ExpObject").GetComponent<UIProgressBar>();

		lbAttackValue			= trBasicPanel.Find("CharacterStatus/Container/StatBox/Label_AtkPoint").GetComponent<UILabel>();
		lbDefenseValue			= trBasicPanel.Find("CharacterStatus/Container/StatBox/Label_DfnPoint").GetComponent<UILabel>();

		sprMasteryType			= trBasicPanel.Find("CharacterStatus/Container/MasteryBox/Bg_MasteryType/Spr_MasteryType").GetComponent<UISprite>();
		masteryUI				= trBasicPanel.Find("CharacterStatus/Container/MasteryBox/Obj_Rank").GetComponent<MasteryUI>();
		masteryExpProgress		= trBasicPanel.Find("CharacterStatus/Container/MasteryBox/Obj_MasteryExp").GetComponent<UIProgressBar>();

		lbHealthValue			= trBasicPanel.Find("CharacterStatus/Container/HealthObject/Label_Point").GetComponent<UILabel>();
		lbStaminaValue			= trBasicPanel.Find("CharacterStatus/Container/StaminaObject/Label_Point").GetComponent<UILabel>();
		sprHealthBar			= trBasicPanel.Find("CharacterStatus/Container/HealthObject/Health").GetComponent<UISprite>();
		sprStaminaBar			= trBasicPanel.Find("CharacterStatus/Container/StaminaObject/Stamina").GetComponent<UISprite>();

		// The parent objects carry the main progress bars; the "HealthResult" and "StaminaResult"
		// children are the trailing bars used by the easing coroutines.
		HealthProgress			= trBasicPanel.Find("CharacterStatus/Container/HealthObject").GetComponent<UIProgressBar>();
		StaminaProgress			= trBasicPanel.Find("CharacterStatus/Container/StaminaObject").GetComponent<UIProgressBar>();
		HealthResultProgress	= trBasicPanel.Find("CharacterStatus/Container/HealthObject/HealthResult").GetComponent<UIProgressBar>();
		StaminaResultProgress	= trBasicPanel.Find("CharacterStatus/Container/StaminaObject/StaminaResult").GetComponent<UIProgressBar>();
	}

	/// <summary>
	/// Binds the field command set: Button_01 moves, Button_02 rests, Button_03 toggles stance,
	/// plus the field skill, potential, remember and inventory-type buttons.
	/// </summary>
	private void InitFieldCommand()
	{
		FieldCommand			= trBasicPanel.Find("FieldCommand");
		FieldCommandTween		= FieldCommand.GetComponent<TweenAlpha>();
		fieldSkillButton		= FieldCommand.Find("Skill").GetComponent<SkillButton>();
		potentialButton			= FieldCommand.Find("Potential").GetComponent<SkillButton>();

		FieldBtn1				= FieldCommand.Find("Button_01").gameObject;
		FieldBtn1.GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClickMoveBtn));

		FieldBtn2 = FieldCommand.Find("Button_02").gameObject;
		FieldBtn2.GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClickRestBtn));
		restButton = FieldBtn2.GetComponent<UISprite>();
		// Kept separately so DisableRestButton and EnableRestButton can switch clicks off and on
		// without touching the button script.
		restCollider = FieldBtn2.GetComponent<UnityEngine.BoxCollider2D>();


		FieldBtn3 = FieldCommand.Find("Button_03").gameObject;
		FieldBtn3.GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClickChangeStanceBtn));

		sprStanceIcon			= FieldBtn3.transform.Find("Spr_Icon").GetComponent<UISprite>();
		lbCurrentPlace			= trBasicPanel.Find("InfoCommand/LeftTime/Label_Place").GetComponent<UILabel>();

		////////////////////////////////회상버튼과, 빠른 인벤토리 버튼 초기화

		//탑재되는 오브젝트
		quick_and_remember_parent_obj = FieldCommand.Find("Buttons").gameObject;

		//회상 버튼
		remember_box_obj   = quick_and_remember_parent_obj.transform.Find("Button_Remember").gameObject;
		// Count label inside the remember button; SetRememberButton hides it whenever the button
		// is disabled.
		remember_count_label = AcGameObject.FindComponent<UILabel>(remember_box_obj.transform, "Remember_Count");
		remember_box_obj.GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(OnClickRememberButton));

		//인벤토리 타입 바꾸기 버튼
		ArchTweenButton rotate_btn    = quick_and_remember_parent_obj.transform.Find("Button_Quick").GetComponent<ArchTweenButton>();
		// Resolves InventoryRotate.inst at click time and asks it to switch the inventory type.
		rotate_btn.SetClickCallback(new EventDelegate( () => {MonoBehaviourInstance<InventoryRotate>.inst.PowerChangeInventoryType(); }));
		quickBtnState_sprite = rotate_btn.transform.Find("Sprite_State").GetComponent<UISprite>();

		UILabel rotate_btn_label = rotate_btn.transform.Find("Label").GetComponent<UILabel>();
		// Label text comes from the localization key "change_inven/label" rather than from the
		// prefab.
		rotate_btn_label.text = LocalizationDB.Dynamic("change_inven/label");
	}
	#endregion

	//////////////// 초기화 /////////////////
	protected override void OnInit()
	{
		AcSingleton<IngamePanelManager>.Instance.deactiveAllPopupPanel();

		//안드로이드 백키 상태 초기화 설정
		AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;

		MonoBehaviourInstance<InventoryRotate>.Instance.SetRotateStatus(true);

		// Starts with the siren grayed and the remember button disabled with a count of 0 until
		// real data arrives.
		sirenIcon.GrayScale(true);
		SetRememberButton(false, 0);

		if (Ingame.inst.player.fieldCharacter != null && !AcSingleton<AcTutorialManager>.Instance.isTutorial)
		{
			// initInventoryItems must run before UpdateInventory, because SetItem writes into
			// InventoryItems by index.
			this.initInventoryItems(Ingame.inst.player.inventory.capacity);
			UpdateInventory(Ingame.inst.player.inventory);
		}


		// Stops lantern and attack effects that may still be running when the panel is initialised
		// again.
		if (Ingame_Panel<EffectManager>.inst != null)
		{
				Ingame_Panel<EffectManager>.inst.StopLantern();
				Ingame_Panel<EffectManager>.inst.StopAttackEffect();
		}
		if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst != null)
		{
			MonoBehaviourInstance<Ingame_TreeNavigator>.inst.Init();
		}

		if (Ingame.inst.player.fieldCharacter != null && !AcSingleton<AcTutorialManager>.Instance.isTutorial)
		{
			// Same guard as above: the slot array is built once more, then equipment mastery,
			// profile, stats, skills and the health-based animation speed are applied from the
			// field character.
			this.initInventoryItems(Ingame.inst.player.inventory.capacity);
			UpdateInventory(Ingame.inst.player.inventory);
			UpdateEquipments(Ingame.inst.player.equipments);

			InitFieldCharacter(Ingame.inst.player.fieldCharacter);
			skillEffectManager.SetCharacter(Ingame.inst.player.fieldCharacter.activeCharacterSkinType);
			SetStatus(Ingame.inst.player.fieldCharacter.characterHealthStatus);
		}

		// The alive count is shown once here; later changes come through SetAliveCount from
		// outside this panel.
		SetAliveCount(Ingame.inst.game.GetAliveCount());
		// Each handler added here has a matching removal in _OnDestroy.
		Ingame.inst.eventManager.OnEquipmentsUpdated  += this.UpdateEquipments;
		Ingame.inst.eventManager.OnUpdateInventory    += this.UpdateInventory;
		Ingame.inst.eventManager.OnUpdateCharacterHealth += this.OnUpdateCharacterHealth;
		Ingame.inst.eventManager.OnUpdateCharacterStamina += this.OnUpdateCharacterStamina;
		Ingame.inst.eventManager.OnUpdateCharacterLevelAndExp += this.OnUpdateCharacterLevelAndExp;
		Ingame.inst.eventManager.OnUpdateCharacterStance  += this.UpdateCharacterStance;
		Ingame.inst.eventManager.OnUpdateBattleAbility    += this.UpdateBattleAbility;
		Ingame.inst.eventManager.OnUpdateSkillStatus      += this.OnUpdateSkillStatus;
		Ingame.inst.eventManager.OnStartSkillCooltime     += this.OnStartButtonCooltime;
		Ingame.inst.eventManager.OnChangeSkillButton      += this.OnChangeSkillButton;
		Ingame.inst.eventManager.OnUseItem                += this.ResultUseItem;
		Ingame.inst.eventManager.OnUpdateBattle           += this.ReplaceAttackButtons;
		Ingame.inst.eventManager.OnUpdateEquipFamiliarity += this.SetFamiliarity;
		Ingame.inst.eventManager.OnFieldStatusActivated   += this.DisableRestButton;
		Ingame.inst.eventManager.OnFieldStatusDeactivated += this.EnableRestButton;
		Ingame.inst.eventManager.OnFieldEffectForceDeactivated += this.EnableForceRestButton;
	    Ingame.inst.eventManager.OnStatusEffectActivated  += this.OnDisableBtn;
		Ingame.inst.eventManager.OnStatusEffectDeactivated += this.OnEnableBtn;
		Ingame.inst.eventManager.OnUpdateHealthStatus     += this.SetStatus;
		Ingame.inst.eventManager.OnAnimationUpdate        += this.PlayMotion;
		Ingame.inst.eventManager.OnAnimationSetTrigger    += this.PlayTrigger;
		Ingame.inst.eventManager.OnEnemyUpdated           += this.SetSlayer;

		teamDesc.text = "";

		// Team mode shows the team-view button; solo scenario tutorials also hide the quick and
		// remember buttons.
		InitButtons(Ingame.inst.game.PlayMode);
        if(PlayModeExtension.IsTeamMode(Ingame.inst.game.PlayMode))
        {
            SetSlayer();

            SetButtonTeamNavi(true);
			var teamContext = Ingame.inst.game.Casting<TeamGameContext>();
			if (teamContext != null)
			{
				teamScore.gameObject.SetActive(true);

				// Passes both team numbers, the fixed value 20 and both current scores.
				teamScore.Init(
					(TeamNumber)teamContext.GetTeamNumber(),
					(TeamNumber)teamContext.GetOtherTeamNumber(),
					20,
					teamContext.GetMyTeamScore(),
					teamContext.GetOtherTeamScore());
				//팀원 인벤토리 세팅
				MonoBehaviourInstance<PanelAllTeamPlayers>.inst.UpdateTeamInventory(teamContext.GetTeamInventory());
			}
		}
		else
        {
			// Solo play hides the score, slayer tag and navigator button, and
			// SetButtonTeamNavi(false) leaves the navigator view active.
			teamScore.gameObject.SetActive(false);
			SetButtonTeamNavi(false);
			tagSlayer.SetActive(false);
			navigatorViewButton.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Guarded by the Ingame.inst check because the game object may be destroyed before this panel;
	/// besides the OnInit handlers it also removes the six debuff handlers that InitDebuffEffect
	/// added in _Awake.
	/// </summary>
	protected override void _OnDestroy()
	{
		if(Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnEquipmentsUpdated  -= this.UpdateEquipments;
			Ingame.inst.eventManager.OnUpdateInventory    -= this.UpdateInventory;
			Ingame.inst.eventManager.OnUpdateCharacterLevelAndExp -= this.OnUpdateCharacterLevelAndExp;
			Ingame.inst.eventManager.OnUpdateCharacterHealth -= this.OnUpdateCharacterHealth;
			Ingame.inst.eventManager.OnUpdateCharacterStamina -= this.OnUpdateCharacterStamina;
			Ingame.inst.eventManager.OnUpdateCharacterStance -= this.UpdateCharacterStance;
			Ingame.inst.eventManager.OnUpdateBattleAbility -= this.UpdateBattleAbility;
			Ingame.inst.eventManager.OnStartSkillCooltime -= this.OnStartButtonCooltime;
			Ingame.inst.eventManager.OnUpdateSkillStatus  -= this.OnUpdateSkillStatus;
			Ingame.inst.eventManager.OnChangeSkillButton  -= this.OnChangeSkillButton;
			Ingame.inst.eventManager.OnUseItem            -= this.ResultUseItem;
			Ingame.inst.eventManager.OnUpdateBattle       -= this.ReplaceAttackButtons;
			Ingame.inst.eventManager.OnUpdateEquipFamiliarity -= this.SetFamiliarity;
			Ingame.inst.eventManager.OnFieldStatusActivated   -= this.DisableRestButton;
			Ingame.inst.eventManager.OnFieldStatusDeactivated   -= this.EnableRestButton;
			Ingame.inst.eventManager.OnStatusEffectActivated  -= this.OnDisableBtn;
			Ingame.inst.eventManager.OnStatusEffectDeactivated -= this.OnEnableBtn;
			Ingame.inst.eventManager.OnFieldEffectForceDeactivated -= this.EnableForceRestButton;
			Ingame.inst.eventManager.OnUpdateHealthStatus -= this.SetStatus;
			Ingame.inst.eventManager.OnAnimationUpdate    -= this.PlayMotion;
			Ingame.inst.eventManager.OnAnimationSetTrigger    -= this.PlayTrigger;
			Ingame.inst.eventManager.OnEnemyUpdated -= this.SetSlayer;
			Ingame.inst.eventManager.OnStatusEffectActivated  -= this.CheckDebugEffect;
			Ingame.inst.eventManager.OnStatusEffectDeactivated -= this.RemoveDebufMsg;
			Ingame.inst.eventManager.OnFieldStatusActivated -= this.CheckFieldDebugEffect;
			Ingame.inst.eventManager.OnFieldStatusDeactivated -= this.RemoveFieldDebufMsg;
			Ingame.inst.eventManager.OnFieldEffectForceDeactivated -= this.RemoveForceFieldDebufMsg;
			Ingame.inst.eventManager.OnResetStatus -= this.RemoveMsgAll;
		}
	}

	#region Control
	/// <summary>
	/// Team mode shows the team-view button; otherwise it is hidden, and the scenario tutorial
	/// additionally hides the quick and remember buttons.
	/// </summary>
	private void InitButtons(PlayMode mode)
	{
		if (mode.IsTeamMode())
		{
			teamViewButton.gameObject.SetActive(true);
		}
		else
		{
			teamViewButton.gameObject.SetActive(false);

			if (mode == PlayMode.SCENARIO && AcSingleton<AcTutorialManager>.Instance.isTutorial)
			{
				quick_and_remember_parent_obj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Looks up the player's own entry by nickname; a null entry leaves the slayer tag as it was.
	/// </summary>
	private void SetSlayer()
	{
		if (Ingame.inst.game.PlayMode.IsTeamMode() == true)
		{
			var info = Ingame.inst.game.GetEnemyInfomation(Ingame.inst.player.GetMyNickname());
			if (info != null)
			{
				tagSlayer.SetActive(info.isSlayer);
			}
		}
	}

	public void SetAliveCount(int aliveCount)
	{
		// The "{0}명" format key goes through LocalizationDB, which inserts the count.
		this.aliveCount.text = LocalizationDB.StringFormat("{0}명", aliveCount);
	}

	#endregion
	//////////////// 액션 로그 /////////////////
	private void InitActionLog()
	{
		// The action log widget lives at "ActionLog/ActionLog" relative to this transform.
		actionLogUI = transform.Find("ActionLog/ActionLog").GetComponent<ActionLogUI>();
	}

	//캐릭터 초기화
	public void InitFieldCharacter(BlackSurvival.Model.FieldCharacter fieldCharacter)
	{
		// Pushes the full character state through the same handlers that events use, so the first
		// display matches later updates; the health and stamina handlers get a delta of 0, which
		// they ignore.
		SetProfile(fieldCharacter.activeCharacterSkinType, fieldCharacter.activeLive2D);

		//레벨 & 경험치.
		SetLevel(fieldCharacter.characterAbility.level);
		// Queues an experience animation without a level-up; if the panel is inactive at this
		// moment, SetExpPercent drops the call.
		SetExpPercent(fieldCharacter.characterAbility.exp, false);

		//체력
		OnUpdateCharacterHealth(0, fieldCharacter.characterAbility.health, fieldCharacter.characterAbility.maxHealth);
		//기력
		OnUpdateCharacterStamina(0, fieldCharacter.characterAbility.stamina, fieldCharacter.characterAbility.maxStamina);

		UpdateBattleAbility(fieldCharacter.CharacterOffence, fieldCharacter.CharacterDefence);

		InitCharacterSpecialty();

		//무기 숙련도
		AcE_WEAPON_TYPE weaponType = Ingame.inst.player.GetEquipFamiliarity();
		// Familiarity is read for the equipped-familiarity weapon type and drives the mastery icon
		// and progress.
		float familiarity = Ingame.inst.player.fieldCharacter.GetFamiliarity(weaponType);
		SetFamiliarity(weaponType, familiarity);
	}

	/// <summary>
	/// Walks every skill context of the player and stores its data by activation type; if two
	/// contexts share a type, the later one wins. Only field, combat and potential contexts have
	/// buttons to initialise.
	/// </summary>
	public void InitCharacterSpecialty()
	{
		for (int i = 0; i < Ingame.inst.player.characterSkillContextList.Count; i++)
		{
			var ctx = Ingame.inst.player.characterSkillContextList[i];

			switch (ctx.GetActivateType())
			{
				case SkillActivateType.Passive:
					passiveSkillData = ctx.skillData;
					AcLogger.LogTrace("Ingame_Basic", "SetPassiveSkill", passiveSkillData.GetName());
					break;

				case SkillActivateType.Field:
					fieldSkillData = ctx.skillData;
					fieldSkillButton.Init(ctx);
					AcLogger.LogTrace("Ingame_Basic", "SetFieldSkill", fieldSkillData.GetName());
					break;

				case SkillActivateType.Combat:
					combatSkillData = ctx.skillData;
					combatSkillButton.Init(ctx);
					break;

				case SkillActivateType.Potential:
					potentialData = ctx.skillData;
					potentialButton.Init(ctx);
					break;

				default:
					break;
			}
			// Runs for every context, passive included, so each button's status and cooldown
			// reflect the model right after setup.
			OnUpdateSkillStatus(ctx);
		}
	}

	//인벤토리 업데이트
	public void UpdateInventory(Inventory inventory)
	{
		// SetItem rebuilds all six slots from the inventory's FieldItems list.
		SetItem(inventory.FieldItems);
	}

	//장비 업데이트.
	public void UpdateEquipments(Equipments equipments)
	{
		// The argument is only null-checked; familiarity comes from Ingame.inst.player, not from
		// the equipments passed in.
		if (equipments == null)
		{
			AcLogger.LogWarning("[Ingame.OnEquipmentsUpdated] equipments data null");
			return;
		}

		//무기 숙련도
		AcE_WEAPON_TYPE weaponType = Ingame.inst.player.GetEquipFamiliarity();
		float familiarity = Ingame.inst.player.fieldCharacter.GetFamiliarity(weaponType);
		SetFamiliarity(weaponType, familiarity);
	}

	public void UpdateCharacterStance(CharacterStance stance)
	{
		SetStance(stance);
	}

	public void OnUpdateCharacterHealth(float delta, float current, float max)
	{
		// The delta argument is ignored; SetHealth works out its own change from the previous
		// value.
		SetHealth(current, max);
	}

	public void OnUpdateCharacterStamina(float delta, float current, float max)
	{
		SetStamina(current, max);
	}

	public void OnUpdateCharacterLevelAndExp(int level, float expPercent, bool isLevelUp)
	{
		// SetLevel may hold back the label update until the experience animation reaches the
		// level-up point.
		SetLevel(level);
		SetExpPercent(expPercent, isLevelUp);
	}

	public void UpdateBattleAbility(float offence, float defence)
	{
		this.SetTotalAtkValue(offence);
		this.SetTotalDfnValue(defence);
	}

	/// <summary>
	/// For field and potential skills the stored SkillData is also replaced, so later uses send the
	/// new skill; for combat only the button changes and combatSkillData keeps its old value.
	/// </summary>
	public void OnChangeSkillButton(SkillData data, string name, string icon)
	{
		switch (data.skillActivateType)
		{
			case SkillActivateType.Field:
				fieldSkillData = data;
				FieldSkillName = name;
				fieldSkillButton.OnChangeSkillButton(name, icon);
				break;

			case SkillActivateType.Combat:
				combatSkillButton.OnChangeSkillButton(name, icon);
				break;

			case SkillActivateType.Potential:
				potentialData = data;
				potentialButton.OnChangeSkillButton(name, icon);
				break;

			default:
                break;
		}
	}

	/// <summary>
	/// Updates the button for the context's activation type and then restarts its cooldown; passive
	/// contexts match no button case but still reach OnStartButtonCooltime, whose default case
	/// ignores them.
	/// </summary>
	public void OnUpdateSkillStatus(CharacterSkillContext ctx)
	{
		if (ctx == null || ctx.skillData == null)
		{
			AcLogger.LogWarning("[Ingame_Basic.OnUpdateSkillStatus] data is null");
			return;
		}

		switch (ctx.skillData.skillActivateType)
		{
			case SkillActivateType.Field:
				fieldSkillButton.OnUpdateSkillStatus(ctx.status, ctx.CheckStatusStackType());
				break;

			case SkillActivateType.Combat:
				combatSkillButton.OnUpdateSkillStatus(ctx.status, ctx.CheckStatusStackType());
				break;

			case SkillActivateType.Potential:
				potentialButton.OnUpdateSkillStatus(ctx.status, ctx.CheckStatusStackType());
				break;
		}

		OnStartButtonCooltime(ctx.skillData, ctx.cooltime, ctx.initialCooltime, ctx.stack, ctx.maxStack);
	}

	/// <summary>
	/// Also the handler for OnStartSkillCooltime; the data's stack type goes with the time and
	/// stack counts to the button.
	/// </summary>
	private void OnStartButtonCooltime(SkillData data, float cooltime, float initCooltime, int stack, int maxStack)
	{
		if (data == null)
		{
			AcLogger.LogWarning("[Ingame_Basic.OnStartButtonCooltime] data is null");
			return;
		}
		switch (data.skillActivateType)
		{
			case SkillActivateType.Field:
				fieldSkillButton.StartCoolTime(cooltime, initCooltime, stack, maxStack, data.stackType);
				break;

			case SkillActivateType.Combat:
				combatSkillButton.StartCoolTime(cooltime, initCooltime, stack, maxStack, data.stackType);
				break;

			case SkillActivateType.Potential:
				potentialButton.StartCoolTime(cooltime, initCooltime, stack, maxStack, data.stackType);
				break;

			default:
                break;
		}
	}

	/// <summary>
	/// Searches combat, then passive, then field data by skill id; potential data is not searched,
	/// and no match logs an error and returns null.
	/// </summary>
	public SkillData GetCurrentSkillData(int skillId)
	{
		if(combatSkillData != null && combatSkillData.skillId == skillId)
		{
			return combatSkillData;
		}
		if(passiveSkillData != null && passiveSkillData.skillId == skillId)
		{
			return passiveSkillData;
		}
		if(fieldSkillData != null && fieldSkillData.skillId == skillId)
		{
			return fieldSkillData;
		}

		AcLogger.LogError("[IngameBasic.getSpecialtyDataBySpecialty] failed to find specialty data by specialty "
			+ skillId);
		return null;
	}

	//캐릭터 검색 핸들러 활성화 함수
	public void ActiveSearchCollider(bool isActiveOn)
	{
		// OnStartBattle turns this off and OnEndBattle turns it back on, so outside battle its
		// state is the interaction flag.
		searchCollider.SetActive(isActiveOn);
	}

	//전투중인지 여부를 반환한다.
	public bool IsReadySearch()
	{
		//전투중이면 false
		if (isBattleStatus == true)
		{
			return false;
		}

		// Outside battle the answer is the collider's active state; during battle it is always
		// false.
		return this.searchCollider.activeSelf;
	}

	/// <summary>
	/// Enables or disables the button script and its collider together; the count label is hidden
	/// when disabled, and counts above 4 display as "4", so 7 shows "4".
	/// </summary>
	public void SetRememberButton(bool isEnabled, int count)
	{
		remember_box_obj.GetComponent<ArchTweenButton>().isEnable(isEnabled, false);
		remember_box_obj.GetComponent<BoxCollider2D>().enabled = isEnabled;

		remember_count_label.gameObject.SetActive(isEnabled);
		if(count > 4)
		{
			remember_count_label.text = "4";
		}
		else
		{
			remember_count_label.text = count.ToString();
		}
	}


	public void SetGrayScaleAliveBtn(bool _flagGray)
	{
		// The flag is ignored; the alive-count text is simply cleared.
		this.aliveCount.text = string.Empty;
	}

	//캐릭터 정보 관련//
	//////////////// 프로필 (캐릭터) ////////////////
	public void SetProfile(int _SkinType, bool existLive2D)
	{
		// Applies the skin, then positions and flips the profile renderer from the skin's in-game
		// pivot and scale data.
		myCharacter.SetSkin(_SkinType, existLive2D, false, true);

		CharacterSkinData skinData = GameDB.character.FindSkinData(_SkinType);

		//ChracterLiveObject offset 조정
		float rotateY = skinData.p_ingameScaleX < 0 ? 180 : 0;
		// X is 512 minus the pivot X, so a pivot of 100 places the renderer at 412; a negative
		// scale X rotates it 180 degrees around Y to mirror it.
		myCharacter.transform.localPosition = new Vector3(512 - skinData.p_ingamePivotX, skinData.p_ingamePivotY);
		myCharacter.transform.localRotation = Quaternion.Euler(0 , rotateY, 0);
	}

	#region 레벨 및 경험치

	/// <summary>
	/// Highest level seen so far; lower values from a data sync never reduce it.
	/// </summary>
	private int characterLevel = 1;
	/// <summary>
	/// Stores the level and updates the label at once only at level 1 or when the label reads "?";
	/// otherwise the label waits for ShowCurrentLevel. Going from 3 to 4 with the label at "3"
	/// keeps "3" until PlayExp fills the bar and calls ShowCurrentLevel.
	/// </summary>
	public void SetLevel(int level)
	{
		//캐릭터 레벨은 높을 때만 기록. 낮은 경우는 level down 상황(data sync 상황)
		if (characterLevel < level)
		{
			characterLevel = level;
		}

		if (characterLevel == 1 || "?".Equals(lbLevel.text) )
		{
			this.ShowCurrentLevel();
		}
	}

	public void ShowCurrentLevel()
	{
		lbLevel.text = characterLevel.ToString();
	}
	#endregion

	/////////////// 캐릭터 공격력, 방어력 //////////////
	public void RemoveStimulant()
	{
		// Subtracts 10 from each stored total and redisplays, so an attack of 57 shows 47.
		this.SetTotalAtkValue(CharTotalAttack - 10);
		this.SetTotalDfnValue(CharTotalDefense - 10);
	}

	private void SetTotalAtkValue(float _Value)
	{
		// Math.Truncate rounds toward zero, so 12.9 stores 12 and -3.7 stores -3; the stored value
		// is then shown through the int overload.
		CharTotalAttack = (int)Math.Truncate(_Value);
		this.SetTotalAtkValue(CharTotalAttack);
	}

	private void SetTotalAtkValue(int _Value)
	{
		lbAttackValue.text = _Value.ToString();
	}

	public void SetTotalDfnValue(float _Value)
	{
		CharTotalDefense = (int)Math.Truncate(_Value);
		// The int cast also truncates toward zero, so the label matches the stored
		// CharTotalDefense.
		SetTotalDfnValue((int)_Value);
	}

	private void SetTotalDfnValue(int _Value)
	{
		lbDefenseValue.text = _Value.ToString();
	}

	//////////////// 무기 숙련도 /////////////////
	public void SetFamiliarity(AcE_WEAPON_TYPE weaponType, float familiarity)
	{
		// The veteran grade for the weapon type selects the mastery rank data; the rank widget is
		// given the equipped-familiarity type, while the icon and progress use the weaponType
		// passed in.
		VeteranGrade grade = (VeteranGrade)Ingame.inst.player.fieldCharacter.GetVeteranGradeByWeaponType(weaponType);
		var rankData = GameDB.battle.GetMasteryRankDataByWeaponType(weaponType, grade);
	    masteryUI.UpdateRank(rankData, Ingame.inst.player.GetEquipFamiliarity(), 0);
		sprMasteryType.spriteName = weaponType.GetIconName();
		// The progress fraction comes from the rank data's level-up percent for this familiarity
		// value.
		masteryExpProgress.value = rankData.GetLevelUpPercent(familiarity);
	}

	public void SetMasteryExpProgress(float value, float maxValue)
	{
		// Plain ratio; a maxValue of zero gives an infinite or NaN result, which goes straight to
		// the bar.
		masteryExpProgress.value = value/maxValue;
	}

	//14.01.09 interface수정
	//////////////// 캐릭터 스텟 /////////////////
	public void SetActiveStatusPanel(bool flagOn)
	{
		// A flagOn of true plays the alpha tween in reverse and false plays it forward;
		// SetActiveInventory uses the same pairing.
		if (flagOn == true)
		{
			InfoStatusTween.PlayReverse();
		}
		else
		{
			InfoStatusTween.PlayForward();
		}
	}

    /// <summary>
    /// Queue of pending experience animations, so quick successive updates play one after another
    /// instead of racing on the same bar.
    /// </summary>
    private Queue<IEnumerator> expAnimations = new Queue<IEnumerator>();
    private bool isPlayingExp;

    /// <summary>
    /// Queues one animation step and starts the runner if it is idle; on an inactive panel the
    /// update is dropped with a warning, since coroutines cannot start there.
    /// </summary>
    public void SetExpPercent(float exp, bool isLevelUp)
    {
	    AcLogger.Debug("[Ingame_Basic.SetExpPercent]  exp = {0}", exp);
	    if (!gameObject.activeSelf)
	    {
		    AcLogger.LogWarning("[Ingame_Basic.SetExpPercent] this panel is deactive");
		    return;
	    }

	    AcLogger.Debug("[Ingame_Basic.SetExpPercent] exp = {0} / isLevelUp ={1}", exp, isLevelUp);
        expAnimations.Enqueue(PlayExp(exp, isLevelUp));

        if (!isPlayingExp)
            StartCoroutine(PlayExpAnimation());
    }

    /// <summary>
    /// Yields each queued enumerator, so Unity runs it as a nested coroutine and the next starts
    /// only after it ends; steps added while this runs are picked up by the same loop, and
    /// isPlayingExp stops a second runner from starting.
    /// </summary>
    private IEnumerator PlayExpAnimation()
    {
	    AcLogger.Debug("[Ingame_Basic.PlayExpAnimation]");
	    isPlayingExp = true;
        while (expAnimations.Count > 0)
        {
            yield return expAnimations.Dequeue();
        }
        isPlayingExp = false;
    }

    /// <summary>
    /// Bar step per fixed update: a full empty-to-full fill takes 40 steps, and 0.3 to 0.8 takes
    /// 20.
    /// </summary>
    private float gagePerTic = 0.025f;
    /// <summary>
    /// Waits one frame and forces a progress update before animating, so the bar starts from its
    /// drawn value.
    /// </summary>
    private IEnumerator PlayExp(float exp, bool isLevelUp)
    {
        yield return null;
        ExpProgress.ForceUpdate();
        bool isChangedLevel = false;
        while (true)
        {
            // For a level-up the bar first fills to 1, then resets to 0, shows the new level,
            // plays the level-up effect and success motion, waits one second, and then fills from
            // 0 to the new fraction.
            if (isLevelUp)
            {
                if (isChangedLevel)
                {
                    if (ExpProgress.value < exp)
                    {
                        ExpProgress.value += gagePerTic;
                    }
                    else
                    {
                        ExpProgress.value = exp;
                        break;
                    }
                }
                else
                {
                    if (ExpProgress.value < 1.0f)
                    {
                        ExpProgress.value += gagePerTic;
                    }
                    else
                    {
	                    isChangedLevel = true;
                        ExpProgress.value = 0;
                        this.ShowCurrentLevel();
                        Ingame_Panel<EffectManager>.inst.OnStartLevelUp();
                        Ingame.inst.eventManager.AnimationUpdate("E_success");
                        yield return new WaitForSeconds(1.0f);
                        // If the character is resting, the rest trigger is sent again after the
                        // success motion.
                        if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
                        {
                            Ingame.inst.eventManager.AnimationSetTrigger("rest");
                        }
                    }
                }
            }
            else
            {
                // Without a level-up the bar only climbs; a target below the current value snaps
                // there on the first pass.
                if (ExpProgress.value < exp)
                {
                    ExpProgress.value += gagePerTic;
                }
                else
                {
                    ExpProgress.value = exp;
                    break;
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

	public void SetCurMapPlace(int _Map)
	{
			// Looks up the field type and writes its Name to the place label when the label
			// exists.
			var fieldTypeData = GameDB.fieldType.Find(_Map);
			if(lbCurrentPlace != null)
			lbCurrentPlace.text = fieldTypeData.Name;
	}



	//////////////// 캐릭터 스탠스 /////////////////
	public void SetStance(CharacterStance changedStance)
	{
		// Updates the stance icon and writes an action log with the stance's find and be-found
		// rates, each colored and formatted as a percentage.
		AcLogger.LogTrace("Ingame_Basic", "SetStance", changedStance.ToString());

		//스탠스 상태는 캐릭터의 적 발견 확률을 대변
		CharacterStanceData data = GameDB.battle.GetStanceData((int)changedStance);

		//전투, 회피 스탠스 별 적 발견, 발견될 확률
		float findEnemyRate = data.findEnemyRate;
		// Rate of being found; GetStanceColor is called with isReverse for it, so a rise is
		// colored like a loss.
		float befindEnemyRate = data.befindEnemyRate;

		//log_text
		string find_enemy_rate = string.Format("{0}{1} [b]{2}[/b][-]", GetStanceColor(findEnemyRate, false),
															 LocalizationDB.Dynamic("적 발견"), GetStancePercentText(findEnemyRate));
		// Each part reads "color, label, bold percent, color close" in NGUI markup, where [-]
		// closes the color tag.
		string befind_enemy_rate = string.Format("{0}{1} [b]{2}[/b][-]", GetStanceColor(befindEnemyRate, true),
															 LocalizationDB.Dynamic("발견될 확률"), GetStancePercentText(befindEnemyRate));

		// Stances other than BATTLE and AVOID keep the icon and log an empty stance text before
		// the rates.
		string changed_stance_log = string.Empty;

		switch (changedStance)
		{
			case CharacterStance.BATTLE :
				sprStanceIcon.spriteName = "Ingame_Main_Icon_Stance_Attack";
				changed_stance_log = LocalizationDB.Dynamic("공격태세로 변경!");
				break;

			case CharacterStance.AVOID :
				sprStanceIcon.spriteName = "Ingame_Main_Icon_Stance_Evasion";
				changed_stance_log = LocalizationDB.Dynamic("회피태세로 변경!");
				break;
		}

		Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG,
			string.Format("{0} ({1} / {2})", changed_stance_log, find_enemy_rate, befind_enemy_rate), "");
	}

	/// <summary>
	/// A positive rate gets one color tag, zero a neutral tag and a negative rate the other;
	/// isReverse swaps the positive and negative colors.
	/// </summary>
	private string GetStanceColor(float rate, bool isReverse)
	{
		//향상된 수치일 때는 녹색
		if (rate > 0)
			return (isReverse) ? "[DE6B5B]" : "[69E291]";

		//변경 수치가 0일 때는 흰색
		else if (rate == 0)
			return "[C3BEACFF]";

		//하락한 수치일 때는 적색
		else
			return (isReverse) ? "[69E291]" : "[DE6B5B]";
	}

	/// <summary>
	/// Multiplies by 100 and adds a plus sign only for gains: 0.25 gives "+25%", -0.5 gives "-50%"
	/// and 0 gives "0%".
	/// </summary>
	private string GetStancePercentText(float rate)
	{
		//수치 증가일 경우에는 + 기호 추가
		if (rate > 0)
			return string.Format("+{0}%", rate*100);

		return string.Format("{0}%", rate*100);
	}

	// 맵 이동 버튼 쿨다운
	public void StartMoveCoolDown(float cooltime)
	{
		// No callbacks are passed; OnDisableBtn uses this with 3 or 5 seconds and OnEnableBtn with
		// 0.
		moveButtonCoolDown.StartCoolDown(cooltime, null, null);
	}

	//14.01.09 interface수정
	//////////////// 필드 콤뱃 커맨드 /////////////////
	public bool IsRemianMoveCoolDown()
	{
		return moveButtonCoolDown.IsDuration();
	}


	/// <summary>
	/// Values 1 and 2 hide the whole field command set; any other value, such as OnEndBattle's 0,
	/// shows all three field buttons and the potential button, and the field skill button only when
	/// fieldSkillData exists.
	/// </summary>
	public void SetActiveFieldBtn(byte _activeBtnNum)
	{
		switch (_activeBtnNum)
		{
				case 1:
				case 2:
					FieldCommand.gameObject.SetActive(false);
					break;

				default :
					FieldBtn1.SetActive(true);
					FieldBtn2.SetActive(true);
					FieldBtn3.SetActive(true);
					FieldCommand.gameObject.SetActive(true);

					if (fieldSkillData != null)
					{
						fieldSkillButton.SetActive(true);
					}
					else
					{
						fieldSkillButton.SetActive(false);
					}
					potentialButton.SetActive(true);
					break;
		}
	}

	public void SetMoveBtnColliderEnabled(bool enabled)
	{
		// Only the move button's collider changes; its sprite stays as it is.
		FieldBtn1.GetComponent<BoxCollider2D>().enabled = enabled;
	}

	public void ChangeInvenTypeSprite(InventoryRotate.InventoryType type)
	{
		if (type == InventoryRotate.InventoryType.Normal)
		{
			// Normal inventory mode shows the normal icon; every other mode shows the quick-slot
			// icon.
			quickBtnState_sprite.spriteName = "Ingame_Normal_Icon";
		}
		else
		{
			quickBtnState_sprite.spriteName = "Ingame_Quickslot_Icon";
		}
	}

	#region 14.01.09 interface수정
	//////////////// 전투파트 ///////////////////
	private void InitCombatCommand()
	{

		// Binds the combat command set; combatSkillButton is public but is replaced here by the
		// "CombatCommand/Skill" child.
		CombatCommand					= trBasicPanel.Find("CombatCommand");
		CombatCommandTween				= trBasicPanel.Find("CombatCommand").GetComponent<TweenAlpha>();
		combatSkillButton				= trBasicPanel.Find("CombatCommand/Skill").GetComponent<SkillButton>();

		FirstAttackBtn					= trBasicPanel.Find("CombatCommand/Button_01").gameObject;
		lbFirstAttackBtn				= trBasicPanel.Find("CombatCommand/Button_01/Label_Atk").GetComponent<UILabel>();
		FirstAttackBtnIcon				= trBasicPanel.Find("CombatCommand/Button_01/Spr_Icon").GetComponent<UISprite>();

		SecondAttackBtn					= trBasicPanel.Find("CombatCommand/Button_02").gameObject;
		lbSecondAttackBtn				= trBasicPanel.Find("CombatCommand/Button_02/Label_Atk").GetComponent<UILabel>();
		SecondAttackBtnIcon				= trBasicPanel.Find("CombatCommand/Button_02/Spr_Icon").GetComponent<UISprite>();

		RunAwayBtn						= trBasicPanel.Find("CombatCommand/Button_03").gameObject;
		lbRunAwayBtn					= trBasicPanel.Find("CombatCommand/Button_03/Label_RunAway").GetComponent<UILabel>();
		sprRunAwayIcon					= trBasicPanel.Find("CombatCommand/Button_03/Spr_Icon").GetComponent<UISprite>();
	}

	public void SetActiveAction(bool _flag)
	{
		AcLogger.Debug("[Ingame_Basic.SetActiveAction] _flag = {0}", _flag);
		// OnEndBattle does not reset this flag; clearing it is left to callers of this method.
		ActiveAction = _flag;
	}

	public bool GetActiveAction()
	{
		return ActiveAction;
	}

	/// <summary>
	/// Values 1, 2 and 3 each show only the first attack, second attack or run-away button; any
	/// other value shows all three.
	/// </summary>
	public void SetActiveCombatBtn(byte _activeBtnNum)
	{
		switch (_activeBtnNum)
		{
			case 1:
				FirstAttackBtn.SetActive(true);
				SecondAttackBtn.SetActive(false);
				RunAwayBtn.SetActive(false);
				break;

			case 2:
				FirstAttackBtn.SetActive(false);
				SecondAttackBtn.SetActive(true);
				RunAwayBtn.SetActive(false);
				break;

			case 3:
				FirstAttackBtn.SetActive(false);
				SecondAttackBtn.SetActive(false);
				RunAwayBtn.SetActive(true);
				break;

			default:
				FirstAttackBtn.SetActive(true);
				SecondAttackBtn.SetActive(true);
				RunAwayBtn.SetActive(true);
				break;
		}
	}

	public void SetRunAwayBtn(bool flag)
    {
        if (flag == true)
        {
			sprRunAwayIcon.spriteName = "Ingame_Battle_Icon_Run";
	        lbRunAwayBtn.text = LocalizationDB.Dynamic("도망가기");
		}
        else
		{
			sprRunAwayIcon.spriteName = "";
			// The false state blanks the icon and sets a literal label that does not go through
			// LocalizationDB.
			lbRunAwayBtn.text = "확인";
		}

    }

	//버튼 정보
	private void SetFirstAttackType(AcE_WEAPON_TYPE _type)
	{
		// NONE hides the button and leaves its old label and icon in place.
		if (_type == AcE_WEAPON_TYPE.NONE)
		{
			this.FirstAttackBtn.SetActive(false);
			return;
		}

		lbFirstAttackBtn.text = _type.GetName();
		FirstAttackBtnIcon.spriteName = _type.GetIconName();

		this.FirstAttackBtn.SetActive(true);
	}

	public void SetSecondAttackType(AcE_WEAPON_TYPE _type)
	{
		if (_type == AcE_WEAPON_TYPE.NONE)
		{
			this.SecondAttackBtn.SetActive(false);
			return;
		}

		lbSecondAttackBtn.text = _type.GetName();
		SecondAttackBtnIcon.spriteName = _type.GetIconName();

		this.SecondAttackBtn.SetActive(true);
	}

	/// <summary>
	/// Rebuilds the attack buttons from the equipped-familiarity weapon type with no second type;
	/// SetCombatBtn then turns the first button and run-away on and the second off, whatever the
	/// type.
	/// </summary>
	private void ReplaceAttackButtons()
	{
		AcE_WEAPON_TYPE mostWeaponType = Ingame.inst.player.GetEquipFamiliarity();
		firstWeaponType = mostWeaponType;
		secondWeaponType = AcE_WEAPON_TYPE.NONE;

		this.SetFirstAttackType(firstWeaponType);
		this.SetSecondAttackType(secondWeaponType);
		SetCombatBtn();
	}
	#endregion

	#region 전투 처리
	//////////////// 전투 초기화 ////////////////
	public void OnStartBattle( BattleMode battleMode, BattleUserInfo attackTargetInfo)
	{
        // Stored for the attack, skill and run-away handlers, which return early once OnEndBattle
        // clears it.
        this.attackTargetInfo = attackTargetInfo;

		ReplaceAttackButtons();

		ActiveSearchCollider(false);
		SetActiveInventory(false);
		SetRunAwayBtn(true);

		// Field commands fade out first; the two friend modes also hide the field set through
		// SetActiveFieldBtn(2) and keep the combat set hidden, while every other mode shows the
		// combat commands.
		FieldBtnActive(false);

		switch (battleMode)
		{
			case BattleMode.ENEMY_IS_FRIEND:
			case BattleMode.FRIEND_RIP_OFF:
				SetActiveFieldBtn(2);
				SetBtnStatusBattle(false);
				break;
			default:
				SetBtnStatusBattle(true);
				break;
		}
    }

	public void OnEndBattle()
	{
		// Undoes OnStartBattle: search and inventory come back, the field buttons return through
		// SetActiveFieldBtn(0), the combat set is hidden and the casting UI closes.
		AcLogger.DebugHighlight("[Ingame_Basic] OnEndBattle");
		ActiveSearchCollider(true);
		SetActiveInventory(true);

		SetActiveFieldBtn(0);
		SetBtnStatusBattle(false);
		MonoBehaviourInstance<IngameUIManager>.inst.HideCastingUI();

		attackTargetInfo = null;
	}
	#endregion
	public void OnPopupGiveup()
	{
		// Once the game has reached PLAYEND no confirmation is shown; otherwise the title depends
		// on tutorial state and "yes" runs OnClickGiveUp.
		if (AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND)
		{
			string title = string.Empty;
			string left  = LocalizationDB.Dynamic("알림");

			if (AcSingleton<AcTutorialManager>.Instance.isTutorial)
			{
				if (AcSingleton<AcTutorialManager>.Instance.ingameTutorialClear)
				{
					title = LocalizationDB.Dynamic("게임을 종료하시겠습니까?");
				}
				else
				{
					title = LocalizationDB.Dynamic("튜토리얼을 포기하시겠습니까? \\n튜토리얼을 클리어하면 [00A0FF]50다이아[-]를 받을 수 있습니다.");
				}
			}
			else
			{
				left  = LocalizationControl.GetTextData(eTextPath_01.Game_LUI,
					eTextPath_02.Interaction,
					"Exit_Head");
				title = LocalizationDB.Dynamic("게임을 종료하시겠습니까?");

			}
			PopUpControl.inst.CustomSimplePopup(ButtonCountType.TWO, PopupTitleType.DEFAULT, left, title, "예", "아니오",
				() =>
				{
					OnClickGiveUp();
				},
				null);
		}
	}


	/// <summary>
	/// One-shot guard so StartGame runs its intro sequence only once per panel.
	/// </summary>
	private bool wasStartGame;

	/// <summary>
	/// 인게임을 시작한다.
	/// </summary>
	public void ReadyGame()
	{
		// Asks the server to mark this client ready; the game starts only when the callback
		// reports it has already started.
		Ingame_Socket.Instance.Ready((bool wasStarted) =>
		{
			if(wasStarted)
			{
				this.StartGame(false);
			}
		});
	}

	public void StartGame(bool fromTitle)
	{
		// Repeated calls, from the ready callback and from a title start, are ignored after the
		// first.
		if (wasStartGame)
		{
			AcLogger.DebugHighlight("already was started game");
			return;
		}
		wasStartGame = true;
		AcLogger.DebugHighlight("StartGame");

		StartCoroutine(_StartGame(fromTitle));
	}

	private IEnumerator _StartGame(bool fromTitle)
	{
		//인트로 중 상호작용 방지
		Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
		// Sets the status to Idle and waits each frame while an intro effect is still playing, so
		// input during the intro is not treated as battle or casting.
		while (MonoBehaviourInstance<IntroEffect>.inst != null && MonoBehaviourInstance<IntroEffect>.inst.IsPlaying)
		{
			yield return null;
		}

		if(MonoBehaviourInstance<IntroEffect>.Instance != null)
		{
			MonoBehaviourInstance<IntroEffect>.Instance.Clear(fromTitle);
		}

		if(AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND){
			if (AcSingleton<AcTutorialManager>.Instance.isTutorial == false)
			{
				// Static panels open only outside the tutorial, and only when the game has not
				// already ended during the intro.
				AcSingleton<IngamePanelManager>.Instance.openAllStaticPanel();
				// The battle opens on the area the player is in, on a start as on a rejoin: the HUD names it.
				if (Ingame.inst.player.CurrentfieldData != null)
					SetCurMapPlace(Ingame.inst.player.currentFieldType);
			}

			if(!fromTitle)
			{
				// A normal start logs the passage-opened message; a start from the title instead
				// checks the no-move rule for the player's current field and death count.
				Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("통로가 개방되었습니다."), "");
			}
			else if(Ingame.inst != null
				 && Ingame.inst.player != null)
			{
				StartCheckNoMove((BlackSurvival.Model.FieldType) Ingame.inst.player.currentFieldType, Ingame.inst.player.fieldCharacter.deadCount);
			}
		}

	}

	public void StopCheckMove()
	{
		if(coCheckMove != null)
		{
			// Stops the old coroutine and clears the handle so a later start cannot stop the wrong
			// one.
			StopCoroutine(coCheckMove);
			coCheckMove = null;
		}
	}
	/// <summary>
	/// Starts the periodic no-move check only for a player who has died at least once, in team mode
	/// and standing in the POWCAMP field; any running check is stopped first.
	/// </summary>
	public void StartCheckNoMove(BlackSurvival.Model.FieldType fieldType, int DeadCount)
	{
		// 지하통로에서 한번이라도 죽은 사람에게만 처리한다.
		if (DeadCount <= 0)
			return;

		// Returns only when Ingame.inst exists and the mode is not team mode; a null Ingame.inst
		// does not stop the check here.
		if (Ingame.inst != null && !Ingame.inst.game.PlayMode.IsTeamMode())
			return;

		if (fieldType != BlackSurvival.Model.FieldType.POWCAMP)
			return;

		StopCheckMove();
		coCheckMove = CheckNoMove();
		StartCoroutine(coCheckMove);
	}

	/// <summary>
	/// Polls the server every 3 seconds and stops when the game ends or the player leaves POWCAMP.
	/// </summary>
	private IEnumerator CheckNoMove()
	{
		// The flags are captured by the callback's closure, so each warning is shown at most once
		// per run of this coroutine.
		bool isWarnningMsg1 = false;
		bool isWarnningMsg2 = false;
		while (true)
		{
			Ingame_Socket.Instance.SendCheckNoMove((int remainCount) =>
			{
				// Remaining counts of 5, 4, 3, 2 show the first warning at 4 and the second at 2;
				// a jump straight to 1 shows both in the same callback, and the second replaces
				// the first on the shared label.
				if (remainCount <= 4 && !isWarnningMsg1)
				{
					isWarnningMsg1 = true;
					Ingame_Panel<Ingame_Basic>.inst.SetWarnningMsg("메이지가 당신을 지켜보고 있습니다.");
				}

				if (remainCount <= 2 && !isWarnningMsg2)
				{
					isWarnningMsg2 = true;
					Ingame_Panel<Ingame_Basic>.inst.SetWarnningMsg("당장 지하통로에서 벗어나세요!");
				}
			});

			// The check runs after the wait, so the callback of the latest request may still land
			// after the loop has ended.
			yield return new WaitForSeconds(3);

			if (AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND)
				yield break;

			if (Ingame.inst.player.currentFieldType != (int) BlackSurvival.Model.FieldType.POWCAMP)
				break;
		}
	}

	public void AutoChange()
	{
		// Flips between the field and combat command sets.
		isBattleStatus = !isBattleStatus;
		this.SetBtnStatusBattle(isBattleStatus);
	}

	//전투:SKILL&COMBAT이동:SKILL&FIELD 버튼 변경
	public void SetBtnStatusBattle(bool isBattle)
	{
		// Field and combat command sets are always switched in opposite directions.
		this.isBattleStatus = isBattle;
		FieldBtnActive(!isBattle);
		CombatBtnActive(isBattle);
	}

	public void FieldBtnActive(bool _Active)
	{
		// A value of true enables the field skill button and plays the field tween forward; false
		// disables it and reverses the tween.
		if (_Active == true)
		{
			fieldSkillButton.EnableButton(true);
			this.FieldCommandTween.PlayForward();
		}
		else
		{
			fieldSkillButton.EnableButton(false);
			this.FieldCommandTween.PlayReverse();
		}
	}

	/// <summary>
	/// The combat skill button is shown only when combat skill data exists; the first attack and
	/// run-away buttons are always shown and the second attack is always hidden.
	/// </summary>
	private void SetCombatBtn()
	{
		if (combatSkillData != null)
		{
			combatSkillButton.SetActive(true);
		}
		else
		{
			combatSkillButton.SetActive(false);
		}

		this.FirstAttackBtn.SetActive(true);
		this.SecondAttackBtn.SetActive(false);
		RunAwayBtn.SetActive(true);
	}

	public void CombatBtnActive(bool _Active)
	{
		if (_Active == true)
		{
			// A value of true plays the combat command tween forward and false reverses it.
			this.CombatCommandTween.PlayForward();
		}
		else
		{
			this.CombatCommandTween.PlayReverse();
		}
	}

	#region AddFieldItem
	/// <summary>
	/// Places a new item in the first empty slot, or merges it into the first earlier slot that
	/// holds the same stackable item, stopping at whichever comes first. With slots [A, empty,
	/// stackable B], adding B puts it in slot 1 rather than merging into slot 2.
	/// </summary>
	public void AddFieldItem( FieldItem _NewItem )
	{
		if ( _NewItem == null ) return;

		ItemData item = _NewItem.ItemData;
		if ( item == null ) return;

		bool stackable = item.IsStackableItem();

		for ( int index = 0; index < 6; ++index )
		{
			// A slot counts as empty when its item code is 0, which is how initInventoryItems
			// fills new slots.
			if ( this.InventoryItems[index].item == 0 )
			{
				this.InventoryItems[index] = _NewItem;
				break;
			}

			if ( stackable == true && this.InventoryItems[index].item == _NewItem.item )
			{
				// Stacking adds to the existing slot's quantity, so that slot's object is now out
				// of step with the added one, which the player list keeps separately below.
				this.InventoryItems[index].quantity += _NewItem.quantity;
				break;
			}
		}

		//캐릭터 인벤 업데이트
		if( (Ingame.inst.player.inventory.FieldItems != null)
		 && (Ingame.inst.player.inventory.FieldItems.Contains(_NewItem) == false))
		{
			// The player's inventory list is also given the new item unless it already contains
			// it, even when no slot took it.
			Ingame.inst.player.inventory.FieldItems.Add(_NewItem);
		}

		// Redraws all six slot views and their full markers from InventoryItems.
		this.SetItemsByInventoryItems();
	}
	#endregion

	#region Use item
	/// <summary>
	/// Plays sounds and effects for a used item and writes an action log whose localization key and
	/// arguments depend on the item type.
	/// </summary>
	public void ResultUseItem( ItemData itemData, float health, float stamina )
	{
		if ( itemData == null ) return;

		string logText    = string.Empty;
		string itemHealth = string.Empty;
		string itemName   = string.Empty;

		// Equipable items always play the equip sound, in addition to any sound played below.
		if(itemData.IsEquipable())
		{
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_EQUIP);

		}

		switch ( ( ItemType )itemData.itemType )
		{
			case ItemType.HEALTH_FOOD:
			{
				logText = "useitem/use_food";
				itemHealth = health.ToString();
				Ingame_Panel<EffectManager>.inst.PlayEatHP();
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_EAT);
			}
				break;

			case ItemType.STAMINA_FOOD:
			{
				logText = "useitem/use_drink";
				itemHealth = stamina.ToString();
				Ingame_Panel<EffectManager>.inst.PlayEatSt();
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_DRINK);
			}
				break;

			case ItemType.SPECIAL : //지하통로 활성화 약품(스태미나 회복)
			{
				// This item type is logged as a drink only when stamina actually went up; with
				// zero or less stamina there is no effect and no log.
				if (stamina > 0)
				{
					logText = "useitem/use_drink";
					itemHealth = stamina.ToString();
					Ingame_Panel<EffectManager>.inst.PlayEatSt();
				}
			}
				break;

			case ItemType.TRAP:
			{
				logText = "useitem/install_trap";
				itemHealth = itemData.GetItemColorName();
				// The trap log uses the item's colored name and the current field's name as its
				// two arguments.
				itemName = Ingame.inst.player.CurrentfieldData.Name;
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_TRAP);
			}
				break;

			case ItemType.AMMO :
				logText = "useitem/use_reload";
				itemHealth = itemData.GetItemColorName();
				break;

			case ItemType.WEAPON :
			{
				// Weapons used in POWCAMP return here, skipping the tooltip, the item sound lookup
				// and the log.
				if (Ingame.inst.player.currentFieldType == (int)BlackSurvival.Model.FieldType.POWCAMP )
					return;

				// A familiarity of 50 or less shows the unsuitable-weapon tooltip with the
				// player's top familiarity type, so 50 shows it and 50.5 hides it; the league
				// check in the condition removes the tooltip for that user.
				if(Ingame.inst.player.GetFamiliarity(itemData.weaponType) <= 50f && !AcSingleton<AcPlayerInfo>.Instance.p_user.IsCarnivorousLeague())
				{
					MonoBehaviourInstance<IngameUIManager>.inst.ShowTooltip(Korean.ReplaceJosa(LocalizationDB.StringFormat("[A0A0A0FF]{0} 타입[-] 무기는 현재 캐릭터에게 적합하지 않습니다.\\n [C24C13FF]{1} 타입[-] 무기를 사용하는 것을 추천합니다.", itemData.weaponType.GetName(), Ingame.inst.player.topFamiliarityType.GetName())),
						new Vector2(-286.7f, -107.9f), 10.0f, PanelTooltip.ArrowDirection.BOTTOM_LEFT, null);
				}
				else
				{
					MonoBehaviourInstance<IngameUIManager>.inst.HideTooltip();
				}
			}
				break;
		}


		AcE_Item itemType = AcE_Item.NONE;
		try
		{
			itemType = (AcE_Item)itemData.code;
		}
		catch (Exception e)
		{
			AcLogger.LogException(e);
		}
		// PlayItemEquip plays a sound only for the item codes it lists; any other value does
		// nothing there.
		this.PlayItemEquip(itemType);

		// Weapons, ammo without a key, and other types that set no key end here without an action
		// log.
		if ( string.IsNullOrEmpty( logText ) ) return;

		Ingame.inst.eventManager.MakeActionLog( AllLogType.LOG, LocalizationDB.StringFormat( logText, itemHealth, itemName ), "" );
	}
	#endregion

	//14.01.09 interface수정
	#region 클릭 함수 .
	public void OnClickChat()
	{
		// Chat opens only when free to interact and never in the tutorial.
		if (IsReadySearch() == false) return;

		if (AcSingleton<AcTutorialManager>.Instance.isTutorial)	return;

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		Ingame_Panel<ChattingManager>.inst.openPopup();
	}

	public void OnClickGiveUp()
	{
		// A running scenario is released before exiting.
		if (MonoBehaviourInstance<Scenario.ScenarioManager>.Instance != null)
		{
			MonoBehaviourInstance<Scenario.ScenarioManager>.Instance.Release();
		}

		AcLogger.Debug("[OnClickGiveUp]");
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		if (Ingame_Socket.Instance != null)
		{
			// Online, the server handles the give-up exit; offline, the rest of this method stops
			// searching and resting, closes the main collider and plays the local game-over
			// screen.
			Ingame_Socket.Instance.ExitGame(new DeadReasonResult(DeadReasonResult.Type.GiveUp), null);
		}
		else
		{
			if (Ingame_Panel<Ingame_Basic>.inst != null)
			{
				Ingame_Panel<Ingame_Basic>.inst.ActiveSearchCollider(false);
			}

            var      giveUpResult = new DeadReasonResult(DeadReasonResult.Type.GiveUp);
			AcLogger.Debug("[ExitRoom SUCCESS]");

			if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
			{
				MonoBehaviourInstance<CastingUI>.inst.OnEventEndRest();
			}

			if (MonoBehaviourInstance<Ingame_MainCollider>.Instance != null)
			{
				MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
			}

			if (Ingame_Panel<GameOverEffect>.inst != null)
			{
				Ingame_Panel<GameOverEffect>.inst.SetupDeadResult(giveUpResult);
                Ingame_Panel<GameOverEffect>.inst.GameLose();
			}

			// Setting PLAYEND last also makes OnPopupGiveup skip its confirmation from now on.
			AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
		}
	}

	public void OnClickAliveList()
	{
		// The alive list opens only when free to interact.
		if (IsReadySearch() == false) return;

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
		Ingame_Panel<Ingame_AliveList>.inst.openPopup();
	}

	/// <summary>
	/// Shows either the team view or the navigator view; the button of the view in use stays in
	/// color and the other is grayed.
	/// </summary>
	private void SetButtonTeamNavi(bool isTeamView)
	{
		teamView.SetActive(isTeamView);
		teamViewButton.GrayScale(isTeamView == false);

		//팀뷰가 아니면 내비게이션 활성화
		navigatorView.SetActive(!isTeamView);
		navigatorViewButton.GrayScale(isTeamView);
	}

	public void OnClickTeamPlayers()
	{
		AcLogger.DebugHighlight("[Ingame_Basic] OnClickTeamPlayer");
		SetButtonTeamNavi(true);
	}

	public void OnClickNavigator()
	{
		AcLogger.DebugHighlight("[Ingame_Basic] OnClickNavigator");
		if(Ingame.inst.game.PlayMode.IsTeamMode())
		{
			// In team mode switching to the navigator also clears the team players' log.
			MonoBehaviourInstance<PanelAllTeamPlayers>.inst.ClearLog();
		}
		SetButtonTeamNavi(false);
	}

	public void OnClickRememberButton()
	{
		// Needs the interaction flag and an enabled collider on the button script, which
		// SetRememberButton controls.
		if (IsReadySearch() == false)
			return;

		if (remember_box_obj.GetComponent<ArchTweenButton>().isColliderEnabled == false)
			return;

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		Ingame_Panel<Ingame_RememberBox>.inst.openPopup();
	}

	/// <summary>
	/// When false, the next SetItem skips the automatic switch back to normal inventory mode; every
	/// SetItem sets it back to true at its end, so each clear lasts one refresh.
	/// </summary>
	private bool wantChangeInventoryTypeForSetItem = true;

	/// <summary>
	/// Resolves the field skill's context: map-using skills are refused during the move cooldown,
	/// skills that use a panel open FieldSkillPanel, and the rest are sent through UseSkill.
	/// </summary>
	public void OnUseFieldSkill()
	{
		if (Ingame_Panel<Ingame_Basic>.inst.IsReadySearch() == false)
			return;

		Ingame.inst.player.FindSkillContext(fieldSkillData.skillId, delegate (CharacterSkillContext ctx)
		{
			if (ctx.isUsingMap && IsRemianMoveCoolDown()) return;

			if (ctx.IsUsePanel() == true)
			{
				Ingame_Panel<FieldSkillPanel>.inst.SetSkillId(fieldSkillData.skillId);
				Ingame_Panel<FieldSkillPanel>.inst.openPopup();
			}
			else
			{
				UseSkill(fieldSkillData);
			}
		});
	}

	public void OnUsePotential()
	{
		// The potential skill can be used only in the Idle status, not during battle or casting.
		if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Idle)
		{
			AcLogger.DebugHighlight("[Ingame_basic.OnUsePotential] return : Ingame.inst.game.gameStatus  = {0}",
				Ingame.inst.game.gameStatus.ToString());
			return;
		}

		UseSkill(potentialData);
	}

	/// <summary>
	/// Shared by field and potential skills, both of which go to RequestUseFieldSkill. It refuses
	/// during battle or without a socket, ends any rest first, and casts before requesting when the
	/// skill has a casting time.
	/// </summary>
	private void UseSkill(SkillData data)
	{
		if (BattleManager.Instance.IsBattle() == true)
			return;

		if (Ingame_Socket.Instance == null)
		{
			AcLogger.LogError("[Ingame_Basic.OnUseFieldSkill] Ingame_Socket null");
			return;
		}

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		// The click sound has already played, so a null skill still makes a sound but sends
		// nothing.
		if (data == null)
			return;

		if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
		{
			AcLogger.Debug("[Ingame_Basic.UseSkill] End rest");
			Ingame_Socket.Instance.EndRest();
		}

		if (data.castingTime > 0)
		{
			// A field-skill voice line plays at the start of casting unless the skill's log type
			// is Cast_Effect.
			if (data.skillActivateType == SkillActivateType.Field &&
			    AcSingleton<AcSoundManager>.Instance != null &&
			    data.skillLogNotiType != SkillLogNotiType.Cast_Effect)
			{
				AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER,
					Ingame.inst.player.SkinType,
					AcE_CHARACTER_SITUATION.SKILL_FIELD_1,
					"",
					false);
			}

			// The use request is sent only from the casting-complete callback, so a cancelled cast
			// sends nothing.
			Ingame_Socket.Instance.StartCasting(data, () =>
			{
				Ingame_Socket.Instance.RequestUseFieldSkill(data);
			});
		}
		else
		{
			Ingame_Socket.Instance.RequestUseFieldSkill(data);
		}
	}

	public void SkillEffectPlay(string skillName)
	{
		skillEffectManager.Play(skillName);
	}

	/// <summary>
	/// Zero or negative casting time runs the callback at once; otherwise the status becomes
	/// FieldCasting unless already in Battle, and the casting UI opens. The callback is not passed
	/// to the casting UI on that path.
	/// </summary>
	public void StartCasting(SkillData data, Action callback)
	{
		//캐스팅 시간이 없으면 바로 실행.
		if (data.castingTime <= 0)
		{
			if (callback != null)
			{
				callback();
			}
			return;
		}

		if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
			Ingame.inst.game.gameStatus = GameContext.IngameStatus.FieldCasting;

		MonoBehaviourInstance<IngameUIManager>.inst.ShowCastingUI(
			data.skillId,
			data.castingTime,
			data.GetIconSprite(),
			string.Format(LocalizationDB.Dynamic("시전중"), data.GetName()),
			(() =>
			{
				//캐스팅 취소 시 상태 변경
				if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting)
					Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
			}));
	}

	/// <summary>
	/// Needs Battle status and no pending action, and marks an action as pending before sending; a
	/// cast combat skill targets the enemy first when the opponent is a player, not a monster.
	/// </summary>
	public void OnUseCombatSkill()
	{
		if(Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
		{
            AcLogger.LogWarning("[OnUseCombatSkill] status is not battle");
			return;
		}

		if(this.GetActiveAction())
		{
			return;
		}

		this.SetActiveAction(true);
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
		if(combatSkillData.castingTime > 0)
		{
			if(attackTargetInfo.isMonster == false)
			{
				Ingame_Socket.Instance.TargetingEnemy(attackTargetInfo.BattleTargetName());
			}


			Ingame_Socket.Instance.StartCasting(combatSkillData, () =>
			{
				RequestUseCombatSkill();
			});
		}
		else
		{
			RequestUseCombatSkill();
		}
	}

	/// <summary>
	/// Sends the target's monster class and name, the equipped-familiarity weapon type and the
	/// combat skill id; a missing target logs and returns.
	/// </summary>
	private void RequestUseCombatSkill()
    {
		if(attackTargetInfo == null)
		{
			AcLogger.Log("[Ingame_Basic.OnUseCombatSkill] attackTargetInfo is null");
			return;
		}

		AcE_WEAPON_TYPE favoriteWeaponType = Ingame.inst.player.GetEquipFamiliarity();

		Ingame_Socket.Instance.UseCombatAbility(attackTargetInfo.monsterClass,
			attackTargetInfo.BattleTargetName(),
			favoriteWeaponType,
			combatSkillData.skillId);
    }

	public void OnClickMoveBtn()
	{
		//인트로 중 버튼 상호작용 방지
		if (MonoBehaviourInstance<IntroEffect>.inst != null && !MonoBehaviourInstance<IntroEffect>.inst.IsEnd)
			return;

		// The click sound plays even when the cooldown or a battle then blocks the move.
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		if (IsRemianMoveCoolDown())
			return;

		if (BattleManager.Instance.IsBattle() == true)
			return;

		ViewMap();
	}

	/// <summary>
	/// Opens the minimap: any potential cast is ended, a game that ended during battle only
	/// force-ends the battle, and online play first asks the server for locations and field-skill
	/// views.
	/// </summary>
	public void ViewMap()
	{
		//맵 이동 시 캐스팅 중인경우 캐스팅 종료 처리
		if (MonoBehaviourInstance<CastingUI>.inst.IsPotentialCast())
		{
			Ingame_Socket.Instance.EndCast();
		}

		if(AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND
			&& Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
		{
			BattleManager.Instance.ForceEndBattle();
			return;
		}

		if (Ingame_Panel<Ingame_MiniMap>.inst != null)
		{
			if (Ingame_Socket.Instance != null)
			{
				if (Ingame.inst.game.PlayMode == PlayMode.SCENARIO)
				{
					// Passes 10 in scenario mode and 4 otherwise.
					Ingame_Socket.Instance.FindEverythingLocation(10);
				}
				else
				{
					Ingame_Socket.Instance.FindEverythingLocation(4);
				}


				if (Ingame_Socket.Instance != null)
				{
					// Each skill context that reports an "everything location" also sends its
					// variety location so the map can show it.
					Ingame.inst.player.FindSkillContextByEverythingLocation(delegate(CharacterSkillContext ctx)
					{
						Ingame_Socket.Instance.ViewFieldSkill(ctx.GetVarietyLocation());
					});
				}
			}
			// Field data is refreshed before the popup opens so it draws current state; the safety
			// effect uses the minimap's own Time.
			Ingame.inst.game.eventManager.UpdateField();

			Ingame_Panel<Ingame_MiniMap>.inst.openPopup();
			if (Ingame_Socket.Instance != null)
				Ingame_Panel<Ingame_MiniMap>.inst.SetSafetyEffect(Ingame_Panel<Ingame_MiniMap>.inst.Time);
		}
	}

	/// <summary>
	/// Field status skill 13503 grays the rest button and disables its collider; 13504 blocks the
	/// field skill button only when the player also has a context for that skill.
	/// </summary>
	private void DisableRestButton(FieldStatusNoti fieldstatusnoti)
	{
		if (fieldstatusnoti.fieldStatusSet.skillId == 13503)
		{
			restButton.GrayScale(true);
			restCollider.enabled = false;
		}
		if (Ingame.inst.player.FindSkillContext(13504, null) != null && fieldstatusnoti.fieldStatusSet.skillId == 13504)
		{
			fieldSkillButton.SetBlockBlackButton();
		}
	}

	/// <summary>
	/// The argument is not read, so EnableForceRestButton can pass null; any deactivated field
	/// status re-enables the rest button.
	/// </summary>
	private void EnableRestButton(FieldStatusNoti fieldStatusNoti)
	{
		if(restButton.IsGrayScale())
		{
			restButton.GrayScale(false);
		}
		if(!restCollider.enabled)
		{
			restCollider.enabled = true;
		}
	}

	private void EnableForceRestButton()
	{
		EnableRestButton(null);
	}

	/// <summary>
	/// While resting, the button ends the rest through the socket; otherwise it opens the rest
	/// popup unless the status is Battle.
	/// </summary>
	public void OnClickRestBtn()
	{
		if (BattleManager.Instance.IsBattle() == true)
			return;

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		if (MonoBehaviourInstance<CastingUI>.inst.GetRestStatus(false))
		{
			if (Ingame_Socket.Instance != null)
			{
				Ingame_Socket.Instance.EndRest();
			}
		}
		else
		{
			if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
			{
				Ingame_Panel<Ingame_Rest>.inst.openPopup();
			}
			else
			{
				AcLogger.LogWarning("[Ingame_Basic.OnClickRestBtn] game status is battle");
			}
		}
	}

	public void OnClickChangeStanceBtn()
	{
		if (BattleManager.Instance.IsBattle() == true)
			return;

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		//현재 적용된 태세의 반대 값으로 변경
		CharacterStance currentStance = Ingame.inst.player.fieldCharacter.characterStance;
		// Any stance other than BATTLE, NONE included, switches to BATTLE; BATTLE switches to
		// AVOID.
		CharacterStance changedStance = CharacterStance.NONE;
		if (currentStance == CharacterStance.BATTLE)
			changedStance = CharacterStance.AVOID;

		else
			changedStance = CharacterStance.BATTLE;

		if (Ingame_Socket.Instance != null)
		{
			// Online the stance comes back through the model's stance event, and a failed result
			// is only logged; offline the stance is applied at once and the main collider closed.
			Ingame_Socket.Instance.SendChangeStance(changedStance,
				(bool result) =>
				{
					if (!result)
						AcLogger.LogError("[Ingame_Basic.OnClickChangeStanceBtn] result is null");
				}) ;
		}
		else
		{
			SetStance(changedStance);
			MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
		}
	}

	/// <summary>
	/// Guards run in order: Battle status, then a target, then no pending action. Online sends the
	/// attack with the first weapon type; offline only scenario games can fight, by replaying
	/// scripted results.
	/// </summary>
	public void OnClickAttack1()
	{
		if(Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
		{
            AcLogger.LogWarning("[OnClickAttack1] status is not battle");
			return;
		}

		if(attackTargetInfo == null)
		{
            AcLogger.Log("[Ingame_Basic.OnClickAttack1] attackTargetInfo is null");
			return;
		}

		AcLogger.Debug("OnClickAttack1 :: GetActiveAction() = " + this.GetActiveAction());

		if(this.GetActiveAction())
		{
			return;
		}

		this.SetActiveAction(true);

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
		if(Ingame_Socket.Instance != null)
		{
			Ingame_Socket.Instance.StartAttack(attackTargetInfo.monsterClass, attackTargetInfo.BattleTargetName(), firstWeaponType);
		}
		else
		{
			if(AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.PrologueTutorial))
			{
				return;
			}

			// Exact type comparison, so a subclass of ScenarioGameContext does not take this
			// branch.
			if (Ingame.inst.game.GetType() == typeof(ScenarioGameContext))
			{
				var scenarioGameContext = Ingame.inst.game.Casting<ScenarioGameContext>();
				if (scenarioGameContext == null)
				{
					return;
				}

				// With no scripted result left, the battle is force-ended rather than left
				// waiting.
				if (scenarioGameContext.actionResultStack.Count == 0)
				{
					AcLogger.LogError("[Ingame_Basic] 연출로 예약된 ActionResult가 존재하지 않습니다.");
					BattleManager.Instance.ForceEndBattle();
					return;
				}

				// The stack returns the most recently pushed result first.
				var actionResult = scenarioGameContext.actionResultStack.Pop();

				// A non-zero monster class means a monster fight: player health is updated and a
				// monster is built from the result; otherwise the enemy is looked up by nickname.
				if(actionResult.monsterClass != 0)
				{
					Ingame.inst.player.UpdateCharacterHealth(actionResult.me.characterAbility.health, actionResult.me.characterAbility.maxHealth);
					var enemyInfo = new BattleUserInfo(new MonsterInfomation()
					{
						dropItemInfo = new DropItemInfo(actionResult.monsterDropItems, actionResult.monsterRandomDropCount),
						health = actionResult.monsterHealth,
						sigendHealth = actionResult.monsterSignedHealth,
						maxHealth = actionResult.monsterMaxHealth,
						monsterClass = actionResult.monsterClass.Value
					});
					BattleManager.Instance.UpdateEnemy(enemyInfo);

					BattleManager.Instance.StartBattle(actionResult.fightInfoList,
						actionResult.myFightResult,
						actionResult.enemyFightResult,
						actionResult.items,
						firstWeaponType);
				}
				else
				{
					var enemyInfo = new BattleUserInfo(Ingame.inst.game.GetEnemyInfomation(actionResult.enemyNickname));

					BattleManager.Instance.UpdateEnemy(enemyInfo);
					BattleManager.Instance.StartBattle(actionResult.fightInfoList,
						actionResult.myFightResult,
						actionResult.enemyFightResult,
						actionResult.items,
						firstWeaponType);
				}
			}
			else
			{
				AcLogger.LogError("시나리오 모드가 아닌 로컬 전투는 구현되지 않았습니다.");
			}
		}
	}

	/// <summary>
	/// Same guards as the first attack, using the second weapon type; offline play only logs an
	/// error.
	/// </summary>
	public void OnClickAttack2(GameObject _Target)
	{
		if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
		{
			AcLogger.LogWarning("[OnClickAttack2] status is not battle");
			return;
		}

		if (attackTargetInfo == null)
		{
			AcLogger.Log("[Ingame_Basic.OnClickAttack2] attackTargetInfo is null");
			return;
		}

		if(this.GetActiveAction())
		{
			return;
		}

		this.SetActiveAction(true);
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
		// Blanks the functionName of the clicked object's UIButtonMessage, so later clicks on that
		// object no longer name this handler.
		_Target.GetComponent<UIButtonMessage>().functionName = "";
		if (Ingame_Socket.Instance != null)
		{
			Ingame_Socket.Instance.StartAttack(attackTargetInfo.monsterClass, attackTargetInfo.BattleTargetName(), secondWeaponType);
		}
		else
		{
			AcLogger.LogError("아직 추가타입 로컬 전투가 미구현입니다.");
		}
	}

	/// <summary>
	/// The battle ends locally first; the server is told about the run-away only when the game has
	/// an observer.
	/// </summary>
	public void OnClickRunAway()
	{
		if (Ingame.inst.game.gameStatus != GameContext.IngameStatus.Battle)
		{
			AcLogger.LogWarning("[OnClickRunAway] status is not battle");
			return;
		}

		if(this.GetActiveAction())
		{
			return;
		}
		this.SetActiveAction(true);

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.SEARCH_MEET_RUNAWAY);

		BattleManager.Instance.ForceEndBattle();

		if(Ingame.inst.game.ExistObserver)
		{
			Ingame_Socket.Instance.SendRunaway();
		}
	}
	#endregion

	#region 아이템 클릭과 아이템 사용
	/// <summary>
	/// Reads the slot number from the object name after the first underscore, so "Inven_03" gives
	/// 3; a name whose part fails to parse leaves 0, which the range check rejects.
	/// </summary>
	public void OnClickHaveItem(GameObject _Target)
	{
		AcLogger.Debug("[OnClickHaveItem] = " + _Target.name);

		int itemValue = -1;
		int.TryParse(_Target.name.Split('_')[1], out itemValue);
		this.OnClickHaveItem(itemValue);
	}

	/// <summary>
	/// Slots are numbered 1 to 6. In normal inventory mode the item popup opens; in the other mode
	/// the item is used directly, except a health or stamina potion when that stat is already full.
	/// </summary>
	public void OnClickHaveItem(int _Select)
	{
		if (InventoryItems == null)
		{
			AcLogger.LogError("[Ingame_Basic.OnClickHaveItem] InventoryItems is null");
			return;
		}

		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

		// While the casting UI is open, items stay locked unless the cast is HP_CURE, ST_CURE or
		// BANDAGE.
		if (MonoBehaviourInstance<CastingUI>.inst.IsOpened() && MonoBehaviourInstance<CastingUI>.inst.getCastingType() != CastingType.HP_CURE &&
		    MonoBehaviourInstance<CastingUI>.inst.getCastingType() != CastingType.ST_CURE && MonoBehaviourInstance<CastingUI>.inst.getCastingType() != CastingType.BANDAGE )
		{
			AcLogger.Debug("[Ingame_Basic.OnClickHaveItem] when opened castingUI, can't open itemPopUp");
			return;
		}

		if (!IsReadySearch())
		{
			AcLogger.Debug("[Ingame_Basic.OnClickHaveItem] when search item, can't open itemPopUp");
			return;
		}

		//현재 전투 중인 상황이면 무시.
		if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
		{
			AcLogger.Debug("[Ingame_Basic.OnClickHaveItem] when game status is battle, can't open itemPopUp");
			return;
		}

		// Converts to a zero-based index, so 3 reads InventoryItems[2]; empty slots with item code
		// 0 are ignored.
		if (_Select > 0 && _Select <= 6)
		{
			_Select -= 1;
			selectedHaveItem = InventoryItems[_Select];

			if (selectedHaveItem != null && selectedHaveItem.item != 0)
			{
				if (MonoBehaviourInstance<InventoryRotate>.inst.EqualInventoryType(InventoryRotate.InventoryType.Normal))
				{
					Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBasic(selectedHaveItem, true);
					Ingame_Panel<Ingame_ItemPopup>.inst.SetItemBtnStatus(Ingame_ItemPopup.PopupType.Inventory, selectedHaveItem);
					Ingame_Panel<Ingame_ItemPopup>.inst.openPopup();
				}
				else
				{
					//강제로 인벤타입을 콤팩트로 이미 바꾼 경우 항목 변경은 하지 않도록 한다
					wantChangeInventoryTypeForSetItem = false;

					// Also stops the next SetItem from switching the inventory back to normal
					// mode.
					if (selectedHaveItem == null)
					{
						AcLogger.LogError("[Ingame_Basic.OnClickHaveItem] selectedHaveItem is null");
						return;
					}

					if (Ingame_Socket.Instance != null)
					{
						// Using a health potion at full health or a stamina potion at full stamina
						// shakes the inventory with a message instead of sending the use.
						if (selectedHaveItem.ItemData.itemType == ItemType.HEALTH_FOOD
							&& Ingame.inst.player.ability.health >= Ingame.inst.player.ability.maxHealth)
						{
							MonoBehaviourInstance<InventoryRotate>.inst.Vibrate(LocalizationDB.Dynamic("log/using_potion_at_full_hp"));
							return;
						}
						if (selectedHaveItem.ItemData.itemType == ItemType.STAMINA_FOOD
							&& Ingame.inst.player.ability.stamina >= Ingame.inst.player.ability.maxStamina)
						{
							MonoBehaviourInstance<InventoryRotate>.inst.Vibrate(LocalizationDB.Dynamic("log/using_potion_at_full_sp"));
							return;
						}
						// Direct use needs a socket; offline nothing is sent.
						Ingame_Socket.Instance.UseMyItem(selectedHaveItem.ItemData, selectedHaveItem.fieldItemCode);
					}
				}
			}
		}
	}
	#endregion

	public void OnClickMyInfo()
	{
		// Character info opens only when free to interact.
		if (IsReadySearch() == false) return;
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
		MonoBehaviourInstance<IngameUIManager>.inst.OpenCharInfo();
	}

	public void OnClickSearch()
	{
		AcLogger.Debug("[OnClickServer]");
		MonoBehaviourInstance<SearchManager>.inst.Search();
	}


    public void OnExitGame()
    {
        // Always sends a give-up exit through the socket, with none of OnClickGiveUp's scenario
        // release or offline branch.
        Ingame_Socket.Instance.ExitGame(new DeadReasonResult(DeadReasonResult.Type.GiveUp), null);
    }

    public void OnClickAdminAddWound()
    {

    }

    /// <summary>
    /// Reacts to status effects that start: BLOCK blocks the combat skill button, RUSH starts a
    /// 3-second move cooldown and TIRED_POUND a 5-second one.
    /// </summary>
    public void OnDisableBtn(StatusEffectContext ctx)
    {
	    if (ctx == null || ctx.data == null)
		    return;

	    switch (ctx.data.skillId)
	    {
		  case (int) BlackSurvival.Model.Skill.BLOCK:
			    combatSkillButton.SetBlockButton();
			  break;

		  case (int) BlackSurvival.Model.Skill.RUSH:
			    StartMoveCoolDown(3);
			  break;

	      case (int) BlackSurvival.Model.Skill.TIRED_POUND:
			    StartMoveCoolDown(5);
			  break;
	    }
    }

    /// <summary>
    /// Receives the ending effect's skill id; BLOCK restores the combat button and re-reads its
    /// skill context so cooldown and status are correct again, while RUSH and TIRED_POUND restart
    /// the move cooldown with zero length.
    /// </summary>
    public void OnEnableBtn(int statusEffectType)
    {
	    switch (statusEffectType)
	    {
		    case (int) BlackSurvival.Model.Skill.BLOCK:
				combatSkillButton.SetEnableButton();
		        if (combatSkillData != null)
			    {
				    Ingame.inst.player.FindSkillContext(combatSkillData.skillId, delegate(CharacterSkillContext ctx)
				    {
					    OnUpdateSkillStatus(ctx);
				    });
			    }
				break;

		    case (int) BlackSurvival.Model.Skill.TIRED_POUND:
		    case (int) BlackSurvival.Model.Skill.RUSH:
				StartMoveCoolDown(0);
				break;
	    }
    }

    //아이템  장착시 사운드 처리
	public void PlayItemEquip(AcE_Item item)
	{
		// Maps specific item codes to use sounds; RADAR and HEARTBIT_SENSOR share one sound, and
		// unlisted codes play nothing.
		switch (item)
		{
			case AcE_Item.STIMULANT :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_STIMULANT);
				break;

			case AcE_Item.BOOTS_OF_ZEPHYRUS :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_ZEPHYROS);
				break;

			case AcE_Item.WHETSTONE :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_WHETSTONE);
				break;

			case AcE_Item.NAIL :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_NAIL);
				break;

			case AcE_Item.RADAR :
			case AcE_Item.HEARTBIT_SENSOR:
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_RADAR);
				break;

			case AcE_Item.ARROW :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_ARROW);
				break;

			case AcE_Item.BULLET :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_BULLET);
				break;

			case AcE_Item.NETWORK_PC :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_LAPTOP);
				break;

			case AcE_Item.SYSTEM_PASSCODE :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_PASSWORD);
				break;

			case AcE_Item.JEOMHYEOLBUB :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_DIMMAK);
				break;

			case AcE_Item.OPG :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_OPG);
				break;

			case AcE_Item.QUEEN_OF_HEART :
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_QUEENOFHEART);
				break;
		}
	}



	private void OnApplicationFocus(bool focus)
	{
		if(focus)
		{
			// Confines the cursor to the window whenever the application regains focus.
			Cursor.lockState = CursorLockMode.Confined;
		}
	}

	//디버프 상태 텍스트 & 티커
	private UIWidget debuffMsg;
	private UILabel debuffMsgLabel;

	/// <summary>
	/// The debuff whose text is currently shown; a removal event clears the label only if its
	/// effect maps to this same type.
	/// </summary>
	private DebuffType lastEffect = DebuffType.None;
	/// <summary>
	/// Records whether the shown message came from a status effect or a field status; while
	/// FieldDebuff is set, status-effect messages are ignored.
	/// </summary>
	private DebuffStatus debuffStatus = DebuffStatus.None;
	/// <summary>
	/// Set by SetWarnningMsg so RemoveWarnningMsg clears only warnings, never a live debuff
	/// message.
	/// </summary>
	private bool isWarnningMsg = false;

	private enum DebuffStatus
	{
		None,
		Debuff,
		FieldDebuff
	}

	/// <summary>
	/// Message categories; GetDebuffType maps skill ids to them, and None means no message.
	/// </summary>
	private enum DebuffType
	{
		None = 0,
		Slow = 1, //둔화
		Bleeding = 2, //출혈
		FieldBurn = 3, //방화
		Groggy = 4, //그로기
		Memory = 5, //구덩이
		DeadlyPoison = 6,	//맹독
	}

	/// <summary>
	/// 디버프 메세지 초기화 및 현재 걸려있는 디버프 메세지 표시
	/// </summary>
	private void InitDebuffEffect()
    {
	    // The label is found under the "DebuffMsg" widget.
	    debuffMsg  = AcGameObject.FindComponent<UIWidget>(transform,      "DebuffMsg");
	    debuffMsgLabel = AcGameObject.FindComponent<UILabel>(debuffMsg.transform, "Label");

	    // These six handlers are removed in _OnDestroy together with the OnInit ones.
	    Ingame.inst.eventManager.OnStatusEffectActivated  += this.CheckDebugEffect;
	    Ingame.inst.eventManager.OnStatusEffectDeactivated += this.RemoveDebufMsg;
	    Ingame.inst.eventManager.OnFieldStatusActivated += this.CheckFieldDebugEffect;
		Ingame.inst.eventManager.OnFieldStatusDeactivated += this.RemoveFieldDebufMsg;
		Ingame.inst.eventManager.OnFieldEffectForceDeactivated += this.RemoveForceFieldDebufMsg;
		Ingame.inst.eventManager.OnResetStatus += this.RemoveMsgAll;


	    // Replays every effect still running, so a panel created mid-game shows the current
	    // debuff; later entries overwrite earlier ones on the single label.
	    if (Ingame.inst.player.effectContextList != null && Ingame.inst.player.effectContextList.Count > 0)
	    {
			for(int i = 0; i < Ingame.inst.player.effectContextList.Count; i++)
		    {
			    if (Ingame.inst.player.effectContextList[i].duration > 0)
			    {
					CheckDebugEffect(Ingame.inst.player.effectContextList[i]);
			    }
		    }
	    }

	    // Field statuses are replayed after status effects, and each sets FieldDebuff, so a field
	    // debuff's message ends up shown.
	    if(Ingame.inst.player.fieldStatusSet != null && Ingame.inst.player.fieldStatusSet.Count > 0)
	    {
		    for (int i = 0; i < Ingame.inst.player.fieldStatusSet.Count; i++)
		    {
			    if (Ingame.inst.player.fieldStatusSet[i].duration > 0)
			    {
				    FieldStatusNoti fieldStatusNoti = new FieldStatusNoti(Ingame.inst.player.fieldStatusSet[i]);
				    CheckFieldDebugEffect(fieldStatusNoti);
			    }
		    }
	    }
    }

	/// <summary>
	/// 현재 디버프 상태 체크해서 메세지를 띄우는 함수
	/// 필드 디버프가 걸려 있으면 무시
	/// </summary>
	private void CheckDebugEffect(StatusEffectContext ctx)
	{
		// Ignored when a field debuff message is active; an id with no message type sets the
		// status back to None and fades the label.
		if (ctx == null || ctx.data == null)
			return;

		if(this.debuffStatus == DebuffStatus.FieldDebuff)
			return;

		this.debuffStatus = DebuffStatus.Debuff;

		var debuff = this.GetDebuffType(ctx.data.skillId);

		if(debuff == DebuffType.None)
			this.debuffStatus = DebuffStatus.None;

		this.SetDebuffMsg(debuff);
	}

	/// <summary>
	/// Marks a field debuff before mapping the id; an unmapped id sets the status back to None and
	/// fades the label.
	/// </summary>
	private void CheckFieldDebugEffect(FieldStatusNoti fieldStatusNoti)
	{
		this.debuffStatus = DebuffStatus.FieldDebuff;

		var debuff = this.GetDebuffType(fieldStatusNoti.fieldStatusSet.skillId);

		if(debuff == DebuffType.None)
			this.debuffStatus = DebuffStatus.None;

		this.SetDebuffMsg(debuff);
	}

	/// <summary>
	/// Receives the ended effect's skill id; if bleeding ends while slow is shown, the types differ
	/// and the label stays.
	/// </summary>
	private void RemoveDebufMsg(int statusEffectStatus)
	{
		if(this.lastEffect == GetDebuffType(statusEffectStatus))
		{
			SetDebuffLabel(null);

			this.lastEffect = DebuffType.None;
		}
	}

	/// <summary>
	/// A full status reset clears the label whatever the arguments hold.
	/// </summary>
	private void RemoveMsgAll(List<SkillStatus> statusList, List<StatusEffect> effects)
	{
		SetDebuffLabel(null);
		lastEffect = DebuffType.None;
	}

	private void RemoveFieldDebufMsg(FieldStatusNoti fieldStatusNoti)
	{
		if (this.lastEffect == GetDebuffType(fieldStatusNoti.fieldStatusSet.skillId))
		{
			SetDebuffLabel(null);

			this.lastEffect = DebuffType.None;
		}
	}

	/// <summary>
	/// A forced field-effect end clears the label only when the arson message is the one shown.
	/// </summary>
	private void RemoveForceFieldDebufMsg()
	{
		if(this.lastEffect == GetDebuffType((int)BlackSurvival.Model.Skill.ARSON_E))
		{
			SetDebuffLabel(null);

			this.lastEffect = DebuffType.None;
		}
	}

	/// <summary>
	/// Records the type and shows its text; FieldBurn also marks a field debuff even when it came
	/// through a status effect, and an unmapped type fades the label.
	/// </summary>
	private void SetDebuffMsg(DebuffType debuff)
	{
		this.lastEffect = debuff;

		switch (debuff)
		{
			case DebuffType.Slow:
				SetDebuffLabel("둔화에 걸려 탐색 속도가 느려졌습니다.");
				break;

			case DebuffType.Bleeding:
				SetDebuffLabel("출혈에 걸려 행동 당 피해를 입습니다.");
				break;

			case DebuffType.FieldBurn:
				SetDebuffLabel("방화로 인해 행동 당 피해를 받습니다");
				debuffStatus = DebuffStatus.FieldDebuff;
				break;

			case DebuffType.Groggy:
				SetDebuffLabel("그로기에 빠져 이동할 수 없습니다.");
				break;

			case DebuffType.Memory:
				SetDebuffLabel("구덩이에 빠져 이동할 수 없습니다.");
				break;

			case DebuffType.DeadlyPoison:
				SetDebuffLabel("맹독에 걸려 행동 당 피해를 입습니다.");
				break;

			default:
				SetDebuffLabel(null);
				debuffStatus = DebuffStatus.None;
				break;
		}
	}

	/// <summary>
	/// Warnings share the debuff label and leave lastEffect untouched, so a later debuff message
	/// replaces the warning text.
	/// </summary>
	public void SetWarnningMsg(string msg)
	{
		this.isWarnningMsg = true;
		SetDebuffLabel(msg);
	}

	public void RemoveWarnningMsg()
	{
		// A warning is cleared only when no debuff message is active.
		if(this.isWarnningMsg && lastEffect == DebuffType.None)
		{
			SetDebuffLabel(null);
			this.isWarnningMsg = false;
		}
	}
	/// <summary>
	/// Text is passed through LocalizationDB.Dynamic and faded to alpha 1; null fades to 0 and
	/// leaves the old text in place.
	/// </summary>
	private void SetDebuffLabel(string text)
	{
		if (text != null)
		{
			debuffMsgLabel.text = LocalizationDB.Dynamic(text);
			SetDebufMsgAlpha(1);
		}
		else
		{
			SetDebufMsgAlpha(0);
		}
	}

	private void SetDebufMsgAlpha(float alpha)
	{
		// EffectControl.Play_Alpha is given 0.5f and the target alpha for the message widget.
		EffectControl.Play_Alpha(this.debuffMsg.gameObject, 0.5f, alpha);
	}

	private DebuffType GetDebuffType(int id)
	{
		// Both slow variants map to Slow; every other id maps to None and shows no message.
		switch ((BlackSurvival.Model.Skill)id)
		{
			case BlackSurvival.Model.Skill.SLOWED_E:
			case BlackSurvival.Model.Skill.SLOWED2_E:
				return DebuffType.Slow;

			case BlackSurvival.Model.Skill.BLEEDING_E:
				return DebuffType.Bleeding;

			case BlackSurvival.Model.Skill.GROGGY:
				return DebuffType.Groggy;

			case BlackSurvival.Model.Skill.ARSON_E:
				return DebuffType.FieldBurn;

			case BlackSurvival.Model.Skill.MEMORY_E_TEAM:
				return DebuffType.Memory;

			case BlackSurvival.Model.Skill.DEADLY_POISONED_E:
				return DebuffType.DeadlyPoison;

			default:
				return DebuffType.None;
		}
	}

	public void LockChangeInventoryTypeForSetItem()
	{
		// Clears the flag so the next SetItem keeps the current inventory mode.
		wantChangeInventoryTypeForSetItem = false;
	}

	#region 지급받은 인벤

	private UIWidget InfoInventory;
	private TweenAlpha InfoInventoryTween;
	private BasicInventoryInfo[] InventoryInfo;
	private GameObject[] inven_slot;
	/// <summary>
	/// Slot contents indexed 0 to 5; initInventoryItems fills it with placeholders whose item code
	/// is 0.
	/// </summary>
	private FieldItem[] InventoryItems;
	/// <summary>
	/// Loops in this region use the literal 6; initInventoryItems takes a parameter of the same
	/// name that hides this constant.
	/// </summary>
	private const int maxInventoryCount = 6;

	/// <summary>
	/// A struct: methods called as InventoryInfo[i].Method() change the array element in place, but
	/// a copy held in a local variable would change only the copy.
	/// </summary>
	private struct BasicInventoryInfo
	{
		private BoxCollider2D coll;
		private UITexture Icon;
		private UILabel Name;
		private UILabel Point;
		private GameObject broken_mark;

		private int CurrentItem;

		/// <summary>
		/// Caches the slot's collider, icon, name, point label and broken mark, and starts empty
		/// with no item.
		/// </summary>
		public BasicInventoryInfo( GameObject _Target )
		{
			this.coll      = _Target.transform.GetComponent<BoxCollider2D>();
			this.Icon      = _Target.transform.Find( "Tx_Icon" ).GetComponent<UITexture>();
			this.Name      = _Target.transform.Find( "Label_Name" ).GetComponent<UILabel>();
			this.Point     = _Target.transform.Find( "Label_Point" ).GetComponent<UILabel>();
			this.broken_mark    = _Target.transform.Find( "BrokenMark" ).gameObject;

			// An item code of 0 means the slot is empty; IsHaveItem and SetItemInfo rely on this.
			this.CurrentItem = 0;

			this.Name.text   = "";
			this.Point.text  = "";
			this.Icon.mainTexture = null;
			this.SetBrokenMark(false);
		}


		/// <summary>
		/// Clears only the visuals; the stored item code and the collider are unchanged.
		/// </summary>
		public void SetEmptyInven()
		{
			this.Icon.mainTexture = null;
			this.Name.text        = "";
			this.Point.text       = "";
		}

		/// <summary>
		/// A null item is treated as code 0. An empty slot clears its text and mark and disables
		/// its collider; a filled one shows name, point text and the broken mark.
		/// </summary>
		public void SetItemInfo( FieldItem _ItemInfo )
		{
			int itemCode = _ItemInfo == null ? 0 : _ItemInfo.item;

			this.ChangeItemIcon( itemCode );

			if ( this.CurrentItem == 0 )
			{
				this.Name.text  = "";
				this.Point.text = "";
				this.SetBrokenMark(false);
				this.coll.enabled = false;
				return;
			}

			//캐릭터 핸들러 변경
			this.Name.text  = _ItemInfo.GetFieldCompleteName();
			this.Point.text = _ItemInfo.GetFieldCompletePoint();
			this.SetBrokenMark(_ItemInfo.weaponAlmostBroken);

			// In normal mode every item is clickable; in the other mode only health and stamina
			// food stay clickable and full color, and everything else is dimmed with its collider
			// off.
			if ( MonoBehaviourInstance<InventoryRotate>.inst.EqualInventoryType(InventoryRotate.InventoryType.Normal) ||
				_ItemInfo.ItemData.itemType == ItemType.HEALTH_FOOD || _ItemInfo.ItemData.itemType == ItemType.STAMINA_FOOD)
			{
				this.coll.enabled = true;
				this.Icon.color = ColorHandler.HexadecimalToColor("#FFFFFF");
				this.Name.color       = ColorHandler.HexadecimalToColor("#FFFFFF");
				this.Point.color      = ColorHandler.HexadecimalToColor("#FFFFFF");
			}
			else
			{
				this.coll.enabled = false;
				this.Icon.color = ColorHandler.HexadecimalToColor("#808080");
				this.Name.color       = ColorHandler.HexadecimalToColor("#646464");
				this.Point.color      = ColorHandler.HexadecimalToColor("#646464");
			}
		}

		public void SetBrokenMark(bool isEnabled)
		{
			this.broken_mark.SetActive(isEnabled);
		}

		/// <summary>
		/// Code 0 empties and hides the icon; the texture is loaded only when the code changes, so
		/// refreshing the same item skips the lookup.
		/// </summary>
		private void ChangeItemIcon( int _Item )
		{
			if ( _Item == 0 )
			{
				this.CurrentItem = 0;
				this.Icon.mainTexture = null;
				this.Icon.enabled     = false;
				return;
			}

			if ( this.CurrentItem != _Item )
			{
				this.CurrentItem = _Item;
				this.Icon.mainTexture = GameDB.item.GetIconTexture(this.CurrentItem);
				this.Icon.enabled     = true;
			}
		}

		public bool IsHaveItem()
		{
			if ( this.CurrentItem == 0 ) return false;
			return true;
		}
	}

	/// <summary>
	/// Builds the six slot views and six full-slot markers from fixed child paths and hides every
	/// marker.
	/// </summary>
	private void InitInventory()
	{
		InfoInventory = trBasicPanel.Find("Inventory").GetComponent<UIWidget>();
		InfoInventoryTween = trBasicPanel.Find("Inventory").GetComponent<TweenAlpha>();

		InventoryInfo = new BasicInventoryInfo[6];
		this.InventoryInfo[0] = new BasicInventoryInfo( transform.Find( "Inventory/InvenScroll/Inven_01" ).gameObject );
		this.InventoryInfo[1] = new BasicInventoryInfo( transform.Find( "Inventory/InvenScroll/Inven_02" ).gameObject );
		this.InventoryInfo[2] = new BasicInventoryInfo( transform.Find( "Inventory/InvenScroll/Inven_03" ).gameObject );
		this.InventoryInfo[3] = new BasicInventoryInfo( transform.Find( "Inventory/InvenScroll/Inven_04" ).gameObject );
		this.InventoryInfo[4] = new BasicInventoryInfo( transform.Find( "Inventory/InvenScroll/Inven_05" ).gameObject );
		this.InventoryInfo[5] = new BasicInventoryInfo( transform.Find( "Inventory/InvenScroll/Inven_06" ).gameObject );

		this.inven_slot = new GameObject[6];

		for ( int i = 0; i < 6; ++i )
		{
			// Builds "Inven_01" to "Inven_06"; the string concatenation works only for slot
			// numbers below 10.
			this.inven_slot[i] = this.transform.Find( "Inventory/InvenSlots/Inven_0" + ( i + 1 ) + "/Spr_InvenFull" ).gameObject;
		}

		this.ClearInvenSlot();
	}

	/// <summary>
	/// Returns the first slot whose item code matches; null slots are logged and skipped, and no
	/// match returns null.
	/// </summary>
	public FieldItem GetSelectItem(int _Item)
	{
		for (int Count = 0; Count < InventoryItems.Length; Count++)
		{
			if (InventoryItems[Count] == null)
			{
				AcLogger.LogError("[Ingame_Basic.GetSelectItem] Item is null");
				continue;
			}


			if (InventoryItems[Count].item == _Item) return InventoryItems[Count];
		}
		return null;
	}

	//해당 아이템이 있는 인벤토리 번호를 반환합니다. 존재하지 않으면 -1을 반환합니다.
	public int GetSelectItemNumber(int _Item)
	{
		// The loop does not stop at a match, so the last matching index wins: an item in slots 1
		// and 4 returns 4.
		int selectNumber = -1;
		for (int count = 0; count < InventoryItems.Length; count++)
		{
			if (InventoryItems[count] == null)
			{
				continue;
			}
			if (InventoryItems[count].item == _Item)
			{
				selectNumber = count;
			}
		}
		return selectNumber;
	}

	//받아온 인벤을 설정합니다. null이 오면 클리어합니다.
	public void SetItem( List<FieldItem> _Items )
	{
		// Empties the array and hides all markers before refilling.
		ClearInvenList();
		ClearInvenSlot();

		//새로 아이템 가져왔을 때 기존에 상시습득식으로 하고 있었다면 일반식으로 돌림
		if (wantChangeInventoryTypeForSetItem && AcSingleton<AcUserConfig>.Instance.GetIngameInvenTypeAutoChange() )
        {
			// Automatic return to normal mode happens only when the user config enables it and the
			// flag has not been cleared for this refresh.
			MonoBehaviourInstance<InventoryRotate>.inst.ChangeInventoryType(InventoryRotate.InventoryType.Normal);
		}

		// A null or empty list leaves every slot empty.
		if (//상태이상만 받은 경우 인벤정보는 null로 옴
			null != _Items && _Items.Count > 0)
		{
			if (MonoBehaviourInstance<InventoryRotate>.inst.EqualInventoryType(InventoryRotate.InventoryType.Normal))
			{
				// Normal mode keeps the list order, slot for slot.
				for (int i = 0; i < _Items.Count; i++)
				{
					InventoryItems[i] = _Items[i];
					inven_slot[i].SetActive(true);
				}
			}
			else
			{
				// Ordering by a bool puts true first and keeps the original order within each
				// group, so [weapon, HP food, armor, ST food] becomes [HP food, ST food, weapon,
				// armor].
				var sortedItems = _Items.OrderByDescending(i => i.ItemData.itemType == ItemType.HEALTH_FOOD
														|| i.ItemData.itemType == ItemType.STAMINA_FOOD);
				int openIndex = 0;
				foreach (var item in sortedItems)
				{
					InventoryItems[openIndex] = item;
					inven_slot[openIndex++].SetActive(true);
				}
			}
		}

		// Redraws the slot views and markers from the refilled array.
		this.SetItemsByInventoryItems();

		//초기 로딩 시 실행이 되어 문제가 발생하기 때문에 초기화 완료 후 사용하도록 플래그 처리
		wantChangeInventoryTypeForSetItem = true;
	}

	/// <summary>
	/// Sets every slot to null; SetItemInfo treats a null slot as empty.
	/// </summary>
	public void ClearInvenList()
	{
		for ( int index = 0; index < 6; ++index )
		{
			if ( this.InventoryItems != null )
			{
				this.InventoryItems[index] = null;
			}
		}
	}

	private void ClearInvenSlot()
	{
		for ( int count = 0; count < this.inven_slot.Length; count++ )
		{
			this.inven_slot[count].SetActive( false );
		}
	}

	/// <summary>
	/// Clears every slot whose fieldItemCode matches; if a match's view already shows empty, an
	/// error is logged and the method returns.
	/// </summary>
	public void RemoveInventoryItem(string fieldItemCode)
    {
        for(int i = 0 ; i < 6 ; ++i)
        {
			if (this.InventoryItems[i] != null && this.InventoryItems[i].fieldItemCode == fieldItemCode)
            {
				if (this.InventoryInfo[i].IsHaveItem() == false)
                {
					AcLogger.LogError("[Ingame_Basic.RemoveInventoryItem] no having item" );
					return;
                }

				this.InventoryInfo[i].SetItemInfo(null);
                this.InventoryItems[i] = null;
            }
        }

    }

	#region have item

	/// <summary>
	/// 현재 인벤토리에 조합에 필요한 모든 재료가 있는지 여부를 반환,
	/// </summary>
	/// <param name="itemData">조합파츠(무기)</param>
	/// <param name="_All">장비까지 검사하는지 여부</param>
	/// <returns></returns>
	public bool HaveItemMaterialInInventory(ItemData itemData ,bool _All = true)
	{
		// Only high-rank items for the current map type have materials; anything else returns
		// false.
		MapType mapType = Ingame.inst.game.GetMapType;
		if (!itemData.IsHighRankItem(mapType)) {
			return false;
		}

		if (_All)
		{
			// With _All both materials may come from inventory or equipment; otherwise both must
			// be in the inventory.
			if (HaveItemAll(itemData.GetMaterial1(mapType))
			    && HaveItemAll(itemData.GetMaterial2(mapType)))
				return true;
			else
				return false;
		}
		else
		{
			if (HaveItem(itemData.GetMaterial1(mapType))
				&& HaveItem(itemData.GetMaterial2(mapType)))
				return true;
			else
				return false;
		}
	}

	/// <summary>
	/// 손에 들고있는 item을 포함하여, 조합에 필요한 모든 재료가 있는지 여부를 반환
	/// </summary>
	/// <param name="itemData">조합파츠(무기)</param>
	/// <param name="handIteamData">손에든 조합파츠</param>
	/// <returns></returns>
	public bool HaveItemMaterialInHand(ItemData itemData ,ItemData handIteamData)
	{
		// True when a material other than the held item's code is owned in inventory or equipment;
		// material 1 is checked before material 2.
		MapType mapType = Ingame.inst.game.GetMapType;

		if (itemData.GetMaterial1(mapType) != handIteamData.code
		    && HaveItemAll(itemData.GetMaterial1(mapType)))
			return true;
		if (itemData.GetMaterial2(mapType) != handIteamData.code
		    && HaveItemAll(itemData.GetMaterial2(mapType)))
			return true;

		return false;
	}

	/// <summary>
	/// 인벤토리에 itemData1,2가 있는지 여부를 반환
	/// </summary>
	/// <param name="itemData1"> 확인 아이템 1 </param>
	/// <param name="itemData2"> 확인 아이템 2 </param>
	public bool HaveItem(ItemData itemData1, ItemData itemData2)
	{
		// Both codes must be in the inventory; equipment does not count here.
		if (HaveItem(itemData1.code)
		    && HaveItem(itemData2.code))
			return true;
		else
			return false;
	}

	/// <summary>
	/// 인벤토리에 item 리스트에 있는 모든 아이템이 있는지 여부 반환
	/// </summary>
	/// <param name="itemDatas"> 확인 아이템 리스트 </param>
	public bool HaveItems(ItemData[] itemDatas)
	{
		// Once one item is missing the result stays false; an empty array returns true.
		bool bHaveItem = true;
		for (int i = 0; i < itemDatas.Length; i++)
		{
			if(bHaveItem)
				bHaveItem = HaveItem(itemDatas[i].code);
		}
		return bHaveItem;
	}

	/// <summary>
	/// 인벤토리에 해당 아이템이 있는지 여부를 반환
	/// </summary>
	/// <param name="itemCode"> 확인 아이템 번호 </param>
	public bool HaveItem(int itemCode)
	{
		// Asks the player's inventory model, not this panel's slot array.
		return Ingame.inst.player.inventory.HaveItem(itemCode);
	}

	/// <summary>
	/// 장비 및 인벤토리를 모두 확인하여, 해당 아이템이 있는지 여부를 반환
	/// </summary>
	/// <param name="itemCode"> 확인 아이템 번호 </param>
	/// <returns></returns>
	public bool HaveItemAll(int itemCode)
	{
		// Inventory is checked first, then equipment.
		return Ingame.inst.player.inventory.HaveItem(itemCode) || Ingame.inst.player.equipments.HaveItem(itemCode);
	}

	#endregion

	//인벤 슬롯 UI를 업데이트 합니다.
	public void SetItemsByInventoryItems()
	{
		// Each slot view is redrawn, and its full marker follows whether the view now holds an
		// item.
		int num = 0;

		for ( int i = 0; i < 6; ++i )
		{
			InventoryInfo[i].SetItemInfo( InventoryItems[i] );

			if ( this.InventoryInfo[i].IsHaveItem() == true )
			{
				num++;
				inven_slot[i].SetActive( true );
			}
			else
			{
				inven_slot[i].SetActive( false );
			}
		}
	}

	//14.01.09 interface수정
	public void SetActiveInventory( bool flagOn )
	{
		if ( flagOn == true )
		{
			this.InfoInventoryTween.PlayReverse();
		}
		else
		{
			this.InfoInventoryTween.PlayForward();
		}
		// Inventory-type rotation is allowed only while the inventory is shown.
		MonoBehaviourInstance<InventoryRotate>.Instance.SetRotateStatus(flagOn);
	}

	/// <summary>
	/// Fills the slots with placeholder items of code 0 rather than null, which AddFieldItem's
	/// empty-slot test relies on.
	/// </summary>
	public void initInventoryItems(int maxInventoryCount)
	{
		//!< 인벤토리 초기화
	    this.InventoryItems = new FieldItem[maxInventoryCount];
	    for (int i = 0; i < maxInventoryCount; i++)
	    {
		    this.InventoryItems[i] = new FieldItem();
		    this.InventoryItems[i].item = 0;
		    this.InventoryItems[i].fieldItemCode = "";
	    }
	}
	#endregion

	#region 시간 연출 코드
	#region Timer

	private UILabel TimeLeft;
	/// <summary>
	/// fakeLeftTime counts down inside StartFakeTimer; realLeftTime holds the last positive time
	/// given to ShowTime, or 0.
	/// </summary>
	private int fakeLeftTime;
	private int realLeftTime;

	//타이머 표시
	public void ShowTime( int _LeftTime )
	{
		// The minimap's safety effect is updated on every call, zero included; 125 seconds shows
		// "2:05".
		Ingame_Panel<Ingame_MiniMap>.inst.SetSafetyEffect(_LeftTime);
		if ( _LeftTime > 0 )
		{
			realLeftTime          = _LeftTime;
			int minute      = _LeftTime / 60;
			int second      = _LeftTime % 60;
			if (TimeLeft != null)
				TimeLeft.text = string.Format( "{0}:{1:00}", minute, second );

			// The state tested here is the one left by the previous call, since SetMinimapState
			// runs last: ticks 17, 16, 15 log the warning at 15, and ticks 12, 11, 10 start the
			// siren at 10.
			if ( _LeftTime < 16 && this.minimapState == MINIMAP_STATE.Safe && Ingame.inst != null)
			{
				int step = Ingame.inst.game.GetRestrictionFieldStep;
				// The log needs a later restriction step; a next start time of 0 or less means
				// there is none.
				int nextStepStartTime = GameDB.fieldType.GetNextReducedTime(Ingame.inst.game.PlayMode, step);
				// 다음 단계 지역이 있는 경우만 메세지 출력.
				if (nextStepStartTime > 0)
					Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("금지구역이 지정될 예정입니다.", step, nextStepStartTime), "");
			}
			if ( _LeftTime < 11 && this.minimapState == MINIMAP_STATE.Warning )
			{
				Ingame_Panel<EventEffect>.inst.AddNewEventEffect( EventEffectType.BAN_MAP_SIREN );
			}

			this.SetMinimapState( _LeftTime );
		}
		else
		{
			// Zero or negative time shows "0:00" and resets the real time without changing the
			// minimap state.
			realLeftTime = 0;
			if (TimeLeft != null)
				TimeLeft.text = "0:00";
		}
	}

	public void ShowFakeTime(int leftTime)
	{
		fakeLeftTime = leftTime;
		// Started by name so StopFakeTimer can stop it by the same name.
		StartCoroutine("StartFakeTimer");
	}

	public void StopFakeTimer()
	{
		StopCoroutine("StartFakeTimer");
	}

	/// <summary>
	/// Each run shows the time, waits one second, decrements, and starts itself again as a new
	/// coroutine. Starting at 3 it shows 3, 2, 1 and then hides the box without showing 0; it also
	/// stops when the game ends or InfoCommand's alpha is not exactly 1.
	/// </summary>
	IEnumerator StartFakeTimer()
	{
		if(objLeftTime.activeSelf == false)
			objLeftTime.SetActive(true);

		if(fakeLeftTime > -1)
		{
			ShowTime(fakeLeftTime);

			yield return new WaitForSeconds(1);

			fakeLeftTime = fakeLeftTime - 1;

			if (fakeLeftTime <= 0)
				objLeftTime.SetActive(false);

			else if ((AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND) && (this.InfoCommand.alpha == 1))
				StartCoroutine("StartFakeTimer");
		}
	}
	#endregion
	//타이머
	public void SetTimer(string time)
	{
		// Writes text directly, bypassing ShowTime's minimap and warning logic.
		TimeLeft.text = time;
	}

	//남은 시간
	public int GetTimer()
	{
		// The fake timer passes through ShowTime, so this also returns fake values while it runs.
		return realLeftTime;
	}
	#endregion

	#region HealthBar&StBar
	/// <summary>
	/// Target fraction for the health bars; the easing coroutines read it when they start.
	/// </summary>
	private float hpPercent;
	private float beforeHealthPoint;
	private bool isChangeHp;

	private void SetHealthBar(float percent)
	{
		this.HealthProgress.value = percent;
	}

	private void SetResultHealthBar(float percent)
	{
		this.HealthResultProgress.value = percent;
	}

	/// <summary>
	/// Updates the health label and bars. The previous value is taken from the model the first
	/// time, or after it reaches zero, unless the game has ended; current is clamped to max, and a
	/// negative max becomes 0 out of 1.
	/// </summary>
	public void SetHealth(float current, float max)
	{
		if (this.beforeHealthPoint <= 0
		    && AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND)
		{
			this.beforeHealthPoint = Ingame.inst.player.ability.health;
		}
		this.isChangeHp = this.CheckEffect(this.beforeHealthPoint - current);
		// The change sprite shows when health moved by 0.1 or more in either direction.
		this.sprHealthBar.gameObject.SetActive(CheckEffect(this.beforeHealthPoint - current));
		this.beforeHealthPoint = current;

		this.CurrentHealthPoint = current;

		if ( this.CurrentHealthPoint > max )
		{
			this.CurrentHealthPoint = max;
			if(max < 0)
			{
				this.CurrentHealthPoint = 0;
				max = 1;
			}
		}

		totalMaxHealthPoint         = max;

		// Values are truncated for display: 30.7 out of 120 shows "30 / 120" and a fraction of
		// about 0.256.
		this.lbHealthValue.text = string.Format( "{0} / {1}", ( int )CurrentHealthPoint, ( int )totalMaxHealthPoint );

		this.hpPercent = ( float )( ( float )CurrentHealthPoint /( float )totalMaxHealthPoint );
		this.MoveHealthBar( this.hpPercent );
	}

	public void UpdateInfo()
	{
		// Reapplies the last health with the model's current max, for example after an equipment
		// change.
		this.SetHealth(this.CurrentHealthPoint, Ingame.inst.player.GetMaxHealth());
	}

	public float GetHealthEffectProgress()
	{
		return this.sprHealthBar.fillAmount;
	}

	private bool CheckEffect(float amount)
	{
		// Changes smaller than 0.1 in size count as none: 0.05 returns false and 0.1 returns true.
		if (amount < 0.1f && amount > -0.1f)
			return false;
		return true;
	}

	private IEnumerator RepeatHpMoveBar()
	{
		if (hpPercent > HealthProgress.value)
		{
			HealthProgress.value += 0.01f;
		}
		else if (hpPercent < HealthProgress.value)
		{
			HealthProgress.value = hpPercent;
		}

		if (hpPercent < HealthResultProgress.value)
		{
			HealthResultProgress.value -= 0.01f;
		}
		else if (hpPercent > HealthResultProgress.value)
		{
			HealthResultProgress.value = hpPercent;
		}

		yield return null;
		StartCoroutine(RepeatHpMoveBar());
	}

	/// <summary>
	/// A drop colors the change sprite, snaps the result bar down and eases the main bar after it;
	/// a rise colors it, snaps the main bar up and eases the result bar. An unchanged fraction
	/// starts no animation.
	/// </summary>
	public void MoveHealthBar( float _Percent )
	{
		if ( _Percent < this.HealthResultProgress.value )
		{
			this.sprHealthBar.color = new Color32(165, 46, 42, 255);
			// Set before starting the delay coroutine so any easing coroutine still running from
			// an earlier change quits at its next step.
			this.HpBarMovingNow = true;
			StartCoroutine(this.IeMoveHPBarDownDelay());
		}
		else if ( _Percent > this.HealthResultProgress.value )
		{
			this.sprHealthBar.color = new Color32(243, 249, 154, 255);
			this.HpBarMovingNow = true;
			StartCoroutine(this.IeMoveHPBarUpDelay());
		}

		UpdateHealthBarTwinkle();
		// The blood overlay follows the fraction: below 0.2 critical, below 0.4 serious, below 0.6
		// slight, below 0.8 scratched, else normal, so 0.25 gives SERIOUS.
		if ( _Percent < 0.2f )
		{
			Ingame_Panel<BloodEffect>.inst.SetStatus(HealthStatus.CRITICAL);
		}
		else if ( _Percent < 0.4f )
		{
			Ingame_Panel<BloodEffect>.inst.SetStatus(HealthStatus.SERIOUS);
		}
		else if ( _Percent < 0.6f )
		{
			Ingame_Panel<BloodEffect>.inst.SetStatus(HealthStatus.SLIGHT);
		}
		else if ( _Percent < 0.8f )
		{
			Ingame_Panel<BloodEffect>.inst.SetStatus(HealthStatus.SCRATCHED);
		}
		else
		{
			Ingame_Panel<BloodEffect>.inst.SetStatus( HealthStatus.NORMAL );
		}
	}

	/// <summary>
	/// At more than 20% of max health the result bar gets a steady color and its tween stops; at
	/// 20% or less the color tween restarts from the beginning; a max of zero or less returns.
	/// </summary>
	private void UpdateHealthBarTwinkle()
	{
		float maxHealth = Ingame.inst.player.GetMaxHealth();
		float curHealth = Ingame.inst.player.GetHealth();

		if(Ingame.inst.player.GetMaxHealth() <= 0) {
			return;
		}

		TweenColor progressResultColor = HealthResultProgress.GetComponent<TweenColor>();
		if (curHealth / maxHealth > 0.2f)
		{
			progressResultColor.value = new Color32(156, 239, 136, 255);
			progressResultColor.enabled = false;
		}
		else {
			progressResultColor.enabled = true;
			progressResultColor.ResetToBeginning();
			progressResultColor.PlayForward();
		}
	}

	/// <summary>
	/// The stamina bar stays steady when stamina is above 20 or the max is below 40; otherwise it
	/// blinks, so max 100 with 15 blinks and max 30 with 10 stays steady.
	/// </summary>
	private void UpdateStaminaBarTwinkel()
	{
		float maxStamina = Ingame.inst.player.GetMaxStamina();
		float curStamina = Ingame.inst.player.GetStamina();

		TweenColor progressResultColor = StaminaResultProgress.GetComponent<TweenColor>();
		if (curStamina > 20f || maxStamina < 40f) {
			progressResultColor.value = new Color32(181, 218, 238, 255);
			progressResultColor.enabled = false;
		}
		else if(curStamina <= 20f) {
			progressResultColor.enabled = true;
			progressResultColor.ResetToBeginning();
			progressResultColor.PlayForward();
		}
	}

	/// <summary>
	/// Shared by the up and down health coroutines; the delay coroutines set it false after one
	/// frame so only the newest easing continues.
	/// </summary>
	private bool HpBarMovingNow = false;
	private float HpBarCurrent;
	private float StBarCurrent;
	private float TempHpCurrent;
	private float TempStCurrent;

	/// <summary>
	/// Snaps the main bar to the new fraction, waits a frame so older easings see the flag and
	/// stop, then eases the result bar.
	/// </summary>
	private IEnumerator IeMoveHPBarUpDelay()
	{
		this.SetHealthBar( this.hpPercent );

		yield return null;

		this.HpBarMovingNow = false;
		StartCoroutine( this.IeMoveHPBarUp( this.hpPercent ) );
	}

	/// <summary>
	/// Each step closes 4 times deltaTime of the remaining gap and then starts a fresh coroutine;
	/// at 60 fps a gap of 0.5 becomes about 0.467. Within 0.011 of the target the bar snaps and the
	/// chain ends.
	/// </summary>
	private IEnumerator IeMoveHPBarUp( float _BarResult )
	{
		if ( this.HpBarMovingNow == true )
		{
			yield break;
		}
		else
		{
			this.HpBarCurrent = this.HealthResultProgress.value;

			if ( _BarResult >= this.HpBarCurrent )
			{
				this.TempHpCurrent = _BarResult - this.HpBarCurrent;
			}
			else
			{
				this.TempHpCurrent = this.HpBarCurrent - _BarResult;
			}

			if ( this.TempHpCurrent > 0.011f )
			{
				if ( _BarResult > this.HpBarCurrent )
				{
					this.HpBarCurrent += ( this.TempHpCurrent * 4 * Time.deltaTime );
				}

				this.SetResultHealthBar( this.HpBarCurrent );
				yield return null;

				StartCoroutine( this.IeMoveHPBarUp( _BarResult ) );
			}
			else
			{
				this.SetResultHealthBar( _BarResult );
			}
		}
	}

	/// <summary>
	/// Mirror of the rise path: the result bar jumps down first and the main bar eases after it.
	/// </summary>
	private IEnumerator IeMoveHPBarDownDelay()
	{
		this.SetResultHealthBar( this.hpPercent );

		yield return null;

		this.HpBarMovingNow = false;
		StartCoroutine( this.IeMoveHPBarDown( this.hpPercent ) );
	}

	/// <summary>
	/// Same easing as IeMoveHPBarUp, applied downward on the main bar.
	/// </summary>
	private IEnumerator IeMoveHPBarDown( float _BarResult )
	{
		if ( this.HpBarMovingNow == true )
		{
			yield break;
		}
		else
		{
			this.HpBarCurrent = this.HealthProgress.value;

			if ( _BarResult >= this.HpBarCurrent )
			{
				this.TempHpCurrent = _BarResult - this.HpBarCurrent;
			}
			else
			{
				this.TempHpCurrent = this.HpBarCurrent - _BarResult;
			}

			if ( this.TempHpCurrent > 0.011f )
			{
				if ( this.HpBarCurrent > _BarResult )
				{
					this.HpBarCurrent -= ( this.TempHpCurrent * 4 * Time.deltaTime );
				}

				this.SetHealthBar( this.HpBarCurrent );
				yield return null;

				StartCoroutine( this.IeMoveHPBarDown( _BarResult ) );
			}
			else
			{
				this.SetHealthBar( _BarResult );
			}
		}
	}

	private void SetStaminaBar(float _Percent)
	{
		this.StaminaProgress.value = _Percent;
	}

	private void SetResultStaminaBar(float _Percent)
	{
		this.StaminaResultProgress.value = _Percent;
	}

	private float fStaminaPercent;
	private float beforeStaminaPoint;
	private bool isChangeST;
	private bool StBarMovingNow = false;
	/// <summary>
	/// The raw current is stored before clamping, so 110 out of 100 shows "100 / 100" while the bar
	/// fraction is 1.1.
	/// </summary>
	public void SetStamina(float _Current, float _Max)
	{
		CurrentStaminaPoint = _Current;
		MaxStaminaPoint = _Max;
		if (_Current > _Max)
		{
			_Current = _Max;
		}

		// The previous stamina is taken from the model the first time or after it reaches zero,
		// unless the game has ended.
		if (this.beforeStaminaPoint <= 0
		    && AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND)
		{
			this.beforeStaminaPoint = Ingame.inst.player.ability.stamina;
		}
		this.isChangeST = this.CheckEffect(this.beforeStaminaPoint - _Current);
		// The change sprite shows on any rise or on a drop of 8 or more: a drop of 5 hides it, a
		// drop of 8 or a gain of 1 shows it.
		this.sprStaminaBar.gameObject.SetActive(
		CheckStaminaEffect(this.beforeStaminaPoint - _Current));
		this.beforeStaminaPoint = _Current;

		this.lbStaminaValue.text = string.Format( "{0} / {1}", ( int )_Current, ( int )_Max );
		this.fStaminaPercent     = ( float )( ( float )CurrentStaminaPoint / ( float )MaxStaminaPoint );

		this.MoveStaminaBar( this.fStaminaPercent );
	}
	private bool CheckStaminaEffect(float damage)
	{
		if (damage < 0.0f)
			return true;
		else if (damage >= 8.0f)
			return true;
		return false;
	}

	private IEnumerator RepeatStaminaMoveBar()
	{
		if (fStaminaPercent > StaminaProgress.value)
		{
			StaminaProgress.value -= 0.01f;
		}
		else if (fStaminaPercent < StaminaProgress.value)
		{
			StaminaProgress.value = fStaminaPercent;
		}

		if (fStaminaPercent < StaminaResultProgress.value)
		{
			StaminaResultProgress.value -= 0.01f;
		}
		else if (fStaminaPercent > StaminaResultProgress.value)
		{
			StaminaResultProgress.value = fStaminaPercent;
		}

		yield return null;
		StartCoroutine(RepeatStaminaMoveBar());
	}

	/// <summary>
	/// Same structure as MoveHealthBar with stamina colors; the blink state is updated after any
	/// animation starts.
	/// </summary>
	private void MoveStaminaBar( float _Percent )
	{
		if ( _Percent < this.StaminaResultProgress.value )
		{
			this.sprStaminaBar.color = new Color32(165, 46, 42, 255);
			this.StBarMovingNow      = true;
			StartCoroutine( this.IeMoveSTBarDownDelay() );
		}
		else if ( _Percent > this.StaminaResultProgress.value )
		{
			this.sprStaminaBar.color = new Color32(182, 234, 255, 255);
			this.StBarMovingNow      = true;
			StartCoroutine( this.IeMoveSTBarUpDelay() );
		}

		this.UpdateStaminaBarTwinkel();
	}

	/// <summary>
	/// Waits 0.2 seconds, not one frame, before easing the result bar up, so stamina gains pause
	/// longer than health gains.
	/// </summary>
	private IEnumerator IeMoveSTBarUpDelay()
	{
		this.SetStaminaBar( this.fStaminaPercent );

		yield return new WaitForSeconds(0.2f);

		this.StBarMovingNow = false;
		StartCoroutine( this.IeMoveSTBarUp( this.fStaminaPercent ) );
	}

	/// <summary>
	/// Same easing as the health version: 4 times deltaTime of the gap per frame, snapping once
	/// within 0.011.
	/// </summary>
	private IEnumerator IeMoveSTBarUp( float _BarResult )
	{
		if ( this.StBarMovingNow == true )
		{
			yield break;
		}
		else
		{
			this.StBarCurrent = this.StaminaResultProgress.value;

			if ( _BarResult >= this.StBarCurrent )
			{
				this.TempStCurrent = _BarResult - this.StBarCurrent;
			}
			else
			{
				this.TempStCurrent = this.StBarCurrent - _BarResult;
			}

			if ( this.TempStCurrent > 0.011f )
			{
				if ( _BarResult > this.StBarCurrent )
				{
					this.StBarCurrent += ( this.TempStCurrent * 4 * Time.deltaTime );
				}

				this.SetResultStaminaBar( this.StBarCurrent );
				yield return null;

				StartCoroutine( this.IeMoveSTBarUp( _BarResult ) );
			}
			else
			{
				this.SetResultStaminaBar( _BarResult );
			}
		}
	}

	/// <summary>
	/// On a drop the result bar snaps down first, one frame passes, then the main bar eases after
	/// it.
	/// </summary>
	private IEnumerator IeMoveSTBarDownDelay()
	{
		this.SetResultStaminaBar( this.fStaminaPercent );

		yield return null;

		this.StBarMovingNow = false;
		StartCoroutine( this.IeMoveSTBarDown( this.fStaminaPercent ) );
	}

	/// <summary>
	/// Eases the main stamina bar down toward the target with the same rule and snap threshold.
	/// </summary>
	private IEnumerator IeMoveSTBarDown( float _BarResult )
	{
		if ( this.StBarMovingNow == true )
		{
			yield break;
		}
		else
		{
			this.StBarCurrent = this.StaminaProgress.value;

			if ( _BarResult >= this.StBarCurrent )
			{
				this.TempStCurrent = _BarResult - this.StBarCurrent;
			}
			else
			{
				this.TempStCurrent = this.StBarCurrent - _BarResult;
			}

			if ( this.TempStCurrent > 0.011f )
			{
				if ( this.StBarCurrent > _BarResult )
				{
					this.StBarCurrent -= ( this.TempStCurrent * 4 * Time.deltaTime );
				}

				this.SetStaminaBar( this.StBarCurrent );
				yield return null;

				StartCoroutine( this.IeMoveSTBarDown( _BarResult ) );
			}
			else
			{
				this.SetStaminaBar( _BarResult );
			}
		}
	}

	#region Transform
	//////////////////패널 알파값//////////////////
	public void SetAlphaBasicPanel( float _Alpha )
	{
		// Fades the whole HUD panel, children included.
		BasicPanel.alpha = _Alpha;
	}

	public void SetAlphaInfoCommandPanel( float _Aplha )
	{
		InfoCommand.alpha = _Aplha;
	}

	//캐릭터 검색 핸들러 알파값 지정 함수
	public void SetAlphaSearchCollider( float _Alpha )
	{
		// Reads the UIWidget from the search collider object each call.
		searchCollider.GetComponent<UIWidget>().alpha = _Alpha;
	}

	public void SetAlphaInventory( float _Alpha )
	{
		InfoInventory.alpha = _Alpha;
	}

	public void SetAlphaCharacterStatus( float _Alpha )
	{
		InfoStatus.alpha = _Alpha;
	}

	public void SetAlphaNavigator( float _Alpha )
	{
	}

	public void SetAppearNavigator()
	{
	}

	public void SetDisappearNavigator()
	{
	}

	/////////////////////////액션 명령/////////////////////////
	public void SetAlphaFieldCommand( float _Alpha )
	{
		// The field and combat command roots each carry a UIWidget whose alpha fades the whole
		// set.
		FieldCommand.GetComponent<UIWidget>().alpha = _Alpha;
	}
	public void SetAlphaCombatCommand( float _Alpha )
	{
		CombatCommand.GetComponent<UIWidget>().alpha = _Alpha;
	}
	#endregion


	#endregion

	/// <summary>
	/// Above 15 seconds is Safe, 11 to 15 is Warning and 10 or less is Danger; ShowTime calls this
	/// only for positive times.
	/// </summary>
	private void SetMinimapState(int leftTime)
	{
		if (15 < leftTime)
			this.minimapState = MINIMAP_STATE.Safe;
		else if (10 < leftTime && leftTime < 16)
			this.minimapState = MINIMAP_STATE.Warning;
		else if (leftTime < 11)
			this.minimapState = MINIMAP_STATE.Danger;
	}

	/// <summary>
	/// Starts at Danger, so the pre-restriction log in ShowTime needs an earlier reading above 15
	/// to reach Safe first.
	/// </summary>
	private MINIMAP_STATE minimapState = MINIMAP_STATE.Danger;
	private enum MINIMAP_STATE
	{
		Safe, Warning, Danger
	}

}
