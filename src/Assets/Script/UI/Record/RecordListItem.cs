/*
 * Fills one row of a scrollable battle-record list from a BattleHistory and lets the row expand
 * into a detail panel. Init must run first: it caches the labels, sprites, textures and tooltips
 * under the child tab button's Summary and Detail nodes, and builds the texture list that SetDepth
 * renumbers. LoadData sets the row's expand state and always fills the summary. It fills the
 * detail only when the row is expanded, and it rebinds the tab button callbacks so that a later
 * expansion fills the detail on demand. The isInitDetail flag stops the detail from being rebuilt
 * for the same record, and LoadSummary clears it.
 */
using BlackSurvival.Model;
using System;
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

public class RecordListItem : MonoBehaviour
{
	private UIPanel uiPanel;
	private Transform detail;
	private Transform summary;
	private ArchLeagueTabButton tabButton;

	private BattleHistory battleHistory;

	/// <summary>
	/// True once LoadDetail has filled the detail widgets for the record in battleHistory.
	/// LoadSummary resets it, so the next record's detail is rebuilt.
	/// </summary>
	private bool isInitDetail = false;

	//Summary
	private UITexture characterTex;
	private UISprite potentialSprite;
	private Transform detailEquipContainer;
	private Transform detailInventoryContainer;
	private Transform summaryEquipContainer;
	private UITexture[] summaryEquip;
	private UITexture[] detailEquip;
	private UITexture[] detailInventory;
	private UILabel gameTypeLabel;
	private UISprite gameTypeSprite;
	private UILabel liveTime;
	private UILabel gameStartTime;
	private UILabel rank;
	private UILabel teamScore;


	private Transform detailInfo;
	private UILabel gamePerson;
	private UILabel killLabel1;
	private UILabel killLabel2;
	private UILabel playDamage;
	private UILabel monsterDamage;
	private UILabel level;
	private UILabel attack;
	private UILabel defence;
	private UILabel familiarity;
	private UISprite _researchIcon;

	/// <summary>
	/// Built once in Init in a fixed order: the character texture, then summary and detail
	/// equipment in pairs by slot, then inventory. SetDepth hands out depths in this same order.
	/// </summary>
	private List<UITexture> textureList = new List<UITexture>();
	/// <summary>
	/// Each tooltip is taken from the parent Item_N node of the matching texture, so slot i here
	/// belongs to texture slot i.
	/// </summary>
	private ArchTooltip[] summaryEquipTooltip = new ArchTooltip[EQUIP_NUM];
	private ArchTooltip[] detailEquipTooltip = new ArchTooltip[EQUIP_NUM];
	private ArchTooltip[] detailInvenTooltip = new ArchTooltip[INVENTORY_NUM];



	//LABEL COLOR
	private static readonly Color RANK_COLOR = new Color(216f/255f, 30f/255f, 38f/255f, 255f/255f);
	private static readonly Color NORMAL_COLOR = new Color(243f/255f, 143f/255f, 91f/255f, 255f/255f);
	private static readonly Color SINGLE_COLOR = new Color(30f/255f, 142f/255f, 217f/255f, 255f/255f);
	private static readonly Color PRIVATE_COLOR = new Color(145f/255f, 145f/255f, 145f/255f, 255f/255f);
	private static readonly Color SCENARIO_COLOR = new Color(118f/255f, 83f/255f, 121f/255f, 255f/255f);
	private static readonly Color TEAM_COLOR = new Color32(141, 199, 133, 255);
	private static readonly Color TOURNAMENT_COLOR = new Color32(255, 184, 54, 255);

	private static readonly Color RANK_LABEL_1_COLOR = new Color(232f/255f, 223f/255f, 164f/255f, 255f/255f);
	private static readonly Color RANK_LABEL_2_COLOR = new Color(255f/255f, 232f/255f, 251f/255f, 255f/255f);
	private static readonly Color RANK_LABEL_3_COLOR = new Color(236f/255f, 160f/255f, 136f/255f, 255f/255f);
	private static readonly Color RANK_LABEL_4_COLOR = new Color(255f/255f, 255f/255f, 255f/255f, 255f/255f);

