using BlackSurvival.Model;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J10_CharacterDetailTests
{
	[Fact]
	public void MasteryShowsTheGradeReachedByFamiliarityAndTheRandomMasteryTooltip()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			GameObject mastery = new GameObject("Mastery", typeof(UISprite));
			Child<UILabel>(mastery, "Label");
			GameObject tooltip = Child(mastery, "TooltipButton");
			tooltip.AddComponent<UIButton>();
			GameObject container = Child(tooltip, "Container");
			UILabel contents = Child<UILabel>(container, "Contents");
			contents.gameObject.AddComponent<UIButton>();

			MasteryItem item = MasteryItem.Create(mastery.transform);
			Assert.False(mastery.activeSelf);

			item.SetMasteryInfo(AcE_WEAPON_TYPE.BLADE, 75f, 20f);
			Assert.True(mastery.activeSelf);
			Assert.Equal("D+", mastery.transform.Find("Label").GetComponent<UILabel>().text);
			Assert.Equal("WeaponIcon_BLADE", mastery.GetComponent<UISprite>().spriteName);

			item.SetMasteryInfo(AcE_WEAPON_TYPE.BLUNT, 49.9f);
			Assert.Equal("E+", mastery.transform.Find("Label").GetComponent<UILabel>().text);

			item.SetMasteryTooltip(true, 7);
			container.SetActive(false);
			tooltip.SendMessage("OnClick");
			Assert.True(container.activeSelf);
			Assert.Equal("Lobby_RUI/Character/Mastery_INFO_7", contents.text);
			contents.gameObject.SendMessage("OnClick");
			Assert.False(container.activeSelf);

			item.SetMasteryTooltip(false, 7);
			Assert.False(tooltip.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}

	[Fact]
	public void DetailShowsTheOwnedGradesStatsAndTheStrongestMasteries()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LobbyGlobalUI();
			SignInGuest();
			bool listed = false;
			CharacterApi.RequestAllCharacterList(res => listed = true);
			Assert.True(EngineLoop.RunUntil(() => listed, 3000));
			CharacterDetailPrefabs();

			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character_Detail);
			EngineLoop.Step();
			AcUIL_CharacterDetail detail = AcSingleton<AcUIManager>.Instance.p_characterDetailUI;
			detail.SelectCharacter(1, true);

			Transform stat = detail.transform.Find("Stat");
			AcUIL_CharacterDetail_Stat_Item health = stat.Find("Grid_Stat").GetComponentsInChildren<AcUIL_CharacterDetail_Stat_Item>()[2];
			Assert.Equal(110f / 270f, health.transform.Find("Slider_MinAbility").GetComponent<UISlider>().value, 4);
			Assert.Equal(120f / 270f, health.transform.Find("Slider_MaxAbility").GetComponent<UISlider>().value, 4);
			AcUIL_CharacterDetail_Mastery_Item[] masteries = stat.Find("Grid_Mastery").GetComponentsInChildren<AcUIL_CharacterDetail_Mastery_Item>();
			Assert.Equal(4, masteries.Length);
			Assert.Equal(new[] { "WeaponIcon_BLADE", "WeaponIcon_STAB" }, masteries.Take(2).Select(x => x.transform.Find("Sprite_Icon").GetComponent<UISprite>().spriteName));
			Assert.Equal("E+", masteries[0].transform.Find("Label_Grade").GetComponent<UILabel>().text);
			Assert.True(stat.Find("Button_MasteryTooltip").gameObject.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
