using System.Linq;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J13_DictionaryTests
{
	[Fact]
	public void WildAnimalsTabListsTheIslandsMonstersByName()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LoadGameText();
			LobbyGlobalUI();
			Build(Prefab("UIL_Dictionary"), "Part_Item:AcUIL_DictionaryPart_Item", "Part_Area:AcUIL_DictionaryPart_Area",
				"Part_Guide:AcUIL_DictionaryPart_Guide", "Part_ResearchBackground:AcUIL_DictionaryPart_ResearchBackground",
				"Part_WildAnimals/Grid:UIGrid", "Part_WildAnimals/WildAnimalsItem:AcUIButton", "Part_WildAnimals/WildAnimalsItem/Label_CharacterName:UILabel",
				"Part_WildAnimals/WildAnimalsItem/Texture_Character:UITexture", "Part_WildAnimals:AcUIL_DictionaryPart_WildAnimals",
				"Btn_Item/Selected", "Btn_Area/Selected", "Btn_WildAnimals/Selected", "Btn_Guide/Selected", "Btn_ResearchBackground/Selected", ":AcUIL_Dictionary");

			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Dictionary, AcE_UI_PART.L_Dictionary_WildAnimals);
			EngineLoop.Run(2);

			AcUIL_DictionaryPart_WildAnimals part = AcSingleton<AcUIManager>.Instance.p_dictionaryUI.p_partWildAnimals;
			Assert.True(part.gameObject.activeSelf);
			Assert.False(AcSingleton<AcUIManager>.Instance.p_dictionaryUI.p_partItem.gameObject.activeSelf);
			Assert.True(part.transform.parent.Find("Btn_WildAnimals/Selected").gameObject.activeSelf);
			Assert.False(part.transform.Find("WildAnimalsItem").gameObject.activeSelf);
			Transform grid = part.transform.Find("Grid");
			string[] names = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i))
				.Where(t => t.gameObject.activeSelf).Select(t => t.Find("Label_CharacterName").GetComponent<UILabel>().text).ToArray();
			Assert.Equal(new[] { "Wild Dog", "Wickline" }, names);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
