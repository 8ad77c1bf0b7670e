using System.Linq;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J06_ShopTests
{
	[Fact]
	public void ShopCatalogueFromTheServerSortsProductsByPaymentAndKnowsOwnedCharacters()
	{
		EngineLoop.Reset();
		try
		{
			StartServerWithGameDB();
			LobbyGlobalUI();
			SignInGuest();
			AcProductManager products = AcSingleton<AcProductManager>.Instance;
			int updates = 0;
			AcProductManager.UpdateAllProductHandler counted = () => updates++;
			products.OnUpdateAllProduct += counted;
			bool done = false;
			try
			{
				products.UpdateAllProduct(res => done = true);
				Assert.True(EngineLoop.RunUntil(() => done, 3000));
			}
			finally
			{
				products.OnUpdateAllProduct -= counted;
			}

			Assert.Equal(1, updates);
			Assert.Equal(new[] { "CHR002", "SKN1002" }, products.GetAvailableProducts(PurchaseMethod.GEM).Select(x => x.productId));
			Assert.Equal(new[] { "CHR003", "CEXP25", "PPE001", "PPE002", "NPE001", "NPE002" }, products.GetAvailableProducts(PurchaseMethod.GOLD).Select(x => x.productId));
			Assert.Equal(new[] { "GEM250" }, products.GetAvailableProducts(PurchaseMethod.IAP).Select(x => x.productId));
			Assert.True(products.IsAvailableProduct("SKN1002"));
			Assert.False(products.IsAvailableProduct("NOPE"));
			Assert.True(products.IsOwnCharacter(1));
			Assert.False(products.IsOwnCharacter(2));
			Assert.False(products.IsPurchasedProduct("CHR002"));
			Assert.False(AcSingleton<AcUIManager>.Instance.p_loading.p_isLoading);
		}
		finally
		{
			GameServer.GameServerHost.Stop();
		}
	}
}
