using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J07_PurchaseTests
{
	[Fact]
	public void CurrencyPurchaseIsCheckedOnTheClientAndRefusedByTheServerWhenUnpaid()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LobbyGlobalUI();
			SignInGuest();
			GameServer.Account account = GameServer.GameServerHost.Current.Api.Find(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
			int owned = account.characters.Count;
			Product character = GameDB.product.Find("CHR002");
			AcUIG_MessageBox box = AcSingleton<AcUIManager>.Instance.p_messageBox;

			AcSingleton<AcPurchaseManager>.Instance.Purchase(character);
			EngineLoop.Run(30);
			Assert.True(box.gameObject.activeSelf);
			Assert.Equal("PurchaseMethod/GEM(이)가 부족합니다. 구매하시겠습니까?", box.transform.Find("Label_Message").GetComponent<UILabel>().text);
			Assert.Equal(owned, account.characters.Count);

			box.gameObject.SetActive(false);
			bool granted = false;
			AcSingleton<AcPurchaseManager>.Instance.Purchase(character, res => granted = true, false);
			Assert.True(EngineLoop.RunUntil(() => box.gameObject.activeSelf, 3000));
			Assert.Equal("not enough GEM", box.transform.Find("Label_Title").GetComponent<UILabel>().text);
			Assert.False(granted);
			Assert.Equal(owned, account.characters.Count);
			Assert.Equal(0, AcSingleton<AcPlayerInfo>.Instance.p_user.gem);
			Assert.False(AcSingleton<AcUIManager>.Instance.p_loading.p_isLoading);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
