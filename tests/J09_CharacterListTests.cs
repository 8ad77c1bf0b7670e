using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J09_CharacterListTests
{
	[Fact]
	public void CharacterListShowsOwnedCharactersAndFiltersThemByWeapon()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LoadGameText();
			LobbyGlobalUI();
			SignInGuest();
			bool listed = false, catalogue = false;
			CharacterApi.RequestAllCharacterList(res => listed = true);
			AcSingleton<AcProductManager>.Instance.UpdateAllProduct(res => catalogue = true);
			Assert.True(EngineLoop.RunUntil(() => listed && catalogue, 3000));

			var spec = new List<string> { "ScrollView/Grid:UIGrid", "ScrollView:UIPanel,AcUIScrollView" };
			foreach (string weapon in new[] { "ALL", "PUNCH", "BLUNT", "BLADE", "STAB", "THROW", "GUN", "BOW" })
			{
				spec.Add("Part_" + weapon + ":AcUIL_CharacterPart_" + (weapon == "ALL" ? "All" : weapon.Substring(0, 1) + weapon.Substring(1).ToLower()));
				spec.AddRange(new[] { "UIL_Character_Tab_" + weapon + "/Sprite_Icon:UISprite", "UIL_Character_Tab_" + weapon + "/Selected" });
			}
			spec.Add(":AcUIL_Character");
			Build(Prefab("UIL_Character"), spec.ToArray());
			Build(Prefab("UIL_Character_Item"), "Sprite_Live:UISprite", "Sprite_New", "Sprite_Update", "Sprite_Easy", "Sprite_Discount", "Have",
				"Grid_Star/Star1/Sprite_Star", "Grid_Star/Star2/Sprite_Star", "Grid_Star/Star3/Sprite_Star", "Grid_Star:UIGrid", "NotHave",
				"Texture_Character:UITexture", "Label_CharacterName:UILabel", "Sprite_FreeTrial", "Sprite_DeadMark/Label_Dead:UILabel",
				"Sprite_DeadMark/Label_Time:UILabel", "Sprite_DeadMark:AcUIL_DeadMark", "Sprite_Selected", "Sprite_Bg_SkinGrade:UISprite",
				"Sprite_Bg_SkinGrade_Line:UISprite", ":AcUIL_Character_Item");

			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_All);
			Transform screen = AcSingleton<AcUIManager>.Instance.p_characterrUI.transform;
			Assert.Equal("WeaponIcon_BLADE", screen.Find("UIL_Character_Tab_BLADE/Sprite_Icon").GetComponent<UISprite>().spriteName);
			Assert.True(screen.Find("UIL_Character_Tab_ALL/Selected").gameObject.activeSelf);
			AcUIL_Character_Item[] items = Shown(screen);
			Transform nadja = Assert.Single(items).transform;
			Assert.Equal("Nadja", nadja.Find("Label_CharacterName").GetComponent<UILabel>().text);
			Assert.True(nadja.Find("Have").gameObject.activeSelf && nadja.Find("Sprite_Selected").gameObject.activeSelf);
			Assert.False(nadja.Find("NotHave").gameObject.activeSelf);
			Assert.False(nadja.Find("Sprite_DeadMark").gameObject.activeSelf);

			screen.Find("UIL_Character_Tab_PUNCH").gameObject.SendMessage("OnClick");
			Assert.Empty(Shown(screen));
			Assert.True(screen.Find("UIL_Character_Tab_PUNCH/Selected").gameObject.activeSelf);
			Assert.True(AcSingleton<AcUIManager>.Instance.p_characterrUI.p_partPunch.gameObject.activeSelf);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}

	static AcUIL_Character_Item[] Shown(Transform screen)
	{
		return screen.Find("ScrollView/Grid").GetComponentsInChildren<AcUIL_Character_Item>().Where(x => x.gameObject.activeInHierarchy && x.transform.Find("Label_CharacterName").GetComponent<UILabel>().text != string.Empty).ToArray();
	}
}