	private static readonly Color RANK_LABEL_1_GRA_COLOR = new Color(165f/255f, 98f/255f, 27f/255f, 255f/255f);
	private static readonly Color RANK_LABEL_2_GRA_COLOR = new Color(84f/255f, 88f/255f, 107f/255f, 255f/255f);
	private static readonly Color RANK_LABEL_3_GRA_COLOR = new Color(160f/255f, 82f/255f, 73f/255f, 255f/255f);
	private static readonly Color RANK_LABEL_4_GRA_COLOR = new Color(129f/255f, 134f/255f, 145f/255f, 255f/255f);
	/// <summary>
	/// The team and tournament layouts use TEAM_RANK_POSITION, which is 10 units lower than this
	/// default.
	/// </summary>
	private static readonly Vector2 DEFAULT_RANK_POSITION = new Vector2(450, -80);
	private static readonly Vector2 TEAM_RANK_POSITION = new Vector2(450, -90);
	/// <summary>
	/// SetDepth adds this base to depthLevel times 20.
	/// </summary>
	private const int INITIAL_DEPTH = 100;

	private const int INVENTORY_NUM = 6;
	private const int EQUIP_NUM = 6;
	/// <summary>
	/// Tells whether the row's vertical span overlaps the clipping panel. The top edge is the row's
	/// world y. The bottom edge comes from doubling the bounds' extents.y to get the full height,
	/// placing a local point that far below localPosition.y, and transforming that point to world
	/// space. The row counts as visible when the panel's bottom corner (worldCorners[0]) is below
	/// the top edge and its top corner (worldCorners[1]) is above the bottom edge.
	/// </summary>
	public bool IsShowing()
	{

		var b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		var localTargetCorner = new Vector2(0f, transform.localPosition.y - b.extents.y * 2f);
		var world2 = transform.TransformPoint(localTargetCorner);
		var target = transform.position.y;
		var y = world2.y;
		if (uiPanel.worldCorners[0].y < target && uiPanel.worldCorners[1].y > y)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Must run before LoadData or SetDepth. Every found component is used later without a check,
	/// so the named child paths must exist in the prefab.
	/// </summary>
	public void Init()
	{
		uiPanel = NGUITools.FindInParents<UIPanel>(this.transform);
		tabButton = transform.GetComponentInChildren<ArchLeagueTabButton>();
		detail = AcGameObject.FindComponent<Transform>(this.tabButton.transform, "Detail");
		summary = AcGameObject.FindComponent<Transform>(this.tabButton.transform, "Summary");

		//Summary
		characterTex = AcGameObject.FindComponent<UITexture>(summary, "Character");
		potentialSprite = AcGameObject.FindComponent<UISprite>(summary, "Character/Potential");
		gameTypeLabel = AcGameObject.FindComponent<UILabel>(summary, "GameTime/GameType/Label");
		gameTypeSprite = AcGameObject.FindComponent<UISprite>(summary, "GameTime/GameType");
		liveTime = AcGameObject.FindComponent<UILabel>(summary, "GameTime/LiveTime");
		gameStartTime = AcGameObject.FindComponent<UILabel>(summary, "GameTime/GameStartTime");
		rank = AcGameObject.FindComponent<UILabel>(summary, "Rank");
		teamScore = AcGameObject.FindComponent<UILabel>(summary, "TeamScore");

		detailInfo = AcGameObject.FindComponent<Transform>(detail, "DetailInfo");
		gamePerson = AcGameObject.FindComponent<UILabel>(detailInfo, "GamePerson");
		killLabel1 = AcGameObject.FindComponent<UILabel>(detailInfo, "KillLabel1");
		killLabel2 = AcGameObject.FindComponent<UILabel>(detailInfo, "KillLabel2");
		playDamage = AcGameObject.FindComponent<UILabel>(detailInfo, "PlayerDamage");
		monsterDamage = AcGameObject.FindComponent<UILabel>(detailInfo, "MonsterDamage");
		level = AcGameObject.FindComponent<UILabel>(detailInfo, "Level");
		attack = AcGameObject.FindComponent<UILabel>(detailInfo, "Attack");
		defence = AcGameObject.FindComponent<UILabel>(detailInfo, "Defence");
		familiarity = AcGameObject.FindComponent<UILabel>(detailInfo, "Familiarity");


		summaryEquipContainer = AcGameObject.FindComponent<Transform>(summary, "EquipSummary");
		detailEquipContainer = AcGameObject.FindComponent<Transform>(detail, "Equip");
		detailInventoryContainer = AcGameObject.FindComponent<Transform>(detail, "Inventory");
		_researchIcon = AcGameObject.FindComponent<UISprite>(summary, "Character/ResearchResult/Icon");

		// The null checks here and the count check on textureList let repeated Init calls keep the
		// first cached arrays. Without them the lookups would run again and duplicate entries
		// would be added.
		if (null == summaryEquip)
		{
			summaryEquip = new UITexture[6];
			for (int i = 0; i < 6; i++)
			{
				summaryEquip[i] = AcGameObject.FindComponent<UITexture>(summaryEquipContainer, string.Format("Item_{0}/Texture", i));
				summaryEquipTooltip[i] = summaryEquip[i].parent.GetComponent<ArchTooltip>();
			}
		}
		if (null == detailEquip)
		{
			detailEquip = new UITexture[6];
			for (int i = 0; i < 6; i++)
			{
				detailEquip[i] = AcGameObject.FindComponent<UITexture>(detailEquipContainer, string.Format("EquipDetail/Item_{0}/Texture", i));
				detailEquipTooltip[i] = detailEquip[i].parent.GetComponent<ArchTooltip>();
			}
		}
		if (null == detailInventory)
		{
			detailInventory = new UITexture[6];
			for (int i = 0; i < 6; i++)
			{
				detailInventory[i] = AcGameObject.FindComponent<UITexture>(detailInventoryContainer, string.Format("InventoryDetail/Item_{0}/Texture", i));
				detailInvenTooltip[i] = detailInventory[i].parent.GetComponent<ArchTooltip>();
			}
		}

		// With 6 equipment and 6 inventory slots, the list holds 19 textures: index 0 is the
		// character, indices 1 to 12 alternate summary and detail equipment, and indices 13 to 18
		// are inventory.
		if (0 >= textureList.Count)
		{
			textureList.Add(characterTex);
			for (int i = 0; i < EQUIP_NUM; i++)
			{
				textureList.Add(summaryEquip[i]);
				textureList.Add(detailEquip[i]);
			}
			textureList.AddRange(detailInventory);
		}
	}

	/// <summary>
	/// The expanded state is the tab button's pushed state. The manager reads it to store the state
	/// before it reuses the row for another record.
	/// </summary>
	public bool IsOpend()
	{
		return tabButton.IsPushed();
	}

	/// <summary>
	/// isExtened either shows the detail at full scale or collapses its y-scale to 0, and pushes or
	/// pops the tab button to match. The handlers are cleared before they are added so that a
	/// reused row does not stack callbacks from earlier records. The lambdas read
	/// this.battleHistory when the event fires, so they always act on the record loaded last.
	/// </summary>
	public void LoadData(BattleHistory battleHistory, bool isExtened)
	{
		if (isExtened)
		{
			detail.localScale = new Vector3(1, 1, 1);
			tabButton.PushButton();
		}
		else
		{
			detail.localScale = new Vector3(1, 0, 1);
			tabButton.PopButton();
		}

		this.gameObject.SetActive(true);
		this.battleHistory = battleHistory;
		// This must come before LoadDetail. LoadSummary clears isInitDetail, and LoadDetail copies
		// the equipment textures from the summary slots.
		LoadSummary(this.battleHistory);
		if (isExtened)
		{
			LoadDetail(this.battleHistory);
		}

		tabButton.onSelect.Clear();
		tabButton.onSelect.Add(new EventDelegate(() =>
		{
			LoadDetail(this.battleHistory);
			DetailActive(true);
		}));

		tabButton.onDeselect.Clear();
		tabButton.onDeselect.Add(new EventDelegate(() =>
		{
			DetailActive(false);
		}));
	}

	private void LoadSummary(BattleHistory battleHistory)
	{
		// Game modes 40, 41 and 6 take the team-score path. LoadDetail repeats the same test to
		// choose its label layout.
		bool isTeam = battleHistory.gameMode == 40 || battleHistory.gameMode == 41 || battleHistory.gameMode == 6;
		// Values below 10 are matched as raw numbers. Values of 10 and above are cast to PlayMode
		// and matched by enum member. Any unmatched value gets an empty label and the private
		// colour.
		if (battleHistory.gameMode < 10)
		{
            switch (battleHistory.gameMode)
            {
            case 0:
                gameTypeLabel.text = LocalizationDB.Dynamic("일반");
                gameTypeSprite.color = NORMAL_COLOR;
                break;
            case 1:
                gameTypeLabel.text = LocalizationDB.Dynamic("시나리오");
                gameTypeSprite.color = SCENARIO_COLOR;
                break;
            case 2:
                gameTypeLabel.text = LocalizationDB.Dynamic("비공개");
                gameTypeSprite.color = PRIVATE_COLOR;
                break;
            case 3:
                gameTypeLabel.text = LocalizationDB.Dynamic("랭크");
                gameTypeSprite.color = RANK_COLOR;
                break;
            case 5:
                gameTypeLabel.text = LocalizationDB.Dynamic("싱글");
                gameTypeSprite.color = SINGLE_COLOR;
                break;
            case 6:
                gameTypeLabel.text = LocalizationDB.Dynamic("팀대전");
                gameTypeSprite.color = TEAM_COLOR;
                break;
            default:
                gameTypeLabel.text = string.Empty;
                gameTypeSprite.color = PRIVATE_COLOR;
                break;
            }
		}
		else
		{
            var playMode = (PlayMode)battleHistory.gameMode;
            switch (playMode)
            {
            case PlayMode.NORMAL:
                gameTypeLabel.text = LocalizationDB.Dynamic("일반");
                gameTypeSprite.color = NORMAL_COLOR;
                break;
            case PlayMode.SCENARIO:
                gameTypeLabel.text = LocalizationDB.Dynamic("시나리오");
                gameTypeSprite.color = SCENARIO_COLOR;
                break;
            case PlayMode.HIDDEN:
                gameTypeLabel.text = LocalizationDB.Dynamic("비공개");
                gameTypeSprite.color = PRIVATE_COLOR;
                break;
            case PlayMode.RANK:
                // A rank game with the upgrade flag set shows the promotion key instead of the
                // plain rank key.
                if (battleHistory.upgrade)
                {
                    gameTypeLabel.text = LocalizationDB.Dynamic("Promotion_System_01");
                }
                else
                {
                    gameTypeLabel.text = LocalizationDB.Dynamic("랭크");
                }
                gameTypeSprite.color = RANK_COLOR;
                break;
            case PlayMode.AI:
                gameTypeLabel.text = LocalizationDB.Dynamic("싱글");
                gameTypeSprite.color = SINGLE_COLOR;
                break;
            case PlayMode.TEAM:
                gameTypeLabel.text = LocalizationDB.Dynamic("팀대전");
                gameTypeSprite.color = TEAM_COLOR;
                break;
            case PlayMode.TEAM_PRIVATE:
                // These two modes take their label text from the enum's GetName instead of from a
                // localization key.
                gameTypeLabel.text = playMode.GetName();
                gameTypeSprite.color = PRIVATE_COLOR;
                break;
            case PlayMode.TOURNURMENT:
                gameTypeLabel.text = playMode.GetName();
                gameTypeSprite.color = TOURNAMENT_COLOR;
                break;
            default:
                gameTypeLabel.text = string.Empty;
                gameTypeSprite.color = PRIVATE_COLOR;
                break;
            }
		}

		// The stored time is converted to local time and zero-padded: for example, hour 9 and
		// minute 5 print as 09:05.
		var startTime = battleHistory.battleDtm.ToLocalTime();
		gameStartTime.text = $"{startTime.Year}-{startTime.Month:00}-{startTime.Day:00} {startTime.Hour:00}:{startTime.Minute:00}";
		if (isTeam)
		{
			// Uses NGUI inline colour tags, red score first and then blue, each padded to two
			// digits, so 7 and 12 print as 07 : 12.
			teamScore.text = $"[B24142]{battleHistory.redTeamScore:00}[-] : [0D7B90]{battleHistory.blueTeamScore:00}[-]";
			rank.text = TeamRankLabel(battleHistory.teamNumber, battleHistory.redTeamScore, battleHistory.blueTeamScore);
			rank.transform.localPosition = TEAM_RANK_POSITION;
			// The colour depends only on isWin, while the text comes from comparing scores against
			// teamNumber in TeamRankLabel.
			rank.color = battleHistory.isWin ? RANK_LABEL_1_COLOR : RANK_LABEL_4_COLOR;
			rank.gradientBottom = battleHistory.isWin ? RANK_LABEL_1_GRA_COLOR : RANK_LABEL_4_GRA_COLOR;

			liveTime.text = string.Empty;
		}
		else
		{
			// Mode 50 shows the tournament stage, final or preliminary as the tournament manager
			// decides, in the teamScore label. It also uses the lower rank position.
			if (battleHistory.gameMode == 50)
			{
				var stageName = AcSingleton<AcTournamentManager>.Instance.IsFinalStage(battleHistory.tournamentStage) ?
						LocalizationDB.Dynamic("TOURNAMENT_FINAL") : LocalizationDB.Dynamic("TOURNAMENT_PRELIMINARY");

				teamScore.text = LocalizationDB.StringFormat("TOURNAMENT_11", stageName);
				rank.transform.localPosition = TEAM_RANK_POSITION;
			}
			else
			{
				teamScore.text = string.Empty;
				rank.transform.localPosition = DEFAULT_RANK_POSITION;
			}


			rank.text = LocalizationDB.StringFormat("최종 {0}위", battleHistory.rank);
			// Only rank 1 gets the first colour pair. Ranks 2 and 3 and every other rank share
			// pair 4.
			switch (battleHistory.rank)
			{
				case 1:
					rank.color = RANK_LABEL_1_COLOR;
					rank.gradientBottom = RANK_LABEL_1_GRA_COLOR;
					break;
				case 2:
					rank.color = RANK_LABEL_4_COLOR;
					rank.gradientBottom = RANK_LABEL_4_GRA_COLOR;
					break;
				case 3:
					rank.color = RANK_LABEL_4_COLOR;
					rank.gradientBottom = RANK_LABEL_4_GRA_COLOR;
					break;
				default:
					rank.color = RANK_LABEL_4_COLOR;
					rank.gradientBottom = RANK_LABEL_4_GRA_COLOR;
					break;
			}
		}
		// Shows the minute and second components of the span. For example, 125 seconds shows as 2
		// and 5.
		var liveTempTime = TimeSpan.FromSeconds(battleHistory.playTimeSeconds);
		liveTime.text = LocalizationDB.StringFormat("{0}분 {1}초 생존", liveTempTime.Minutes, liveTempTime.Seconds);
		characterTex.mainTexture = null;
		characterTex.mainTexture = GameDB.character.GetProfileSprite(battleHistory.characterSkinType);

		potentialSprite.spriteName = string.Empty;
		// The skill icon is shown only for a positive skill id. Zero or less hides the sprite.
		if (0 < battleHistory.potentialSkill)
		{
			potentialSprite.spriteName = GameDB.skill.Find(battleHistory.potentialSkill).GetIconSprite();
			potentialSprite.gameObject.SetActive(true);
		}
		else
		{
			potentialSprite.gameObject.SetActive(false);
		}
		
		// Slot order is weapon, head, arm, chest, leg, trinket. This matches Item_0 to Item_5 in
		// the prefab and the same array in LoadDetail.
		int[] equip = new int[6];
		equip[0] = battleHistory.weapon;
		equip[1] = battleHistory.head;
		equip[2] = battleHistory.arm;
		equip[3] = battleHistory.chest;
		equip[4] = battleHistory.leg;
		equip[5] = battleHistory.trinket;

		// Every tooltip is cleared first, so an empty slot on a reused row shows no item name left
		// from the previous record.
		for (int i = 0; i < summaryEquipTooltip.Length; ++i)
		{
			summaryEquipTooltip[i].Text = string.Empty;
		}

		for (int i = 0; i < summaryEquip.Length && i < equip.Length; i++)
		{
			summaryEquip[i].mainTexture = null;
			// An id of 0 means an empty slot, which keeps the null texture and blank tooltip set
			// above.
			if (0 != equip[i])
			{
				Texture2D iconTex = GameDB.item.GetIconTexture(equip[i]);
				var itemColorName = GameDB.item.Find(equip[i]).GetItemColorName();
				summaryEquip[i].mainTexture = iconTex;
				summaryEquipTooltip[i].Hide();
				summaryEquipTooltip[i].Text = itemColorName;
				summaryEquipTooltip[i].SetDepth(1000);
			}
		}

		// Forces the next LoadDetail call to rebuild for this record instead of keeping the
		// previous record's detail.
		isInitDetail = false;

		// When there is no perk data, the research icon is hidden and the method ends here.
		// Otherwise the main perk icon is shown.
		var perkData = battleHistory.GetPerkData();
		if (perkData == null)
		{
			_researchIcon.gameObject.SetActive(false);
			return;
		}

		_researchIcon.gameObject.SetActive(true);
		_researchIcon.spriteName = perkData.GetPerkIconName_Main();
	}

	/// <summary>
	/// Team 1 wins when the red score is higher, and team 2 wins when the blue score is higher.
	/// Equal scores give the draw key. For example, team 2 with 3 : 5 gets the win key. Any other
	/// team number returns "???".
	/// </summary>
	private string TeamRankLabel(int teamNumber, int redTeamScore, int blueTeamScore)
	{
		switch (teamNumber)
		{
			case 1:
				if (redTeamScore > blueTeamScore)
				{
					return LocalizationDB.Dynamic("승리");
				}
				else if (redTeamScore < blueTeamScore)
				{
					return LocalizationDB.Dynamic("패배");
				}
				else
				{
					return LocalizationDB.Dynamic("무승부");
				}
			case 2:
				if (redTeamScore < blueTeamScore)
				{
					return LocalizationDB.Dynamic("승리");
				}
				else if (redTeamScore > blueTeamScore)
				{
					return LocalizationDB.Dynamic("패배");
				}
				else
				{
					return LocalizationDB.Dynamic("무승부");
				}
		}
		return "???";
	}

	/// <summary>
	/// Called from LoadData when the row is expanded and from the tab select callback. It returns
	/// early when the detail for the current record is already filled.
	/// </summary>
	private void LoadDetail(BattleHistory battleHistory)
	{
		if (isInitDetail)
		{
			return;
		}

		gamePerson.text = LocalizationDB.StringFormat("{0}인 참여", battleHistory.players);
		var killLabel = LocalizationDB.StringFormat("플레이어 킬: {0}", battleHistory.playerKill) + "\n" +	
										LocalizationDB.StringFormat("야생동물 킬: {0}", battleHistory.monsterKill);

		var assistLabel = $"{LocalizationDB.Dynamic("도움")}: {battleHistory.assistCount}\n{LocalizationDB.Dynamic("데스")}: {battleHistory.deadCount}";

		// In team modes, the first label holds kill counts and the second holds assists and
		// deaths. In other modes, the first label holds the cause of death and the second holds
		// kill counts.
		if (battleHistory.gameMode == 40 || battleHistory.gameMode == 41 || battleHistory.gameMode == 6)
		{
			killLabel1.text = killLabel;
			killLabel2.text = assistLabel;
		}
		else
		{
			// With no killer nickname, the death line is left empty.
			if (string.IsNullOrEmpty(battleHistory.killerNickname))
			{
				killLabel1.text = string.Empty;
				killLabel2.text = killLabel;
			}
			else
			{
				killLabel2.text = killLabel;
				switch (battleHistory.killerUnitType)
				{
					// A monster's nickname is passed through localization as a key. Any other
					// killer type shows the nickname as stored.
					case UnitType.MONSTER:
						killLabel1.text = LocalizationDB.StringFormat("몬스터 {0}에게 사망", LocalizationDB.Dynamic(battleHistory.killerNickname));
						break;
					default:
						killLabel1.text = LocalizationDB.StringFormat("유저 {0}에게 사망", battleHistory.killerNickname);
						break;
				}
			}
			
		}
		
		// Damage, offence and defence are truncated to integers for display.
		playDamage.text = LocalizationDB.StringFormat("플레이어에게 가한 데미지: {0}", (int)battleHistory.playerHitDamage);
		monsterDamage.text = LocalizationDB.StringFormat("야생동물에게 가한 데미지: {0}", (int)battleHistory.monsterHitDamage);
		level.text = $"{battleHistory.characterLevel} {LocalizationDB.Dynamic("레벨")}";
		attack.text = $"{LocalizationDB.Dynamic("공격")}: {(int)battleHistory.offence}";
		defence.text = $"{LocalizationDB.Dynamic("방어")}: {(int)battleHistory.defence}";

		AcE_WEAPON_TYPE weaponType = AcE_WEAPON_TYPE.NONE;
		float percentage = 0;
		// GetTopFamiliarity returns a weapon type and a percentage through out parameters. The
		// mastery rank data for that pair supplies the grade shown after the weapon name.
		battleHistory.GetTopFamiliarity(out weaponType, out percentage);
		CharacterMasteryRankData rankData = GameDB.battle.GetMasteryRankDataByWeaponType(weaponType, percentage);
		familiarity.text = $"{weaponType.GetName()} {rankData.grade.GetName()}";
		
		for (int i = 0; i < detailInvenTooltip.Length; ++i)
		{
			detailInvenTooltip[i].Text = string.Empty;
		}

		// The loop stops at the shorter of the widget array and the record's inventory array.
		for (int i = 0; i < detailInventory.Length && i < battleHistory.inventoryItems.Length; i++)
		{
			detailInventory[i].mainTexture = null;
			if (0 != battleHistory.inventoryItems[i])
			{
				detailInventory[i].mainTexture = GameDB.item.GetIconTexture(battleHistory.inventoryItems[i]);
				detailInvenTooltip[i].Hide();
				detailInvenTooltip[i].Text = GameDB.item.Find(battleHistory.inventoryItems[i]).GetItemColorName();

				detailInvenTooltip[i].SetDepth(1000);
			}
		}

		int[] equip = new int[6];
		equip[0] = battleHistory.weapon;
		equip[1] = battleHistory.head;
		equip[2] = battleHistory.arm;
		equip[3] = battleHistory.chest;
		equip[4] = battleHistory.leg;
		equip[5] = battleHistory.trinket;

		for (int i = 0; i < detailEquipTooltip.Length; ++i)
		{
			detailEquipTooltip[i].Text = string.Empty;
		}

		for (int i = 0; i < detailEquip.Length && i < equip.Length; i++)
		{
			// Copies the texture that LoadSummary already set for the same slot, so LoadSummary
			// must have run for this record first.
			detailEquip[i].mainTexture = summaryEquip[i].mainTexture;
			if (0 != equip[i])
			{
				
				var itemColorName = GameDB.item.Find(equip[i]).GetItemColorName();
				detailEquipTooltip[i].Hide();
				detailEquipTooltip[i].Text = itemColorName;
				detailEquipTooltip[i].SetDepth(1000);
			}
		}

		// Set only after every detail widget is filled, so the early return above skips a complete
		// detail.
		isInitDetail = true;
	}

	/// <summary>
	/// 깊이값을 주면 그 밑에 Texture의 깊이값을 전부 설정
	/// 20단위로 올라감
	/// </summary>
	public void SetDepth(int depthLevel)
	{
		// For example, depthLevel 2 starts at 140, and the 19 textures get depths 140 to 158. That
		// stays inside the 20-wide block, so neighbouring rows do not overlap.
		var depth = depthLevel * 20 + INITIAL_DEPTH;
		textureList.ForEach(x => x.depth = depth++);
	}

	/// <summary>
	/// Toggles the three detail sections. It does not change the detail scale that LoadData set.
	/// </summary>
	private void DetailActive(bool active)
	{
		detailInfo.gameObject.SetActive(active);
		detailEquipContainer.gameObject.SetActive(active);
		detailInventoryContainer.gameObject.SetActive(active);
	}

}
