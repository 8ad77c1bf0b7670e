using UnityEngine;
using Xunit;
using static TestScene_testa;

public class NGUI_ShopSkinItemTests
{
	[Fact]
	public void SaleSkinShowsItsPricesRunsItsClickAndScrollsItsLongName()
	{
		EngineLoop.Reset();
		GameObject item = new GameObject("ShopHomeSkin", typeof(UIButton));
		ShopHomeSkinObject skin = item.AddComponent<ShopHomeSkinObject>();
		skin.tex = Child<UITexture>(item, "Tex");
		skin.objName = Child<UILabel>(item, "Name");
		skin.price = Child<UILabel>(item, "Price");
		skin.salePrice = Child<UILabel>(item, "SalePrice");
		skin.salePer = Child<UILabel>(item, "SalePer");
		skin.priceType = Child<UISprite>(item, "PriceType");
		skin.saleMark = Child(item, "SaleMark");
		skin.newMark = Child(item, "NewMark");

		skin.Init(null, "Midnight Sakura", "1000", false).setSaleProduct(true, 750f, 25f, false);
		Assert.Equal("Midnight Sakura", skin.objName.text);
		Assert.Equal("[s]1000[/s]", skin.price.text);
		Assert.Equal("750", skin.salePrice.text);
		Assert.Equal("-25%", skin.salePer.text);
		Assert.Equal(UIWidget.Pivot.Left, skin.price.pivot);
		Assert.Equal(-102f, skin.price.transform.localPosition.y);
		Assert.True(skin.saleMark.activeSelf && !skin.newMark.activeSelf);

		int clicks = 0;
		skin.setCallback(() => clicks++);
		item.SendMessage("OnClick");
		Assert.Equal(1, clicks);

		GameObject row = new GameObject("SkinNameRow");
		GameObject marquee = Child(row, "SkinName");
		TweenTransform tween = marquee.AddComponent<TweenTransform>();
		Lobby_SkinName_Anim anim = marquee.AddComponent<Lobby_SkinName_Anim>();
		anim.skinName_Label = Child<UILabel>(marquee, "Label");
		anim.skinName_Label.overflowMethod = UILabel.Overflow.ResizeFreely;
		anim.skinName_Label.fontSize = 20;
		anim.skinName_Label.text = "Midnight Sakura Special";
		tween.from = anim.from = Child(row, "From").transform;
		tween.to = anim.to = Child(row, "To").transform;
		bool finished = false;
		tween.AddOnFinished(() => finished = true);

		anim.Init();
		Assert.Equal(230, anim.skinName_Label.width);
		Assert.Equal(3.7f, tween.duration, 3);
		EngineLoop.RunFor(3.5f);
		Assert.False(finished);
		EngineLoop.RunFor(0.5f);
		Assert.True(finished);
		Assert.Equal(-37f, marquee.transform.localPosition.x, 3);
	}
}
