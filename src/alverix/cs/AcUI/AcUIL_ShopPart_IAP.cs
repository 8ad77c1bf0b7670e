/*
 * Shop tab for gem and gold packs. Init finds the UITable inside the bound scroll view. SetData
 * creates each of the two category sections on first use and reuses them afterwards. It fills them
 * with product id strings converted from the fixed ProductName lists, which sends them down the
 * section's List<string> path. A purchase refresh rebuilds both sections.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_ShopPart_IAP : AcUIL_ShopPart
{
	private List<AcUIL_ShopCategoryItem> _iapCategoryList = new List<AcUIL_ShopCategoryItem>();

	private UITable _uiTable;

	private readonly List<ProductName> gemProductList = new List<ProductName>
	{
		ProductName.GEM_250,
		ProductName.GEM_500,
		ProductName.GEM_1200,
		ProductName.GEM_2500,
		ProductName.GEM_6500,
		ProductName.GEM_14000
	};

	private readonly List<ProductName> goldProductList = new List<ProductName>
	{
		ProductName.GOLD_5600,
		ProductName.GOLD_31500,
		ProductName.GOLD_70000,
		ProductName.GOLD_154000
	};

	private AcUIL_ShopCategoryItem _gemProductCategory;

	private AcUIL_ShopCategoryItem _goldProductCategory;

	public override void _ClosePart()
	{
		base._ClosePart();
		_iapCategoryList.ForEach(delegate(AcUIL_ShopCategoryItem x)
		{
			x.gameObject.SetActive(value: false);
		});
	}

	public override bool _OnBack()
	{
		return false;
	}

	public override void Init(AcUIScrollView scrollView)
	{
		base.Init(scrollView);
		AcGameObject.FindComponentInChild(_bindScrollView.gameObject, ref _uiTable);
	}

	protected override void SetData()
	{
		// Refilled on each SetData so that _ClosePart hides the sections from the latest build.
		_iapCategoryList.Clear();
		if (_gemProductCategory == null)
		{
			_gemProductCategory = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform, SHOP_CATEGORY_ITEM_PREFAB);
			_gemProductCategory.Init();
		}
		// ConvertAll keeps list order, so the cards follow the order of gemProductList.
		_gemProductCategory.SetData(AcE_CATEGORY_TYPE.GEM, gemProductList.ConvertAll((ProductName gemProduct) => AcProductConfig.GetProductId(gemProduct)));
		_iapCategoryList.Add(_gemProductCategory);
		if (_goldProductCategory == null)
		{
			_goldProductCategory = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform, SHOP_CATEGORY_ITEM_PREFAB);
			_goldProductCategory.Init();
		}
		_goldProductCategory.SetData(AcE_CATEGORY_TYPE.GOLD, goldProductList.ConvertAll((ProductName goldProduct) => AcProductConfig.GetProductId(goldProduct)));
		_iapCategoryList.Add(_goldProductCategory);
		// The outer table is laid out here, and the base call then repositions the scroll view one
		// frame later.
		_uiTable.Reposition();
		base.SetData();
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();
		SetData();
	}
}
