/*
 * Fills one row of a player list (NGUI) from either an in-game EnemyInfomation or a spectator
 * PlayerInformation record. Init looks up the child widgets once by path. It is called from Awake
 * and again through InitConfig, so SetInfo also works on a row that has not yet run Awake. Both
 * SetInfo overloads follow the same order. First they show the row and reset colours and portrait.
 * Then they set the name, title, level, portrait and team mark, followed by the alive or dead tint
 * and the counters. Last come the six equipment slots, the research icon, mastery and potential.
 * Death and assist counters and team colours appear only in TEAM and TEAM_PRIVATE play modes.
 */
using BlackSurvival.Model;
using System;
using UnityEngine;

public class PlayerListItem : MonoBehaviour
{
	/// <summary>
	/// Neutral team-mark colour, used outside team modes, for team 0 and always in the spectator
	/// overload.
	/// </summary>
	private static readonly Color GRAY_COLOR = new Color(0.1f, 0.1f, 0.1f, 1f);

	protected GameObject parentView1;
	protected UITexture Img;
	protected UISprite Img_BG;
	protected UILabel KillCount;
	protected UILabel UserLevel;
	protected UILabel UserName;
	protected UILabel deadCount;
	protected UILabel assistCount;
	/// <summary>
	/// Holds the equipment item most recently read in SetEquipInfo.
	/// </summary>
	protected FieldItem TempItem;
	/// <summary>
	/// Name of the last encountered field type, or empty when that type is not found.
	/// </summary>
	protected string ShowMap;
	protected DateTime? MeetTime;
	protected UISprite potentialIcon;
	protected UISprite weaponType;
	protected UISprite researchIcon;
	protected MasteryUI masteryUI;
	protected UISprite myTeamMark;
	protected ResultDetailItem[] equipments;
	protected UITable _nameTable;
	protected UISprite _titleSprite;
	private bool init;

	private void Awake()
	{
		Init();
	}

	virtual protected void Init()
	{
		// The guard makes repeated calls from Awake and InitConfig look the widgets up only once.
		if (init)
			return;
		init = true;

		this.parentView1 = base.transform.Find("ParentView1").gameObject;
		this.Img = AcGameObject.FindComponent<UITexture>(base.transform, "Spr_CharProfile");
		this.Img_BG = AcGameObject.FindComponent<UISprite>(base.transform, "Spr_CharProfileBG");
		this.KillCount = AcGameObject.FindComponent<UILabel>(base.transform, "Label_KillCount");
		this.deadCount = AcGameObject.FindComponent<UILabel>(base.transform, "Label_DeathCount");
		this.UserLevel = AcGameObject.FindComponent<UILabel>(base.transform, "Label_Level");
		this.UserName = AcGameObject.FindComponent<UILabel>(base.transform, "Table/Label_Name");

		this.potentialIcon = AcGameObject.FindComponent<UISprite>(transform, "PotentialIcon");
		// Each row gets its own material using the gray shader variant for its portrait.
		this.Img.material = new UnityEngine.Material(UnityEngine.Shader.Find("Unlit/Transparent Colored (Gray)"));
		this.weaponType = AcGameObject.FindComponent<UISprite>(transform, "Icon_Mastery");
		// This lookup may yield null; SetResearchIcon checks for that.
		this.researchIcon = AcGameObject.FindComponent<UISprite>(gameObject, "ResearchResult", false);
		this.masteryUI = AcGameObject.FindComponent<MasteryUI>(transform, "Icon_Mastery_Grade");
		this.assistCount = AcGameObject.FindComponent<UILabel>(base.transform, "Label_AssistCount");
		ShowMap = "";
		MeetTime = null;

		TempItem = new FieldItem();
		myTeamMark = AcGameObject.FindComponent<UISprite>(base.transform, "MyTeamMark");

		this.equipments = new ResultDetailItem[6];
		for (int i = 0; i < 6; ++i)
		{
			// Slot children are numbered from one with two digits: i = 0 finds
			// "ParentView1/Items/Item_01" and i = 5 finds "Item_06".
			this.equipments[i] = AcGameObject.FindComponent<ResultDetailItem>(this.transform, string.Format("ParentView1/Items/Item_{0:00}", i + 1));
			this.equipments[i].Init();
		}

		this.parentView1.SetActive(true);

		this._nameTable = this.transform.Find("Table").GetComponent<UITable>();
		this._titleSprite = this._nameTable.transform.Find("Sprite_Title").GetComponent<UISprite>();
	}

