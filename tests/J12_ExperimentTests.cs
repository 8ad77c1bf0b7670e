using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J12_ExperimentTests
{
	[Fact]
	public void PerkPresetSlotShowsItsCategoryAndBasePerksOrStaysEmpty()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			GameObject go = Build(new GameObject("PerkItem_1"), "Empty", "Info/Sprite_ShadowEffect:UISprite", "Info/Label_Name:UILabel",
				"Info/Sprite_PerkIcon_Main:UISprite", "Info/Sprite_PerkIcon_Special:UISprite", "Info/Sprite_PerkIcon_Normal_1:UISprite",
				"Info/Sprite_PerkIcon_Normal_2:UISprite", "Sprite_SelectFrame", ":AcUIL_Experiment_PerkItem");
			AcUIL_Experiment_PerkItem item = go.GetComponent<AcUIL_Experiment_PerkItem>();
			UISprite Sprite(string name) => go.transform.Find("Info/" + name).GetComponent<UISprite>();

			item.SetData(new PerkApi.PerkPreset(7, 10001, "DEFAULT", 1, 101, 102));
			Assert.True(go.transform.Find("Info").gameObject.activeSelf);
			Assert.False(go.transform.Find("Empty").gameObject.activeSelf);
			Assert.Equal(LocalizationDB.Dynamic("SB_PERK_22"), go.transform.Find("Info/Label_Name").GetComponent<UILabel>().text);
			Assert.Equal("PerkIcon_01", Sprite("Sprite_PerkIcon_Main").spriteName);
			Assert.Equal("PerkIcon_01_Special", Sprite("Sprite_PerkIcon_Special").spriteName);
			Assert.Equal("PerkIcon_Normal_101", Sprite("Sprite_PerkIcon_Normal_1").spriteName);
			Assert.Equal("PerkIcon_Normal_102", Sprite("Sprite_PerkIcon_Normal_2").spriteName);
			Assert.Equal(new Color32(0xE4, 0x68, 0x20, 0xFF), (Color32)Sprite("Sprite_ShadowEffect").color);

			item.Select(true);
			Assert.True(go.transform.Find("Sprite_SelectFrame").gameObject.activeSelf);
			item.SetData(null);
			Assert.True(go.transform.Find("Empty").gameObject.activeSelf);
			Assert.False(go.transform.Find("Info").gameObject.activeSelf || go.transform.Find("Sprite_SelectFrame").gameObject.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
