using UnityEngine;
using Xunit;

public class Core_FindComponentTests
{
	[Fact]
	public void LifeBarFindsItsPointLabelByNameUnderItsObject()
	{
		EngineLoop.Reset();
		GameObject lifeBar = new GameObject("LifeBar", typeof(UIProgressBar));
		GameObject frame = new GameObject("Frame");
		frame.transform.SetParent(lifeBar.transform, false);
		GameObject point = new GameObject("Label_Point", typeof(UILabel));
		point.transform.SetParent(frame.transform, false);

		SpectatePlayerLifeBar bar = lifeBar.AddComponent<SpectatePlayerLifeBar>();
		bar.UpdateBar(30f, 120f);

		Assert.Equal("30 / 120", point.GetComponent<UILabel>().text);
		Assert.Equal(0.25f, lifeBar.GetComponent<UIProgressBar>().value, 3);
	}
}
