using System.Linq;
using GameServer;
using Xunit;

public class J44_CharInfoTests
{
	const string Info = "Ingame_CharInfo/Info/";

	[Fact]
	public void TheProfileOpensTheCharacterInfoWithTheStatsEquipmentMasteryAndResearchTheServerHolds()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			// A hat found is put on: the HUD's attack and defence count the weapon in hand and the hat.
			J39_ItemPopupTests.FoundAndUsed(match, me, 201);
			Play.Until(() => me.Equipment.ContainsKey((int)BlackSurvival.Model.ItemType.HEAD_PROTECTOR));
			Play.Wait(0.5f);
			string atk = (me.Offence + me.Equipment[MatchState.WEAPON].Offence).ToString(), dfn = (me.Defence + 3).ToString();
			Assert.Equal(atk, Play.Text("Basic/CharacterStatus/Container/StatBox/Label_AtkPoint"));
			Assert.Equal(dfn, Play.Text("Basic/CharacterStatus/Container/StatBox/Label_DfnPoint"));

			Play.Press("Basic/ProfileObject");
			Play.Wait(0.5f);
			Assert.Equal(me.Nickname, Play.Text(Info + "Spr_NameBox/Label_UserName"));
			Assert.Equal("Lv." + me.Level, Play.Text(Info + "Spr_NameBox/Label_UserLevel"));
			Assert.Equal(atk, Play.Text(Info + "StatusInfo/Label_ValueAtk"));
			Assert.Equal(dfn, Play.Text(Info + "StatusInfo/Label_ValueDfn"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/" + me.Equipment[MatchState.WEAPON].Item), Play.Text(Info + "Equip_1/Label_Name"));
			Assert.Contains(LocalizationDB.Dynamic("Item/Name/201"), Play.Text(Info + "Equip_4/Label_Name"));
			// The stat rows: what the equipment adds, the weapon's attack and the hat's defence.
			const string Stat = Info + "AbilityInfo/Scroll/Wrap/Stat_";
			Assert.Equal(new[] { LocalizationDB.Dynamic("ItemOption/ITEM_AP"), ((int)me.Equipment[MatchState.WEAPON].Offence).ToString() },
				new[] { Play.Text(Stat + "0/Label_Name"), Play.Text(Stat + "0/Label_Value") });
			Assert.Equal(new[] { LocalizationDB.Dynamic("ItemOption/ITEM_DP"), "3" }, new[] { Play.Text(Stat + "1/Label_Name"), Play.Text(Stat + "1/Label_Value") });
			Assert.Null(Play.Shown(Stat + "2"));

			// The weapon in hand is a blade, whose mastery (70 points of rank E+'s 110) shows with the next rank's effect.
			Assert.Equal("BLADE", me.MasteryTypes[0]);
			Assert.Equal(BlackSurvival.Model.AcE_WEAPON_TYPE.BLADE.GetName(), Play.Text(Info + "SkillInfo/Obj_Familiarity/Label_Veteran"));
			Assert.Equal(70f / 110, Play.Shown<UIProgressBar>(Info + "SkillInfo/Obj_Familiarity/Obj_ExpProgress").value, 3);
			Assert.Equal("MasteryRank_E", Play.Shown<UISprite>(Info + "SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Obj_RankMark/Main").spriteName);
			Assert.Equal(LocalizationDB.Dynamic("rank_option/2"), Play.Text(Info + "SkillInfo/Obj_MasteryRank/Spr_NextRank/Pn_Scroll/Label_Effect"));

			// The research: the perks chosen for the match, the main one's special effect on a press.
			Assert.Equal("PerkIcon_Normal_" + me.PerkIds[1], Play.Shown<UISprite>(Info + "Research/Achievement_02/Sprite_Icon").spriteName);
			Play.Press(Info + "Research/Achievement_01");
			Assert.Contains(LocalizationDB.Dynamic("Perk/" + me.PerkIds[0] + "/Title_Special"), Play.Text(Info + "Research/Info/TitleLabel"));
			Assert.Equal(LocalizationDB.Dynamic("Perk/" + me.PerkIds[0] + "/Desc_Special"), Play.Text(Info + "Research/Info/ContentsLabel"));
			Play.Press("MainCollider");
			Play.Until(() => !Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());

			// A point short of the blade's rank D+ (as a test hook leaves it), the player is told the familiarity of the weapon
			// in hand with the next restriction step, and the HUD's mastery bar shows it.
			const string Bar = "Basic/CharacterStatus/Container/MasteryBox/Obj_MasteryExp";
			me.Gained["BLADE"] = 39;
			match.NextRestriction = System.DateTime.UtcNow;
			Play.Until(() => System.Math.Abs(Play.Shown<UIProgressBar>(Bar).value - 109f / 110) < 1e-4);
			// Its blow at what its area holds makes the blade D+: the log says so in words, the HUD's bar starts rank D+'s and the
			// character info shows it.
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => me.Familiarity("BLADE") == 110 && Ingame.inst.game.gameStatus == GameContext.IngameStatus.Idle);
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			string veteran = LocalizationDB.StringFormat("veteran/D_PLUS", BlackSurvival.Model.AcE_WEAPON_TYPE.BLADE.GetName(), BlackSurvival.Model.VeteranGrade.D_PLUS.GetName());
			Play.Until(() => Play.Shown("Ingame_Chat/Panel_Chat/WrapContent")?.GetComponentsInChildren<UILabel>().Any(x => x.text.Contains(veteran)) == true);
			Assert.DoesNotContain("veteran/", veteran);
			Play.Key(UnityEngine.KeyCode.Escape);
			Play.Until(() => Play.Shown<UIProgressBar>(Bar).value == 0);
			Play.Press("Basic/ProfileObject");
			Play.Until(() => Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.Equal(0, Play.Shown<UIProgressBar>(Info + "SkillInfo/Obj_Familiarity/Obj_ExpProgress").value);
			Assert.Equal(LocalizationDB.Dynamic("rank_option/2"), Play.Text(Info + "SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Pn_Scroll/Label_Effect"));
			// A press on the mastery opens its tooltip: each weapon type's name, in the device's language, beside its grade as the
			// server holds it. A second press closes it.
			Play.Press(Info + "SkillInfo/Obj_Familiarity");
			string[] types = { "PUNCH", "THROW", "BLUNT", "BOW", "BLADE", "GUN", "STAB" };
			Assert.Equal(new[] { "격투", "투척", "둔기", "활", "검", "총", "찌르기" }, TypeNames());
			Assert.Equal(types.Select(x => ((BlackSurvival.Model.VeteranGrade)me.Grade(x)).GetName()),
				Enumerable.Range(1, 7).Select(i => Play.Text(Info + "SkillInfo/Tooltip_Veteran/Mastery/Label_TypeStat_0" + i)));
			Assert.Equal(BlackSurvival.Model.VeteranGrade.D_PLUS.GetName(), Play.Text(Info + "SkillInfo/Tooltip_Veteran/Mastery/Label_TypeStat_05"));
			Play.Press(Info + "SkillInfo/Obj_Familiarity");
			Assert.Null(Play.Shown(Info + "SkillInfo/Tooltip_Veteran"));
		}
	}