	public GameObject GetParent()
	{
		return this.gameObject;
	}

	virtual protected void InitConfig()
	{
		Init();

		// Resets the portrait and text colours before each fill, so values from a previous record
		// do not persist.
		this.Img.mainTexture = GameDB.character.GetProfileSprite(0);

		this.UserName.color = GlobalConfig.color32_AliveList_Init;
		this.UserLevel.color = GlobalConfig.color32_AliveList_Init;
	}

	public virtual void SetInfo(EnemyInfomation enemy)
	{
		// A null record hides the row instead of filling it.
		if (enemy == null)
		{
			gameObject.SetActive(false);
			AcLogger.LogError("[AliveListItem.SetInfo] enemy is null");
			return;
		}

		if (this.gameObject.activeSelf == false)
		{
			this.gameObject.SetActive(true);
		}

		PlayMode playMode = Ingame.inst.game.PlayMode;
		InitConfig();
		this.SetName(enemy.userNickname);
		SetTitleSprite(GameDB.product.FindResearcherTitle(enemy.researcherTitleCode));
		this.SetLevel(enemy.level);
		this.SetAliveImg(enemy.activeCharacterSkinType);
		this.SetTeamMark(playMode, enemy.teamNumber);

		var type = GameDB.fieldType.Find(enemy.lastEncounteredFieldType);
		ShowMap = type == null ? string.Empty : type.Name;

		this.SetAliveList(enemy.Dead);
		this.SetKillCount(playMode, enemy.characterKillCount);
		this.SetDeadCount(playMode, enemy.deadCount);
		this.SetAssistCount(playMode, enemy.assistKillCount);

		this.SetEquipInfo(enemy.equipments);
		this.SetResearchIcon(enemy.GetPerkData());

		MeetTime = DateTime.Now;

		weaponType.spriteName = WeaponTypeExtension.GetIconName((AcE_WEAPON_TYPE)enemy.weaponType);

		// Mastery takes the weapon type from the equipped items, while the sprite above uses the
		// record's weaponType field.
		masteryUI.UpdateRank(enemy.veteranGrade, enemy.equipments.GetEquipedWeaponType(), 0);
		potentialIcon.spriteName = enemy.GetPotentialSprite();
		// An empty potential sprite name is replaced by a fixed default icon.
		if (potentialIcon.spriteName == "")
		{
			potentialIcon.spriteName = "SkillIcon_6001";
		}
	}

	public virtual void SetInfo(PlayerInformation player)
	{
		if (player == null)
		{
			gameObject.SetActive(false);
			AcLogger.LogError("[AliveListItem.SetInfo] enemy is null");
			return;
		}

		if (this.gameObject.activeSelf == false)
		{
			this.gameObject.SetActive(true);
		}

		PlayMode playMode = Spectator.inst.PlayMode;
		InitConfig();
		this.SetName(player.userNickname);
		SetTitleSprite(GameDB.product.FindResearcherTitle(player.researcherTitleCode));
		this.SetLevel((int)player.characterAbility.level);
		this.SetAliveImg(player.skinType);
		this.SetTeamMark(playMode, player.teamNumber);
		// Runs after SetTeamMark, so in this overload the team mark always ends up gray.
		this.myTeamMark.color = GRAY_COLOR;

		this.SetAliveList(player.isDead);
		this.SetKillCount(playMode, player.characterKillCount);
		this.SetDeadCount(playMode, player.deadCount);
		this.SetAssistCount(playMode, player.assistKillCount);

		this.SetEquipInfo(player.equipments);
		this.SetResearchIcon(player.GetPerkData());

		MeetTime = DateTime.Now;

		weaponType.spriteName = WeaponTypeExtension.GetIconName(player.weaponType);

		// A veteran grade of 0 is replaced by the grade derived from the weapon type.
		VeteranGrade grade = player.veteranGrade == 0 ? player.GetVeteranGradeByWeaponType() : player.veteranGrade;
		masteryUI.UpdateRank(grade, player.weaponType, 0);
		potentialIcon.spriteName = player.GetPotentialSprite();
	}

