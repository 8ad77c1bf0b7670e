using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using static TestScene_testa;

public class J08_GachaTests
{
	static string[] Item(string path)
	{
		return new[] { path + "/Product/Texture:UITexture", path + "/Product/Label:UILabel", path + "/Product/LiveTag:UISprite", path + "/Bg/Border:UISprite",
			path + "/Bg/Glow:UISprite", path + "/CreditEffect/Shutter/Bg/Border:UISprite", path + "/CreditEffect/Shutter/Reward/Label:UILabel",
			path + "/CreditEffect/Shutter/Reward/Label2:UILabel", path + "/CreditEffect/Shutter:TweenAlpha", path + ":ArchTweenButton,GachaResultItem" };
	}

	static List<ProvideResult> Spin(int count, bool duplicateFirst)
	{
		return Enumerable.Range(0, count).Select(i => JsonConvert.DeserializeObject<ProvideResult>(
			"{ 'rouletteGoods': { 'goodsType': 'BOOSTER', 'subType': 'GOLD', 'amount': " + (i + 1) + ", 'rouletteGoodsGrade': { 'grade': 'A', 'credit': 20 } }, " +
			"'isDuplication': " + (i == 0 && duplicateFirst ? "true" : "false") + ", 'creditBonusRate': 1.5 }")).ToList();
	}

	[Fact]
	public void GachaResultShowsOneOrElevenPrizesWithTheDuplicateCreditBonus()
	{
		EngineLoop.Reset();
		var spec = new List<string>(Item("One/Item"));
		for (int i = 1; i <= 11; i++)
			spec.AddRange(Item("Eleven/Item" + i));
		spec.Add(":GachaResult");
		GameObject go = Build(new GameObject("GachaResult"), spec.ToArray());
		GachaResult result = go.GetComponent<GachaResult>();

		result.SetResult(Spin(1, true));
		Assert.True(go.transform.Find("One").gameObject.activeSelf);
		Assert.False(go.transform.Find("Eleven").gameObject.activeSelf);
		Transform credit = go.transform.Find("One/Item/CreditEffect");
		Assert.True(credit.gameObject.activeSelf);
		Assert.Equal("[s]+20[/s]", credit.Find("Shutter/Reward/Label").GetComponent<UILabel>().text);
		Assert.Equal("+30", credit.Find("Shutter/Reward/Label2").GetComponent<UILabel>().text);

		result.SetResult(Spin(11, false));
		Assert.False(go.transform.Find("One").gameObject.activeSelf);
		Assert.True(go.transform.Find("Eleven").gameObject.activeSelf);
		Assert.Equal(11, Enumerable.Range(1, 11).Count(i => go.transform.Find("Eleven/Item" + i).gameObject.activeSelf));
		Assert.False(go.transform.Find("Eleven/Item1/CreditEffect").gameObject.activeSelf);
	}
}