	static string[] TypeNames()
	{
		return Enumerable.Range(1, 7).Select(i => Play.Text(Info + "SkillInfo/Tooltip_Veteran/Mastery/Label_Type_0" + i)).ToArray();
	}

	[Fact]
	public void TheCharacterInfoNamesTheMasteryOfTheWeaponInHandAndItsRanksEffects()
	{
		using (new Play(language: UnityEngine.SystemLanguage.English))
		{
			MatchState match = Play.IntoMatch();
			// A hammer, gloves, a spike, a pebble and a bow found are put on in turn, in the blade's place (the low mastery alert applied
			// where the character is not suited to the weapon); each one's mastery shows its rank's effect and the next one's. A bow with
			// no arrow loaded strikes as a blunt weapon.
			var found = new[] { (102, "BLUNT", 11), (11000, "PUNCH", 21), (14000, "STAB", 31), (16000, "THROW", 41), (17000, "BLUNT", 11) };
			foreach (var (item, _, _) in found)
				match.Player(Play.Me.userNum).Inventory.Add(match.NewItem(item, 1));
			Play.Press("Basic/FieldCommand/Button_03");
			Play.Until(() => J39_ItemPopupTests.Slot(102) != null);
			foreach (var (item, type, mastery) in found)
			{
				Play.Press(J39_ItemPopupTests.Slot(item));
				Play.Press(J39_ItemPopupTests.Popup + "Btn_01");
				Play.Until(() => Play.Shown("Ingame_ItemPopup/VeteranAlertPopup/Btn_Apply") != null || J39_ItemPopupTests.Slot(item) == null);
				if (Play.Shown("Ingame_ItemPopup/VeteranAlertPopup/Btn_Apply") != null)
					Play.Press("Ingame_ItemPopup/VeteranAlertPopup/Btn_Apply");
				Play.Until(() => J39_ItemPopupTests.Slot(item) == null);

				Play.Press("Basic/ProfileObject");
				Play.Until(() => Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
				Assert.Equal(LocalizationDB.Dynamic("WeaponType/Name/" + type), Play.Text(Info + "SkillInfo/Obj_Familiarity/Label_Veteran"));
				string current = Play.Text(Info + "SkillInfo/Obj_MasteryRank/Spr_CurrentRank/Pn_Scroll/Label_Effect"), next = Play.Text(Info + "SkillInfo/Obj_MasteryRank/Spr_NextRank/Pn_Scroll/Label_Effect");
				Assert.Equal(new[] { LocalizationDB.Dynamic("rank_option/" + mastery), LocalizationDB.Dynamic("rank_option/" + (mastery + 1)) }, new[] { current, next });
				Assert.DoesNotContain("rank_option/", current + next);
				Play.Press("MainCollider");
				Play.Until(() => !Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			}

			// The bow in hand, the player strikes what its area holds: the blow adds to the blunt familiarity (grade F's 55 for
			// the character), which the HUD's bar shows, the next restriction step tells (with more gained, as a test hook leaves
			// it), the character info shows, and the match's record keeps.
			MatchPlayer me = match.Player(Play.Me.userNum);
			const string Bar = "Basic/CharacterStatus/Container/MasteryBox/Obj_MasteryExp";
			Play.SearchUntilMet();
			Play.Press("Basic/CombatCommand/Button_01");
			Play.Until(() => me.Familiarity("BLUNT") == 56 && Ingame.inst.game.gameStatus == GameContext.IngameStatus.Idle);
			Play.Until(() => System.Math.Abs(Play.Shown<UIProgressBar>(Bar).value - 56f / 110) < 1e-4);
			me.Gained["BLUNT"] = 20;
			match.NextRestriction = System.DateTime.UtcNow;
			Play.Until(() => System.Math.Abs(Play.Shown<UIProgressBar>(Bar).value - 75f / 110) < 1e-4);
			Play.Press("Basic/ProfileObject");
			Play.Until(() => Ingame_Panel<Ingame_CharInfo>.inst.IsOpened());
			Assert.Equal(75f / 110, Play.Shown<UIProgressBar>(Info + "SkillInfo/Obj_Familiarity/Obj_ExpProgress").value, 3);
			Play.Press(Info + "SkillInfo/Obj_Familiarity");
			Assert.Equal(new[] { "Punch", "Throw", "Blunt", "Bow", "Blade", "Gun", "Stab" }, TypeNames());
			Play.Press("Ingame_CharInfo/Btn_GiveUp");
			Play.Press("PopUp/Btn_Left");
			Play.LeaveGameOver();
			Play.Until(() => Play.Me.battleHistories.Count > 0);
			Assert.Contains(Play.Me.battleHistories.Last()["familiarities"], x => (string)x["weaponType"] == "BLUNT" && (int)x["baseFamiliarity"] == 55 && (int)x["addFamiliarity"] == 20);
		}
	}
}