	public void SetTeamMark(PlayMode mode, int teamNumber)
	{
		if (mode != PlayMode.TEAM && mode != PlayMode.TEAM_PRIVATE)
		{
			this.myTeamMark.color = GRAY_COLOR;
			return;
		}

		// Team 0 stays gray, team 1 gets one fixed colour, and every other team number gets a
		// second one.
		if (teamNumber == 0)
		{
			this.myTeamMark.color = GRAY_COLOR;
		}
		else if (teamNumber == 1)
		{
			this.myTeamMark.color = new Color32(143, 57, 40, 255);
		}
		else
		{
			this.myTeamMark.color = new Color32(95, 115, 154, 255);
		}
	}

	public string GetNickName()
	{
		return this.UserName.text;
	}

	public void UnloadAllAssets()
	{
		// Null checks let this run even on a row whose Init never ran.
		if (this.Img != null)
		{
			this.Img.mainTexture = null;
		}

		if (this.equipments != null)
		{
			foreach (var equip in this.equipments)
			{
				equip.Clear();
			}
		}
	}

	virtual protected void SetAliveList(bool _Dead)
	{
		// Dead players are dimmed: name, level, kill count and portrait take color32_AliveList_1,
		// and the background takes color32_AliveList_2. The potential icon and its first child
		// turn gray.
		if (true == _Dead)
		{
			this.UserName.color = GlobalConfig.color32_AliveList_1;
			this.UserLevel.color = GlobalConfig.color32_AliveList_1;
			this.KillCount.color = GlobalConfig.color32_AliveList_1;
			Img.color = GlobalConfig.color32_AliveList_1;
			this.Img_BG.color = GlobalConfig.color32_AliveList_2;

			this.potentialIcon.color = Color.gray;
			this.potentialIcon.transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
		}
		else
		{
			this.UserName.color = GlobalConfig.color32_AliveList_Init;
			this.UserLevel.color = GlobalConfig.color32_AliveList_Init;
			this.KillCount.color = GlobalConfig.color32_AliveList_Init;
			Img.color = Color.white;
			this.Img_BG.color = GlobalConfig.color32_AliveList_Init;

			this.potentialIcon.color = Color.white;
			this.potentialIcon.transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
		}
	}

	public void SetEquipInfo(Equipments _Info)
	{
		// With no equipment record, all six slots are emptied.
		if (_Info == null)
		{
			foreach (var equip in this.equipments)
			{
				equip.Clear();
			}
		}
		else
		{
			// Each type has a fixed slot: weapon 0, head 1, chest 2, arm 3, leg 4, trinket 5. An
			// empty type clears its slot.
			if (_Info.GetEquipItem(ItemType.WEAPON) != null)
			{
				this.TempItem = _Info.GetEquipItem(ItemType.WEAPON);
				this.ChangeItemTexture(0, this.TempItem);
			}
			else
			{
				this.ClearItemTexture(0);
			}
			if (_Info.GetEquipItem(ItemType.HEAD_PROTECTOR) != null)
			{
				this.TempItem = _Info.GetEquipItem(ItemType.HEAD_PROTECTOR);
				this.ChangeItemTexture(1, this.TempItem);
			}
			else
			{
				this.ClearItemTexture(1);
			}
			if (_Info.GetEquipItem(ItemType.CHEST_PROTECTOR) != null)
			{
				this.TempItem = _Info.GetEquipItem(ItemType.CHEST_PROTECTOR);
				this.ChangeItemTexture(2, this.TempItem);
			}
			else
			{
				this.ClearItemTexture(2);
			}
			if (_Info.GetEquipItem(ItemType.ARM_PROTECTOR) != null)
			{
				this.TempItem = _Info.GetEquipItem(ItemType.ARM_PROTECTOR);
				this.ChangeItemTexture(3, this.TempItem);
			}
			else
			{
				this.ClearItemTexture(3);
			}
			if (_Info.GetEquipItem(ItemType.LEG_PROTECTOR) != null)
			{
				this.TempItem = _Info.GetEquipItem(ItemType.LEG_PROTECTOR);
				this.ChangeItemTexture(4, this.TempItem);
			}
			else
			{
				this.ClearItemTexture(4);
			}
			if (_Info.GetEquipItem(ItemType.TRINKET) != null)
			{
				this.TempItem = _Info.GetEquipItem(ItemType.TRINKET);
				this.ChangeItemTexture(5, this.TempItem);
			}
			else
			{
				this.ClearItemTexture(5);
			}
		}
	}

