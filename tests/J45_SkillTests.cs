using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class J45_SkillTests
{
	static bool IconShown(int skillId)
	{
		return Play.Shown("PanelStatusIcon/Container/Grid").GetComponentsInChildren<StatusIcon>()
			.Any(x => x.transform.Find("icon").GetComponent<UISprite>().spriteName == "Skill_" + skillId);
	}

	[Fact]
	public void ThePotentialCastsRunsWithItsEffectAndCoolsDownAsTheServerHolds()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			string regroup = LocalizationDB.Dynamic("Skill/Name/" + me.PotentialSkillId);
			Assert.Equal(regroup, Play.Text("Basic/FieldCommand/Potential/Label_Name"));

			// The casting bar runs first; the skill is used once it is full, and its bar runs for its duration.
			Play.Press("Basic/FieldCommand/Potential");
			Assert.Equal(regroup, Play.Text("HackObject/PanelSkillCasting/Label"));
			Assert.Empty(me.Skills);
			Play.Wait(1.5f);
			MatchSkill skill = me.Skills[me.PotentialSkillId];
			Assert.True(skill.Active);
			Assert.Equal("Skill_" + me.PotentialSkillId, Play.Shown<UISprite>("CastingUI/MaskPanel/Potential_Sprite").spriteName);
			Assert.True(IconShown(6011));

			// Its duration runs out on the client, which tells the server: the effect goes and the cool-down starts.
			Play.Wait(skill.Duration);
			Assert.False(skill.Active);
			Assert.True(skill.Cooling);
			Assert.False(IconShown(6011));
			Assert.InRange(int.Parse(Play.Text("Basic/FieldCommand/Potential/Label_Cooltime")), (int)skill.CoolTime - 5, (int)skill.CoolTime);

			// The skill's log stands in the chat window.
			Play.Press("Basic/InfoCommand/Buttons/Btn_Chat");
			Play.Wait(0.5f);
			Assert.Contains(Korean.ReplaceJosa(string.Format(LocalizationDB.Dynamic("actionlog/skill_field/" + me.PotentialSkillId), regroup)),
				Play.Shown("Ingame_Chat/Panel_Chat/WrapContent").GetComponentsInChildren<UILabel>().Select(x => x.text));
		}
	}
}
