using BlackSurvival.Model;
using UnityEngine;
using Xunit;

public class Data_GameDBLoadTests
{
	[Fact]
	public void GameDBLoaderLoadsTheShippedCharactersItemsAndTexts()
	{
		EngineLoop.Reset();
		GameServer.GameServerHost.Start();
		try
		{
			LocalizationDB.SetLanguage(SupportLanguage.English);
			SingletonMonoBehaviour<GameDBLoader>.Instance.Load();
			LocalizationDB.GameTextLoad();
			Assert.True(EngineLoop.RunUntil(() => SingletonMonoBehaviour<GameDBLoader>.Instance.isInitialized && LocalizationDB.FindKey("실패").Length > 0, 600));

			Assert.Equal(2, GameDB.character.FindClassDataBySkinType(2001).characterNum);
			Assert.Equal("Tomas", GameDB.character.GetCharacterName(2));
			ItemData hammer = GameDB.item.Combine(102, 401);
			Assert.Equal(103, hammer.code);
			Assert.Equal("Nailed Hammer", hammer.GetItemName());
			Assert.Equal("Failed", LocalizationDB.Dynamic("실패"));
			Assert.Equal("없는 글", LocalizationDB.Dynamic("없는 글"));
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
