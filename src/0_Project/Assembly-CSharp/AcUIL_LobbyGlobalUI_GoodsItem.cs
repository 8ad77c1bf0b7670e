/*
 * Shows one currency balance in the lobby header. SetData finds the label, icon and badge sprites
 * and the purchase button, stores the currency kind, and draws the player's stored balance. For
 * each kind, SetUI picks the icon, a plus or info badge, and the button action: open a shop page
 * or show a tooltip anchored to the button. UpdateGoods adds pending changes on top of the stored
 * balance, and SetUI and RefreshUI clear them. SetData must run first, since every other method
 * uses the components it finds.
 */
using UnityEngine;

public class AcUIL_LobbyGlobalUI_GoodsItem : MonoBehaviour
{
	/// <summary>
	/// None has no case in any switch, so an item of that kind leaves the label, icon and callback
	/// untouched.
	/// </summary>
	public enum AcE_GOODS_TYPE
	{
		None = 0,
		Gem = 1,
		Gold = 2,
		BearPoint = 3,
		Memory = 4,
		Credit = 5,
		Mileage = 6,
		Tournament_Point = 7,
		Tournament_Tiket = 8
	}

	private UILabel _lblCount;

	private UISprite _sprIcon;

	private UISprite _sprPlus;

	private AcE_GOODS_TYPE _type;

	/// <summary>
	/// Set only by SetGoodsUI; it stays null for None, and a click then does nothing.
	/// </summary>
	private Callback _callback;

	/// <summary>
	/// Running sum of the amounts passed to UpdateGoods since the last SetUI or RefreshUI.
	/// </summary>
	private int _changedGoodsCount;

	private GameObject _goBtnPurchase;

	public AcE_GOODS_TYPE p_type => _type;

	public void SetData(AcE_GOODS_TYPE type)
	{
		AcGameObject.FindComponent(base.gameObject, "Label_Count", ref _lblCount, false);
		AcGameObject.FindComponent(base.gameObject, "Sprite_Icon", ref _sprIcon, false);
		AcGameObject.FindComponent(base.gameObject, "Sprite_Icon_Plus", ref _sprPlus, false);
		// The click always goes through OnClick_Btn_Info, so the action can follow _type without
		// registering again. The returned object is kept as the tooltip anchor.
		_goBtnPurchase = AcUIButton.EventClick(base.gameObject, "Btn_Purchase", OnClick_Btn_Info, AcE_SOUND_FX_TYPE.UI_BTN);
		_type = type;
		SetActive(active: true);
		SetUI();
	}

	public void SetActive(bool active)
	{
		base.gameObject.SetActive(active);
	}

	private void OnClick_Btn_Info()
	{
		if (_callback != null)
		{
			_callback();
		}
	}

