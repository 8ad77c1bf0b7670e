/*
 * Fills one titled shop section with product cards laid out in a UITable. Init must run first to
 * find the title label, the timer and the table. SetData then picks a path by the runtime type of
 * data: a List<string> of product ids goes to SetCategoryItem, while a List<ProductName> is
 * handled only for the ITEM category. Both paths first grow the pooled card list through
 * SetShopItemTable, then render each card through the shared build manager and hide spare cards.
 * The timer is hidden after every SetData and shown again only by a later SetTimer call.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_ShopCategoryItem : MonoBehaviour
{
	/// <summary>
	/// Pooled cards; the list only grows, so cards made for a longer list are hidden, not
	/// destroyed, when a shorter list arrives.
	/// </summary>
	private List<AcUIL_ShopItem> _shopItemList = new List<AcUIL_ShopItem>();

	private UILabel _titleLabel;

	private GameObject _timer;

	private AcUIL_ExpiredTimeLabel _expiredTimeLabel;

	private UITable _table;

	private const string SHOP_ITEM_PREFABS = "UIL_ShopItem";

	public virtual void Init(AcUIScrollView scrollView = null)
	{
		AcGameObject.FindComponentInChild(gameObject, ref _titleLabel);
		_timer = AcGameObject.FindChild(gameObject, "Timer");
		AcGameObject.FindComponentInChild(_timer.gameObject, ref _expiredTimeLabel, optional: false);
		AcGameObject.FindComponentInChild(gameObject, ref _table);
		_timer.SetActive(value: false);
	}

	public virtual void SetData(AcE_CATEGORY_TYPE categoryType, object data)
	{
		_titleLabel.text = categoryType.GetCategoryName();
		// Any other data type, or a ProductName list with a category other than ITEM, renders
		// nothing but still repositions the table.
		if (data is List<string> categoryItem)
		{
			SetCategoryItem(categoryItem);
		}
		else if (data is List<ProductName> list && categoryType == AcE_CATEGORY_TYPE.ITEM)
		{
			SetItemCategoryItem(list);
		}
		_table.Reposition();
		_timer.SetActive(value: false);
	}

	protected void SetCategoryItem(List<string> productIdList)
	{
		if (!SetShopItemTable(productIdList))
		{
			return;
		}
		gameObject.SetActive(value: true);
		for (int i = 0; i < _shopItemList.Count; i++)
		{
			// Example: 4 ids and 6 pooled cards hide cards 4 and 5, while cards 0 to 3 are
			// rendered with ids 0 to 3.
			if (i > productIdList.Count - 1)
			{
				_shopItemList[i].gameObject.SetActive(value: false);
				continue;
			}
			AcSingleton<AcShopItemBuildManager>.Instance.RenderCategoryShopItem(_shopItemList[i], productIdList[i]);
		}
	}

	private void SetItemCategoryItem(List<ProductName> productNameList)
	{
		if (!SetShopItemTable(productNameList))
		{
			return;
		}
		gameObject.SetActive(value: true);
		for (int i = 0; i < _shopItemList.Count; i++)
		{
			if (i >= productNameList.Count)
			{
				_shopItemList[i].gameObject.SetActive(value: false);
			}
			else if (AcProductConfig.IsMembershipProduct(productNameList[i]))
			{
				// Membership cards get a value tag: "x5" for EXPERT_RESEARCH_SUPPORT and "x4.5"
				// for every other membership product, each followed by a localized word.
				string arg = ((productNameList[i] != ProductName.EXPERT_RESEARCH_SUPPORT) ? "x4.5 {0}" : "x5 {0}");
				AcSingleton<AcShopItemBuildManager>.Instance.RenderMembership(_shopItemList[i], productNameList[i], string.Format(arg, LocalizationDB.Dynamic("가치")));
			}
			else
			{
				AcSingleton<AcShopItemBuildManager>.Instance.RenderCategoryShopItem(_shopItemList[i], AcProductConfig.GetProductId(productNameList[i]));
				// For products flagged by needCheckAvailable, the card stays shown only while the
				// product manager reports that product id as available.
				if (AcProductConfig.needCheckAvailable(productNameList[i]))
				{
					_shopItemList[i].gameObject.SetActive(AcSingleton<AcProductManager>.Instance.IsAvailableProduct(AcProductConfig.GetProductId(productNameList[i])));
				}
			}
		}
	}

	/// <summary>
	/// On null or empty input it logs, hides the whole section and returns false. Otherwise it
	/// creates cards under the table until the pool is at least as long as the list. For example, 6
	/// entries with 4 pooled cards creates 2 more cards.
	/// </summary>
	private bool SetShopItemTable<T>(List<T> objectList)
	{
		if (objectList == null || _shopItemList == null)
		{
			AcLogger.LogError("[AcUIL_ShopCategoryItem.SetShopItemList] objectList or _shopItemList is Null");
			gameObject.SetActive(value: false);
			return false;
		}
		if (objectList.Count <= 0)
		{
			AcLogger.LogError("[AcUIL_ShopCategoryItem.SetShopItemList] Count is Zero");
			gameObject.SetActive(value: false);
			return false;
		}
		for (int i = _shopItemList.Count; i < objectList.Count; i++)
		{
			AcUIL_ShopItem item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ShopItem>(_table.transform, "UIL_ShopItem", false);
			_shopItemList.Add(item);
			item.Init();
		}
		if (objectList.Count > _shopItemList.Count)
		{
			AcLogger.LogError($"[AcUIL_ShopCategoryItem.SetShopItemList] Count different || objectList = {objectList.Count} || _shopItemList {_shopItemList.Count}");
			gameObject.SetActive(value: false);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Without an argument the countdown runs to the next midnight in KST. Nothing happens if the
	/// timer label was not found.
	/// </summary>
	public void SetTimer()
	{
		if (_expiredTimeLabel != null)
		{
			_timer.SetActive(value: true);
			_expiredTimeLabel.SetTimer(AcTime.GetRemainingTimeUntilMidnightInKst());
		}
	}

	public void SetTimer(DateTime expiredTime)
	{
		if (_expiredTimeLabel != null)
		{
			_timer.SetActive(value: true);
			_expiredTimeLabel.SetTimer(expiredTime);
		}
	}
}
