/*
 * Lists the products available for one purchase method, filtered by goods type through a dropdown.
 * UpdateData is the entry point. It shows the panel, hides the dropdown and the mileage info
 * button, and rebuilds the dropdown options from the available products. It then force-selects the
 * show-all entry so the list is filled. Choosing an entry stores the type, updates the dropdown
 * label, and re-queries, filters and sorts the products into the scroll view. Awake resolves the
 * child references and the scroll view prefab that later calls use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_Technology_MileageAndCredit : MonoBehaviour
{
	private UILabel _selectedDropBoxLabel;

	private AcUIL_DropDown_Panel _dropDown;

	private GameObject _mileageInfoBtnObj;

	private AcUIScrollView _scrollView;

	private PurchaseMethod _curPurchaseMethod;

	/// <summary>
	/// NONE stands for the unfiltered show-all entry.
	/// </summary>
	private GoodsType _selectedGoodsType = GoodsType.NONE;

	private void Awake()
	{
		AcUIButton.EventClick(base.gameObject, "Button_DropDown", OnClick_Btn_DropDown);
		AcGameObject.FindComponent(base.gameObject, "Label_DropDown", ref _selectedDropBoxLabel);
		AcGameObject.FindComponent(base.gameObject, "UIL_DropDown_View", ref _dropDown);
		_mileageInfoBtnObj = AcGameObject.FindChild(base.gameObject, "Button_MileageInfo");
		AcUIButton.EventClick(_mileageInfoBtnObj, _mileageInfoBtnObj.name, OnClick_Btn_MileageInfo);
		AcSingleton<AcUIManager>.Instance.SetUILabel(_mileageInfoBtnObj, "Label", "mysteryPC/date_info");
		AcGameObject.FindComponent(base.gameObject, "ScrollView", ref _scrollView);
		_scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Technology_Item"));
	}

	private void Start()
	{
		// The dropdown passes back a plain Enum. SelectDropDown ignores any value that is not a
		// GoodsType.
		_dropDown.SetItemClickCallback(delegate(Enum type, bool isForceSelect)
		{
			SelectDropDown(type, isForceSelect);
		});
	}

	public void UpdateData(PurchaseMethod purchaseMethod)
	{
		base.gameObject.SetActive(value: true);
		Clear();
		_curPurchaseMethod = purchaseMethod;
		if (_curPurchaseMethod == PurchaseMethod.MILEAGE)
		{
			// Only MILEAGE shows the info button; Clear has already hidden it for every other
			// method.
			_mileageInfoBtnObj.SetActive(value: true);
		}
		InitDropDown();
		// The selection is forced so the list refreshes even when NONE was already selected by an
		// earlier call.
		SelectDropDown(GoodsType.NONE, isForceSelect: true);
	}

	private void InitDropDown()
	{
		List<Product> availableProducts = AcSingleton<AcProductManager>.Instance.GetAvailableProducts(_curPurchaseMethod);
		List<GoodsType> list = new List<GoodsType>();
		foreach (Product item in availableProducts)
		{
			// Duplicates and NONE are skipped, because NONE is added on its own as the first
			// entry.
			if (!list.Contains(item.goods.goodsType) && item.goods.goodsType != GoodsType.NONE)
			{
				list.Add(item.goods.goodsType);
			}
		}
		// When both skin types are present, only CHARACTER_SKIN is offered, because selecting it
		// also lists LIVE2D_SKIN products in UpdateProducts.
		if (list.Contains(GoodsType.CHARACTER_SKIN) && list.Contains(GoodsType.LIVE2D_SKIN))
		{
			list.Remove(GoodsType.LIVE2D_SKIN);
		}
		list.Sort((GoodsType x, GoodsType y) => x.Compare(y));
		List<AcUIL_DropDown_Panel.DropDownData> list2 = new List<AcUIL_DropDown_Panel.DropDownData>();
		list2.Add(new AcUIL_DropDown_Panel.DropDownData
		{
			type = GoodsType.NONE,
			text = GetDropDownText(GoodsType.NONE)
		});
		foreach (GoodsType item2 in list)
		{
			list2.Add(new AcUIL_DropDown_Panel.DropDownData
			{
				type = item2,
				text = GetDropDownText(item2)
			});
		}
		_dropDown.SetData(list2, NGUIText.Alignment.Left);
	}

	private void UpdateProducts()
	{
		List<Product> availableProducts = AcSingleton<AcProductManager>.Instance.GetAvailableProducts(_curPurchaseMethod);
		List<Product> list;
		// Skin and Live2D skin are filtered as one group. When the extension returns false, the
		// whole available list is shown.
		if (_selectedGoodsType.IsContainsGoodsTypeInSortOrder())
		{
			list = availableProducts.Where((Product product) => (_selectedGoodsType == GoodsType.CHARACTER_SKIN || _selectedGoodsType == GoodsType.LIVE2D_SKIN) ? (product.goods.goodsType == GoodsType.CHARACTER_SKIN || product.goods.goodsType == GoodsType.LIVE2D_SKIN) : (product.goods.goodsType == _selectedGoodsType)).ToList();
		}
		else
		{
			list = availableProducts;
		}
		list.Sort(SortFunc);
		_scrollView.SetData(list);
	}

	private int SortFunc(Product x, Product y)
	{
		int num = x.goods.goodsType.Compare(y.goods.goodsType);
		// Ties on goods type are broken by productId. For example, two skins with ids 12 and 7
		// appear as 7, then 12.
		return (num == 0) ? x.productId.CompareTo(y.productId) : num;
	}

	private void Clear()
	{
		_dropDown.gameObject.SetActive(value: false);
		_mileageInfoBtnObj.SetActive(value: false);
	}

	private void SelectDropDown(Enum type, bool isForceSelect = false)
	{
		if (!(type is GoodsType))
		{
			return;
		}
		// Picking the type that is already selected does nothing unless the call is forced.
		if (!isForceSelect && (GoodsType)type == _selectedGoodsType)
		{
			return;
		}
		_selectedGoodsType = (GoodsType)type;
		_selectedDropBoxLabel.text = GetDropDownText(_selectedGoodsType);
		UpdateProducts();
	}

	private string GetDropDownText(GoodsType type)
	{
		if (type == GoodsType.NONE)
		{
			return LocalizationDB.Dynamic("전체 보기");
		}
		if (type == GoodsType.CHARACTER_SKIN)
		{
			return LocalizationDB.Dynamic("한정 스킨");
		}
		// Every other type maps to a key built from the enum name. For example, GoodsType.EMOTICON
		// gives "GoodsType/Name/EMOTICON".
		return LocalizationDB.Dynamic("GoodsType/Name/" + type);
	}

	private void OnClick_Btn_DropDown()
	{
		// Each click toggles the dropdown panel based on whether it is currently active in the
		// hierarchy.
		_dropDown.gameObject.SetActive(!_dropDown.gameObject.activeInHierarchy);
	}

	private void OnClick_Btn_MileageInfo()
	{
		AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("mysteryPC/mileage/popup"));
	}
}
