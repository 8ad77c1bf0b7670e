using BlackSurvival.Model;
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
}
