/*
 * Shows the supply-box choices on the game-ready screen and records which ones the player picks.
 * UpdateData rebuilds the scroll list: a leading select-all row, then one row for each
 * single-amount offensive, defensive and ice box product, each paired with any matching inventory
 * goods. It also empties the shared selection list and purchase price in AcPlayerInfo. Row clicks
 * come back through OnClick_Btn_AllItem and OnClick_Btn_Item, which weigh gem cost against owned
 * stock. RegisterSupplyBoxs then writes the chosen product ids into AcPlayerInfo.p_SupplyIdList.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_GameReady_SupplyBox : MonoBehaviour
{
	private AcUIScrollView _scrollView;

	private GameObject _lockObj;

	public void Init()
	{
		AcUIButton.EventClick(base.gameObject, "Btn_Help", OnClick_Btn_Help);
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Name", "보급상자");
		AcGameObject.FindComponent(base.gameObject, "ScrollView", ref _scrollView);
		_lockObj = AcUIButton.EventClick(base.gameObject, "Btn_Lock", OnClick_Btn_Lock);
		_scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_GameReady_Booster_Item"));
	}

	public void UpdateData(AcUIL_GameReadySetting gameReadySetting)
	{
		if (AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList == null)
		{
			AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList = new List<string>();
		}
		// The shared list and price are reset so choices from an earlier visit do not carry over
		// into the new list.
		AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList.Clear();
		AcSingleton<AcPlayerInfo>.Instance.p_SupplyBoxPurchasePrice = 0;
		List<InvenGoods> invenGoodsList = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.SUPPLY_BOX);
		List<Product> list = new List<Product>();
		// The order of these three adds sets the row order after the select-all row.
		list.Add(GameDB.product.products.Find((Product x) => x.goods.goodsType == GoodsType.SUPPLY_BOX && x.goods.amount == 1 && x.goods.subType.Equals("OFFENSIVE_BOX")));
		list.Add(GameDB.product.products.Find((Product x) => x.goods.goodsType == GoodsType.SUPPLY_BOX && x.goods.amount == 1 && x.goods.subType.Equals("DEFENSIVE_BOX")));
		list.Add(GameDB.product.products.Find((Product x) => x.goods.goodsType == GoodsType.SUPPLY_BOX && x.goods.amount == 1 && x.goods.subType.Equals("ICE_BOX")));
		List<AcUIL_GameReady_Booster_Item.ItemData> list2 = new List<AcUIL_GameReady_Booster_Item.ItemData>();
		// The select-all row has no product or inventory goods; isSelectableAllProduct is what
		// identifies it elsewhere.
		list2.Add(new AcUIL_GameReady_Booster_Item.ItemData
		{
			isSelectableAllProduct = true,
			goodsType = GoodsType.SUPPLY_BOX,
			product = null,
			invenGoods = null,
			readySetting = gameReadySetting
		});
		foreach (Product item in list)
		{
			InvenGoods invenGoods = null;
			// Inventory is matched by the product's subType through IsHaveGoods. A row with no
			// match, or with no inventory at all, gets null invenGoods.
			if (invenGoodsList != null && invenGoodsList.Count > 0)
			{
				invenGoods = invenGoodsList.Find((InvenGoods x) => x.IsHaveGoods(item.goods.subType));
			}
			list2.Add(new AcUIL_GameReady_Booster_Item.ItemData
			{
				isSelectableAllProduct = false,
				goodsType = GoodsType.SUPPLY_BOX,
				product = item,
				invenGoods = invenGoods,
				readySetting = gameReadySetting
			});
		}
		_scrollView.SetData(list2);
		// The lock button covers the panel in team modes; clicking it shows an explanation
		// message.
		_lockObj.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode());
	}

	private void GoToShop(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
	{
		if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
		{
			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
		}
	}

	/// <summary>
	/// Rebuilds the id list from the current row selections. The select-all row is skipped because
	/// it has no product. If there are no rows, the list is left empty.
	/// </summary>
	public void RegisterSupplyBoxs()
	{
		if (AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList == null)
		{
			AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList = new List<string>();
		}
		else
		{
			AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList.Clear();
		}
		List<AcUIL_GameReady_Booster_Item> itemList = _scrollView.GetItemList<AcUIL_GameReady_Booster_Item>();
		if (itemList == null)
		{
			return;
		}
		foreach (AcUIL_GameReady_Booster_Item item in itemList)
		{
			if (!item.p_itemData.isSelectableAllProduct && item.IsSelected())
			{
				AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList.Add(item.p_itemData.product.productId);
			}
		}
	}

	private void OnClick_Btn_Help()
	{
		AcSingleton<AcUIPopupManager>.Instance.p_gameReadyHelp.SetData();
	}

	private void OnClick_Btn_Lock()
	{
		AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("LOBBY_START_READY_TEAM_SP_SUPPLYBOX");
	}

	public void OnClick_Btn_AllItem(AcUIL_GameReady_Booster_Item clickedItem)
	{
		// Removing the clicked row means flag checks product rows only. flag is true when at least
		// one of them is unselected.
		List<AcUIL_GameReady_Booster_Item> itemList = _scrollView.GetItemList<AcUIL_GameReady_Booster_Item>();
		itemList.Remove(clickedItem);
		bool flag = itemList.Exists((AcUIL_GameReady_Booster_Item x) => !x.IsSelected());
		// For an IsHerbivoreLeague player, every row is set to flag at once with no gem check.
		if (AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague())
		{
			clickedItem.Select(flag);
			foreach (AcUIL_GameReady_Booster_Item item in itemList)
			{
				item.Select(flag);
			}
		}
		else if (flag)
		{
			// Rows in the HasInven state are selected and recounted straight away, and the prices
			// of the other rows are summed. For example, two unowned rows at 10 gems each make num
			// 20. With 15 gems the select-all row is unselected and the shop prompt appears, but
			// the owned rows stay selected.
			int num = 0;
			foreach (AcUIL_GameReady_Booster_Item item2 in itemList)
			{
				if (item2.p_stateType == AcUIL_GameReady_Booster_Item.AcE_STATE_TYPE.HasInven)
				{
					item2.Select();
					item2.UpdateItemCount();
				}
				else
				{
					num += (int)item2.p_itemData.product.price;
				}
			}
			if (AcSingleton<AcPlayerInfo>.Instance.p_user.gem < num)
			{
				clickedItem.Select(isSelected: false);
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("보석부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, GoToShop);
				return;
			}
			clickedItem.Select();
			foreach (AcUIL_GameReady_Booster_Item item3 in itemList)
			{
				// Only rows in the None state that are not already selected get selected.
				if (item3.p_stateType == AcUIL_GameReady_Booster_Item.AcE_STATE_TYPE.None && !item3.IsSelected())
				{
					item3.Select();
				}
			}
		}
		else
		{
			// flag false means every product row was already selected, so this click clears them
			// all and refreshes counts on the owned rows.
			clickedItem.Select(isSelected: false);
			foreach (AcUIL_GameReady_Booster_Item item4 in itemList)
			{
				item4.Select(isSelected: false);
				if (item4.p_stateType == AcUIL_GameReady_Booster_Item.AcE_STATE_TYPE.HasInven)
				{
					item4.UpdateItemCount();
				}
			}
		}
	}

	public void OnClick_Btn_Item(AcUIL_GameReady_Booster_Item clickedItem)
	{
		// An owned row is selected without any gem check, and its count is refreshed.
		if (clickedItem.p_stateType == AcUIL_GameReady_Booster_Item.AcE_STATE_TYPE.HasInven)
		{
			clickedItem.Select();
			clickedItem.UpdateItemCount();
		}
		else if (clickedItem.IsSelected())
		{
			clickedItem.Select(isSelected: false);
		}
		else
		{
			// The required gems are (rows already selected + 1) × the clicked price, and the
			// select-all row counts if it is selected. For example, two selected rows and a price
			// of 10 need 30 gems.
			int num = (_scrollView.GetItemList<AcUIL_GameReady_Booster_Item>().FindAll((AcUIL_GameReady_Booster_Item x) => x.IsSelected()).Count + 1) * (int)clickedItem.p_itemData.product.price;
			if (AcSingleton<AcPlayerInfo>.Instance.p_user.gem < num)
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("보석부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, GoToShop);
			}
			else
			{
				clickedItem.Select();
			}
		}
		// Whenever the clicked row ends up unselected, the select-all row is cleared as well.
		if (!clickedItem.IsSelected())
		{
			_scrollView.GetItemList<AcUIL_GameReady_Booster_Item>().Find((AcUIL_GameReady_Booster_Item x) => x.p_itemData.isSelectableAllProduct).Select(isSelected: false);
		}
	}
}