	public void UpdateGoods(int goodsCount)
	{
		// Changes add up while the stored value is re-read each call. With 1000 stored gold,
		// passing -200 shows 800, and then passing +50 makes the sum -150 and shows 850.
		_changedGoodsCount += goodsCount;
		switch (_type)
		{
		case AcE_GOODS_TYPE.Gem:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.gem + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.Gold:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.gold + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.BearPoint:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.bearPoint + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.Memory:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.experimentMemory + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.Credit:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.credit + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.Mileage:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.mileage + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.Tournament_Point:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.tournamentPoint + _changedGoodsCount);
			break;
		case AcE_GOODS_TYPE.Tournament_Tiket:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.tournamentTicket + _changedGoodsCount);
			break;
		}
	}

	private void SetUI()
	{
		_changedGoodsCount = 0;
		switch (_type)
		{
		case AcE_GOODS_TYPE.Gem:
			// Gem, Gold and BearPoint open the IAP shop page, while Memory and tickets open the
			// item page. Each shop branch calls SetReservationScene before ChangeScene.
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.gem, "Common_Icon_Gem", "Icon_+", delegate
			{
				AcSingleton<AcUIManager>.Instance.SetReservationScene();
				AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
			});
			break;
		case AcE_GOODS_TYPE.Gold:
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.gold, "Common_Icon_Gold", "Icon_+", delegate
			{
				AcSingleton<AcUIManager>.Instance.SetReservationScene();
				AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
			});
			break;
		case AcE_GOODS_TYPE.BearPoint:
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.bearPoint, "Common_Icon_BearPoint", "Icon_+", delegate
			{
				AcSingleton<AcUIManager>.Instance.SetReservationScene();
				AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
			});
			break;
		case AcE_GOODS_TYPE.Memory:
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.experimentMemory, "Common_Icon_Experimental_memory", "Icon_+", delegate
			{
				AcSingleton<AcUIManager>.Instance.SetReservationScene();
				AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_Item);
			});
			break;
		case AcE_GOODS_TYPE.Credit:
			// Credit, Mileage and tournament points show the info badge and a tooltip instead of
			// opening a shop.
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.credit, "Common_Icon_Credit", "Icon_I", delegate
			{
				AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("LOBBY_NAVI_ASSET_CREDIT_TOOLTIP", _goBtnPurchase, E_DIRECTION.BottomLeft, 0f, 0f);
			});
			break;
		case AcE_GOODS_TYPE.Mileage:
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.mileage, "Common_Icon_Mileage", "Icon_I", delegate
			{
				AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("LOBBY_NAVI_ASSET_MILEAGE_TOOLTIP", _goBtnPurchase, E_DIRECTION.BottomLeft, 0f, 0f);
			});
			break;
		case AcE_GOODS_TYPE.Tournament_Point:
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.tournamentPoint, "Tp_Icon", "Icon_I", delegate
			{
				AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("LOBBY_NAVI_ASSET_TP_TOOLTIP", _goBtnPurchase, E_DIRECTION.BottomLeft, 0f, 0f);
			});
			break;
		case AcE_GOODS_TYPE.Tournament_Tiket:
			SetGoodsUI(AcSingleton<AcPlayerInfo>.Instance.p_user.tournamentTicket, "Tournament_Ticket", "Icon_+", delegate
			{
				AcSingleton<AcUIManager>.Instance.SetReservationScene();
				AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_Item);
			});
			break;
		}
		// Resizes the badge to its new sprite's native size. The null check only guards this call,
		// because SetGoodsUI has already written to _sprPlus.
		if (_sprPlus != null)
		{
			_sprPlus.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Drops pending changes and shows the stored value alone, for use once the stored balance has
	/// caught up.
	/// </summary>
	public void RefreshUI()
	{
		_changedGoodsCount = 0;
		switch (_type)
		{
		case AcE_GOODS_TYPE.Gem:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.gem);
			break;
		case AcE_GOODS_TYPE.Gold:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.gold);
			break;
		case AcE_GOODS_TYPE.BearPoint:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.bearPoint);
			break;
		case AcE_GOODS_TYPE.Memory:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.experimentMemory);
			break;
		case AcE_GOODS_TYPE.Credit:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.credit);
			break;
		case AcE_GOODS_TYPE.Mileage:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.mileage);
			break;
		case AcE_GOODS_TYPE.Tournament_Point:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.tournamentPoint);
			break;
		case AcE_GOODS_TYPE.Tournament_Tiket:
			SetCount(AcSingleton<AcPlayerInfo>.Instance.p_user.tournamentTicket);
			break;
		}
	}

	/// <summary>
	/// Replaces the callback on each call, so the most recent SetUI decides what the button does.
	/// </summary>
	private void SetGoodsUI(int count, string icon, string plus, Callback call)
	{
		SetCount(count);
		_sprIcon.spriteName = icon;
		_sprPlus.spriteName = plus;
		_callback = call;
	}

	private void SetCount(int count)
	{
		// A negative sum from pending changes is passed to the formatter as it is.
		_lblCount.text = LocalizationDB.GetNumberComma(count);
	}
}
