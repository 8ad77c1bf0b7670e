using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class J10_CharacterDetailTests
{
	[Fact]
	public void TheDetailShowsStatsMasteriesAndTheDiaryCountedFromTheMatchesPlayed()
	{
		using (new Play())
		{
			Play.Me.battleHistories.Add(new JObject { ["characterClass"] = 1, ["rank"] = 1, ["isWin"] = true, ["playerKill"] = 2 });
			Play.Press("UIL_Lobby/BTN_Character");
			Play.Press("UIL_Character/ScrollView/Grid/UIL_Character_Item(Clone)0");
			Play.Wait(0.5f);
			Assert.Equal(LocalizationDB.Dynamic("skinName_01001"), Play.Text("UIL_CharacterDetail/Stat/Label_Name"));
			AcUIL_CharacterDetail_Mastery_Item[] masteries = Play.Shown("UIL_CharacterDetail/Stat/Grid_Mastery").GetComponentsInChildren<AcUIL_CharacterDetail_Mastery_Item>();
			Assert.Equal(new[] { "WeaponIcon_BLADE", "WeaponIcon_STAB" }, masteries.Take(2).Select(x => x.transform.Find("Sprite_Icon").GetComponent<UISprite>().spriteName));
			Assert.Equal(string.Format("{0} : 0%", LocalizationDB.Dynamic("적응도")), Play.Text("UIL_CharacterDetail/Stat/Promotion/Label_PromotionPercent"));

			Play.Press("UIL_CharacterDetail/Stat/Button_CharacterAbility");
			Assert.Equal("16", Play.Text("UIL_CharacterDetail_Stat_Popup/Attack/Label_MinValue"));
			Play.Press("UIL_CharacterDetail_Stat_Popup/Button_Close");
			Play.Wait(0.5f);

			Play.Press("UIL_CharacterDetail/Stat/Button_Diary");
			Play.Wait(0.5f);
			Play.Press("UIL_CharacterDetail_Story_Popup/Tab_Record");
			AcUIL_CharacterDetail_Story_Item[] records = Play.Shown("UIL_CharacterDetail_Story_Popup/Grid_Record").GetComponentsInChildren<AcUIL_CharacterDetail_Story_Item>();
			Assert.Equal(string.Format(LocalizationDB.Dynamic("Diary/Record/2"), 2, 3), records[1].transform.Find("Label").GetComponent<UILabel>().text);
			Assert.Equal(new[] { true, false, true, false, false }, records.Select(x => x.GetComponent<BoxCollider2D>().enabled));
		}
	}
}
