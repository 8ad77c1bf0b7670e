using UnityEngine;
using Xunit;
using static TestScene_testc;

public class J25_SupportTests
{
	[Fact]
	public void SupportPageThatCannotBeReachedEndsTheLoadingAndTellsOfTheFailure()
	{
		EngineLoop.Reset();
		AcUIG_MessageBox box = Lobby();
		AcUIG_Loading loading = AcSingleton<AcUIManager>.Instance.p_loading;

		SingletonMonoBehaviour<WelnoniaCustomerSupport>.Instance.OpenWebPage("Hunter", "10001");

		Assert.False(loading.gameObject.activeSelf);
		Assert.True(box.gameObject.activeSelf);
		Assert.Equal(LocalizationDB.Dynamic("실패"), Label(box, "Label_Title"));
		Assert.Equal("Customer support is not available", Label(box, "Label_Message"));
	}
}
