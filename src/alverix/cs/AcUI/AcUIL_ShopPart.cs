/*
 * Base for the shop tabs. _ChangePart subscribes OnRefresh to purchase refreshes before building
 * content through SetData, and _ClosePart removes that handler, so an open and close pair leaves
 * no handler behind. Init must supply the scroll view first, because SetData's coroutine
 * repositions it one frame later, after the tables inside it have laid out.
 */
using System.Collections;
using UnityEngine;

public class AcUIL_ShopPart : AcUIPart
{
	protected AcUIScrollView _bindScrollView;

	protected const string SHOP_BANNER_VIEWER_PREFAB = "UIL_ShopBannerViewer";

	protected const string SHOP_CATEGORY_ITEM_PREFAB = "UIL_ShopCategoryItem";

	public override void _ChangePart()
	{
		AcSingleton<AcPurchaseManager>.Instance.onRefresh += OnRefresh;
		SetData();
		p_scene._ChangeScene(p_scene.p_curPart);
	}

	public override void _ClosePart()
	{
		AcSingleton<AcPurchaseManager>.Instance.onRefresh -= OnRefresh;
	}

	public override bool _OnBack()
	{
		return false;
	}

	public virtual void Init(AcUIScrollView scrollView)
	{
		_bindScrollView = scrollView;
	}

	protected virtual void SetData()
	{
		StartCoroutine(DelayReposition());
	}

	private IEnumerator DelayReposition()
	{
		yield return null;
		_bindScrollView.RePosition();
	}

	protected virtual void OnRefresh()
	{
	}
}