	virtual protected void ChangeItemTexture(int index, FieldItem item)
	{
		for (int i = 0; i < this.equipments.Length; i++)
		{
			if (i == index)
			{
				// A slot already showing the same item code is skipped, so unchanged equipment is
				// not reloaded.
				if (this.equipments[i].GetItemCode() == item.item)
					continue;
				this.equipments[i].Set(item);
			}
		}
	}

	private void ClearItemTexture(int index)
	{
		for (int i = 0; i < this.equipments.Length; i++)
		{
			if (i == index)
			{
				this.equipments[i].Clear();
			}
		}
	}

	public void SetName(string _NickName)
	{
		this.UserName.text = _NickName;
	}

	public void SetTitleSprite(ResearcherTitleType titleType)
	{
		if (this._nameTable == null || this._titleSprite == null)
			return;

		// The title sprite shows only for a found title with a positive code. The table is
		// repositioned afterwards so the name label moves to match.
		if (titleType != null && titleType.p_code > 0)
		{
			this._titleSprite.gameObject.SetActive(true);
			this._titleSprite.spriteName = titleType.p_texture;
		}
		else
		{
			this._titleSprite.gameObject.SetActive(false);
		}
		this._nameTable.Reposition();
	}

	public void SetLevel(int level)
	{
		// Levels below 1 show "?", while level 7 shows "Lv. 7".
		if (level < 1)
		{
			this.UserLevel.text = "?";
			return;
		}

		this.UserLevel.text = string.Format("Lv. {0}", level);
	}

	protected void SetDeadCount(PlayMode mode, int count)
	{
		// Deaths are only shown in team modes; elsewhere the label is blanked.
		if (mode != PlayMode.TEAM && mode != PlayMode.TEAM_PRIVATE)
		{
			this.deadCount.text = "";
			return;
		}

		string deathStr = LocalizationDB.Dynamic("사망");
		this.deadCount.text = string.Format("{0}: {1}", deathStr, count);
	}

	protected void SetKillCount(PlayMode mode, int count)
	{
		string killStr = LocalizationDB.Dynamic("처치");

		// Outside team modes a different kill label is used, and the label is widened to 160 to
		// fit it.
		if (mode != PlayMode.TEAM && mode != PlayMode.TEAM_PRIVATE)
		{
			killStr = LocalizationDB.Dynamic("플레이어 킬");
			this.KillCount.SetDimensions(160, this.KillCount.height);
		}

		this.KillCount.text = string.Format("{0}: {1}", killStr, count);
	}

	public void SetAssistCount(PlayMode mode, int count)
	{
		// Like deaths, assists are blanked outside team modes.
		if (mode != PlayMode.TEAM && mode != PlayMode.TEAM_PRIVATE)
		{
			assistCount.text = "";
			return;
		}

		string killStr = LocalizationDB.Dynamic("도움");
		assistCount.text = string.Format("{0}: {1}", killStr, count);
	}

	public void SetAliveImg(int _Type)
	{
		Img.mainTexture = GameDB.character.GetProfileSprite(_Type);
	}

	private void SetResearchIcon(PerkData data)
	{
		// Nothing is done when the optional widget is missing, and the icon is hidden when there
		// is no perk data.
		if (this.researchIcon == null) return;

		if (data == null)
		{
			this.researchIcon.gameObject.SetActive(false);
			return;
		}

		this.researchIcon.gameObject.SetActive(true);
		this.researchIcon.spriteName = data.GetPerkIconName_Main();
	}
}
