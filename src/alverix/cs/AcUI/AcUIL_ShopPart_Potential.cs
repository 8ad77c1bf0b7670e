/*
 * Shop tab that splits potential skill products into a normal section and a team section. Init
 * caches the products of type POTENTIAL_SKILL once. SetData looks up each product's skill data and
 * sorts its id by play mode, then fills two sections that are created on first use. On a purchase
 * refresh the potential list is requested from the server, and SetData runs in the callback.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_ShopPart_Potential : AcUIL_ShopPart
{
	private List<AcUIL_ShopCategoryItem> _potentialCategoryList = new List<AcUIL_ShopCategoryItem>();

	private UITable _uiTable;

	private AcUIL_ShopCategoryItem _normalPotentialCategory;

	private AcUIL_ShopCategoryItem _teamPotentialCategory;

	private List<Product> _cachePotentialProductList = new List<Product>();

	private List<PotentialSkillData> _cachePotentialSkillList = new List<PotentialSkillData>();

	public override void _ClosePart()
	{
		base._ClosePart();
		_potentialCategoryList.ForEach(delegate(AcUIL_ShopCategoryItem x)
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
		_cachePotentialProductList = GameDB.product.FindAllByType(GoodsType.POTENTIAL_SKILL);
	}

	protected override void SetData()
	{
		_potentialCategoryList.Clear();
		List<string> list = new List<string>();
		List<string> list2 = new List<string>();
		// TEAM play mode goes to the team list. Any other mode goes to the normal list unless its
		// characterSpecialty is 6001, in which case the product appears in neither list.
		foreach (Product cachePotentialProduct in _cachePotentialProductList)
		{
			PotentialSkillData potentialSkillData = GameDB.product.FindPotentialSkillData(cachePotentialProduct.goods.subType);
			if (potentialSkillData.playMode == PlayMode.TEAM)
			{
				list2.Add(cachePotentialProduct.productId);
			}
			else if (potentialSkillData.characterSpecialty != 6001)
			{
				list.Add(cachePotentialProduct.productId);
			}
		}
		if (_normalPotentialCategory == null)
		{
			_normalPotentialCategory = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform, SHOP_CATEGORY_ITEM_PREFAB);
			_normalPotentialCategory.Init();
		}
		// An empty list makes the section log an error and hide itself instead of showing an empty
		// header.
		_normalPotentialCategory.SetData(AcE_CATEGORY_TYPE.POTENTIAL_NORMAL, list);
		_potentialCategoryList.Add(_normalPotentialCategory);
		if (_teamPotentialCategory == null)
		{
			_teamPotentialCategory = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform, SHOP_CATEGORY_ITEM_PREFAB);
			_teamPotentialCategory.Init();
		}
		_teamPotentialCategory.SetData(AcE_CATEGORY_TYPE.POTENTIAL_TEAM, list2);
		_potentialCategoryList.Add(_teamPotentialCategory);
		_uiTable.Reposition();
		base.SetData();
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();
		// SetData runs from the callback after the request completes, not immediately. It still
		// reads the product list cached in Init.
		UserApi.RequestPotentialList(delegate
		{
			SetData();
		});
	}
}
