/*
 * Wraps a product name as one banner, with its texture, text and order taken from that name.
 * Static helpers turn product-name sets into (product, name, purchased) lists for the
 * new-character and league-up packages.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 상점/로비 배너 하나: 상품 이름으로 배너 그림(Banner_상품 이름)을 싣고, 글과 순서를 상품 설정(AcProductConfig)에서 찾는다.
/// </summary>
public class AcBannerConfig
{
	private readonly ProductName _productName;

	private AcBannerConfig(ProductName productName)
	{
		_productName = productName;
	}

	/// <summary>
	/// Nothing is looked up here; every name gets a new wrapper.
	/// </summary>
	public static AcBannerConfig Find(ProductName productName)
	{
		return new AcBannerConfig(productName);
	}

	public ProductName GetProductName()
	{
		return _productName;
	}

	public int GetOrderNum()
	{
		// The order is the enum's numeric value, so banners sort in the order ProductName
		// declares.
		return (int)_productName;
	}

	// 배너 그림은 상품 아이콘(스프라이트)과 따로 있는 텍스처: Banner_상품 이름
	public Texture2D GetTexture()
	{
		// Concatenation uses the enum's name, so NEW_CHARACTER_PACK loads
		// "Banner_NEW_CHARACTER_PACK".
		return AcSingleton<AcResourceManager>.Instance.LoadTexture2D("Banner_" + _productName);
	}

	public string GetLabel(AcE_BannerLabelType labelType)
	{
		switch (labelType)
		{
			case AcE_BannerLabelType.TITLE: return _productName.GetLocalizationName();
			case AcE_BannerLabelType.DESCRIPTION: return _productName.GetLocalizationDesc();
			case AcE_BannerLabelType.PROMOTION: return _productName.GetLocalizationPopupDesc();
			// Any label type other than the three above gets the popup tooltip text.
			default: return _productName.GetLocalizationPopupTooltip();
		}
	}

	// (상품, 상품 이름, 샀는지): 게임 데이터에 있는 상품만
	private static List<(Product, ProductName, bool)> GetPackageList(IEnumerable<ProductName> productNames)
	{
		List<(Product, ProductName, bool)> list = new List<(Product, ProductName, bool)>();
		foreach (ProductName productName in productNames)
		{
			string productId = productName.GetProductId();
			Product product = GameDB.product.Find(productId);
			// Names whose product id is not in GameDB are skipped, so the list can be shorter than
			// the input or empty.
			if (product != null)
				list.Add((product, productName, AcSingleton<AcProductManager>.Instance.IsPurchasedProduct(productId)));
		}
		return list;
	}

	public static List<(Product, ProductName, bool)> GetNewCharacterPackageList()
	{
		return GetPackageList(new[] { ProductName.NEW_CHARACTER_PACK });
	}

	public static List<(Product, ProductName, bool)> GetLeagueUpPackageList()
	{
		// Every ProductName value is checked, and only the league-up ones are kept.
		return GetPackageList(AcEnum.GetValues<ProductName>().FindAll(name => name.IsLeagueUpProduct()));
	}
}
