/*
 * Shop tab for the item category. It creates one section on the first SetData, reuses it
 * afterwards and feeds it the fixed ProductName list as is. Passing ProductName values with
 * AcE_CATEGORY_TYPE.ITEM selects the section's membership and availability handling, so membership
 * products get a value tag and flagged products may be hidden. A purchase refresh rebuilds the
 * section.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_ShopPart_Item : AcUIL_ShopPart
{
	/// <summary>
	/// The order here is the card order. The list has 19 entries, so the section's pool grows to 19
	/// cards on the first build.
	/// </summary>
	private List<ProductName> itemProductList = new List<ProductName>
	{
		ProductName.EXPERT_RESEARCH_SUPPORT,
		ProductName.RESEARCH_SUPPORT,
		ProductName.TOURNAMENT_TICKET_SUPPORT,
		ProductName.EXPERIMENT_MEMORY_500,
		ProductName.EXPERIMENT_MEMORY_2000,
		ProductName.EXPERIMENT_MEMORY_5000,
		ProductName.REVIVE_1000,
		ProductName.TOURNAMENT_TICKET_1,
		ProductName.TOURNAMENT_TICKET_10,
		ProductName.NICKNAME_CHANGE,
		ProductName.SEASON_VOTE_BY_GOLD_1,
		ProductName.SEASON_VOTE_BY_GEM_1,
		ProductName.SEASON_VOTE_BY_BEAR_POINT_1,
		ProductName.SEASON_VOTE_BY_GOLD_10,
		ProductName.SEASON_VOTE_BY_GEM_10,
		ProductName.SEASON_VOTE_BY_BEAR_POINT_10,
		ProductName.SEASON_VOTE_BY_GOLD_100,
		ProductName.SEASON_VOTE_BY_GEM_100,
		ProductName.SEASON_VOTE_BY_BEAR_POINT_100
	};

	private UITable _uiTable;

	private AcUIL_ShopCategoryItem _itemCategory;

	public override void _ChangePart()
	{
		base._ChangePart();
	}

	public override void _ClosePart()
	{
		base._ClosePart();
		// The section is null before the first SetData, so this check lets the tab close even if
		// it was never built.
		if (_itemCategory != null)
		{
			_itemCategory.gameObject.SetActive(value: false);
		}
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
		if (_itemCategory == null)
		{
			_itemCategory = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopCategoryItem>(_uiTable.transform, SHOP_CATEGORY_ITEM_PREFAB);
			_itemCategory.Init();
		}
		_itemCategory.SetData(AcE_CATEGORY_TYPE.ITEM, itemProductList);
		_uiTable.Reposition();
		base.SetData();
	}

	protected override void OnRefresh()
	{
		base.OnRefresh();
		SetData();
	}
}
