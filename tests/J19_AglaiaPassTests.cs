using System;
using BlackSurvival.Model;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J19_AglaiaPassTests
{
	static AcUIL_AglaiaPassArchiveItem Item(AcArchiveItemInfo info)
	{
		GameObject go = Build(new GameObject("ArchiveItem"), ":UITexture,AcUIButton", "Sprite_Selected", "Label_Title:UILabel",
			"Condition/Sprite_Bg_Clear", "Condition/Sprite_Clear", "Condition/Sprite_Bg_Expiration", "Condition/Sprite_Expiration",
			"Condition/Label_Time:UILabel,AcUIL_ExpiredTimeLabel", ":AcUIL_AglaiaPassArchiveItem");
		AcUIL_AglaiaPassArchiveItem item = go.GetComponent<AcUIL_AglaiaPassArchiveItem>();
		item.Init();
		item.SetData(info);
		return item;
	}

	static bool Shown(AcUIL_AglaiaPassArchiveItem item, string path)
	{
		return item.transform.Find(path).gameObject.activeSelf;
	}

	[Fact]
	public void ArchiveEpisodesShowClearedRunningAndExpiredPasses()
	{
		EngineLoop.Reset();
		AcSingleton<AcResourceManager>.Instance.Init();
		AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass = new AglaiaPassProgress { episode = 2, status = 1, expireDtm = DateTime.Now.AddDays(2).AddHours(5).AddMinutes(30) };

		AcUIL_AglaiaPassArchiveItem cleared = Item(new AcArchiveItemInfo(1, null, new Notice(), new AglaiaPassProgress { episode = 1, status = 1, expireDtm = DateTime.Now.AddDays(-3) }, true));
		Assert.True(Shown(cleared, "Condition/Sprite_Bg_Clear") && Shown(cleared, "Condition/Sprite_Clear"));
		Assert.False(Shown(cleared, "Condition/Sprite_Bg_Expiration") || Shown(cleared, "Sprite_Selected"));

		AcUIL_AglaiaPassArchiveItem running = Item(new AcArchiveItemInfo(2, null, new Notice(), AcSingleton<AcAglaiaPassManager>.Instance.p_activeAglaiaPass, false));
		Assert.True(Shown(running, "Sprite_Selected") && Shown(running, "Condition/Sprite_Bg_Clear"));
		Assert.False(Shown(running, "Condition/Sprite_Clear") || Shown(running, "Condition/Sprite_Expiration"));
		EngineLoop.Step();
		Assert.Equal("2일 5시간", running.transform.Find("Condition/Label_Time").GetComponent<UILabel>().text);

		AcUIL_AglaiaPassArchiveItem expired = Item(new AcArchiveItemInfo(3, null, new Notice(), new AglaiaPassProgress { episode = 3, status = 0, expireDtm = DateTime.Now.AddHours(-1) }, false));
		Assert.True(Shown(expired, "Condition/Sprite_Bg_Expiration") && Shown(expired, "Condition/Sprite_Expiration"));
		Assert.False(Shown(expired, "Condition/Sprite_Bg_Clear") || Shown(expired, "Sprite_Selected"));
		Assert.Equal(string.Empty, expired.transform.Find("Condition/Label_Time").GetComponent<UILabel>().text);

		AcUIL_AglaiaPassArchiveItem unopened = Item(new AcArchiveItemInfo(4, null, null, null, false));
		Assert.False(Shown(unopened, "Condition"));
	}
}
