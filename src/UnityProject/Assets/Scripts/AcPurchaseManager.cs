/*
 * Runs shop purchases of a Product. In-app purchases take their own path: the product id is cached
 * in AcPurchaseCore, and after a server check and a payload request, so is an IAP token. The
 * caller's callback is kept in onPurchased until ExecuteOnPurchased is called. Other purchases
 * check the player's currency at the promotion price and call the promotion, tournament or normal
 * purchase API. PurchasedResultProcess then updates the inventory and the daily history, and
 * OnPurchased shows the result and raises onRefresh. The daily and all-time history lists are
 * created on first read or add.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine.Purchasing;
using Model = BlackSurvival.Model;

public class AcPurchaseManager : AcSingleton<AcPurchaseManager>
{
	private List<PurchaseHistory> _todayPurchaseHistories;
	private List<PurchaseHistory> _allPurchaseHistories;
	private readonly AcPurchaseCore _purchaseCore;
	public event AcPurchaseManager.OnChangeHandler onChange;
	public event AcPurchaseManager.OnRefreshHandler onRefresh;
	public event AcPurchaseManager.OnPurchasedHandler onPurchased;
	/// <summary>
	/// These three read the items of PurchaseResultData in order: product id, token and restore
	/// flag.
	/// </summary>
	public string InAppProductId
	{
		get
		{
			return this._purchaseCore.PurchaseResultData.Item1;
		}
	}
	public string Token
	{
		get
		{
			return this._purchaseCore.PurchaseResultData.Item2;
		}
	}
	public bool IsRestore
	{
		get
		{
			return this._purchaseCore.PurchaseResultData.Item3;
		}
	}
	public AcPurchaseManager()
	{
		this._purchaseCore = new AcPurchaseCore();
	}
	// ignoreFreeCheck: 운영자의 구매. 재화 확인 없이 무료로 지급받는다.
	public void Purchase(Model.Product product, System.Action<ProductApi.PurchaseResult> callback = null, bool isCheckCurrency = true, bool ignoreFreeCheck = false)
	{
		// Nothing happens while the matching UI is waiting; RequestPayLoad checks this again.
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		if (product.purchaseMethod == Model.PurchaseMethod.IAP)
		{
			AcLogger.DebugBlue("[AcPurchaseManager.Purchase] Start IAP Purchase Progress", new object[0]);
			// For IAP the callback is not called here. It replaces onPurchased and runs only
			// through ExecuteOnPurchased.
			this.SetOnPurchased(callback);
			this.PurchaseIAP(product.productId);
			return;
		}
		AcLogger.DebugBlue("[AcPurchaseManager.Purchase] Start Default Purchase Progress", new object[0]);
		// An operator purchase (ignoreFreeCheck) always skips the currency check, whatever
		// isCheckCurrency says, and passes the flag on to the server request.
		this.PurchaseItem(product, callback, isCheckCurrency && !ignoreFreeCheck, ignoreFreeCheck);
	}
	private void PurchaseIAP(string productId)
	{
		if (this._purchaseCore == null)
		{
			AcLogger.LogError("[AcPurchaseManager.PurchaseItem] AcPurchaseCore is Null");
			return;
		}
		try
		{
			this.RequestPayLoad(productId);
		}
		catch
		{
		}
	}
	private void RequestPayLoad(string productId)
	{
		if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
		{
			return;
		}
		// The product id is cached before the server check, so it stays set even if the payload
		// request later fails.
		this._purchaseCore.SetIAPProductIdCache(productId);
		Product purchasableIAPItem = null;
		// PurchasePrepare runs only from the CheckServerEnable callback.
		AcSingleton<AcNetworkManager>.Instance.CheckServerEnable(delegate
		{
			this.PurchasePrepare(productId, purchasableIAPItem);
		});
	}
	private void PurchasePrepare(string productId, Product product)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
		RequestDelegate.request<ProductApi.PayloadResult>(ProductApi.MakePayload(productId), delegate(RequestDelegateError err, ProductApi.PayloadResult res)
		{
			if (err != null)
			{
				AcLogger.LogError("[AcPurchaseManager.RequestPayLoad] request failed");
				AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
				AcLogger.LogError(err.message);
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
				return;
			}
			// When the device is allowed to buy, the returned token is cached in AcPurchaseCore.
			// Otherwise a message shows the remaining time before purchases are allowed again.
			if (!res.IsNotAllowTime())
			{
				this._purchaseCore.SetIAPTokenCache(res.iapToken);
				AcLogger.Log("[AcPurchaseManager.RequestPayLoad] Success Set iapToken");
				return;
			}
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("현재 기기에서 7일간 결제를 할 수 없습니다.") + "\n\n" + LocalizationDB.Dynamic("구매 가능까지 남은 시간") + "\n" + res.GetReaminTime(), LocalizationDB.Dynamic("다른 기기에서 가져오기"), AcE_MESSAGE_BOX_TYPE.OK, null);
		});
	}
	private void PurchaseItem(Model.Product product, System.Action<ProductApi.PurchaseResult> callback = null, bool isCheckCurrency = true, bool ignoreFreeCheck = false)
	{
		if (product == null)
		{
			AcLogger.LogError("[AcPurchaseManager.PurchaseItem] product is Null");
			return;
		}
		Model.Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId);
		// The price used for the currency check is the promotion's sale price when the product has
		// a promotion, and otherwise product.price cast to int.
		int num = (promotion != null) ? promotion.getSalePrice(product) : ((int)product.price);
		if (isCheckCurrency && !this.CheckAssetCurrency(product, num))
		{
			AcLogger.DebugRed("[AcPurchaseManager.PurchaseItem] CheckAssetCurrency Failed", new object[0]);
			return;
		}
		// A promotion takes precedence: a product with a promotion always goes to
		// purchasePromotion, even when its method is TOURNAMENT_POINT.
		if (promotion == null)
		{
			if (product.purchaseMethod == Model.PurchaseMethod.TOURNAMENT_POINT)
			{
				this.PurchaseTournamentItem(product.productId, callback);
				return;
			}
			this.PurchaseNormalItem(product.productId, callback, ignoreFreeCheck);
			return;
		}
		else
		{
			this.PurchasePromotionItem(product.productId, promotion.promotionType, promotion.promotionId, callback);
		}
	}
	private void PurchaseNormalItem(string productId, System.Action<ProductApi.PurchaseResult> callback, bool ignoreFreeCheck = false)
	{
		// Each purchase call hides the loading indicator in its response callback before
		// PurchasedResultProcess runs.
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
		RequestDelegate.request<ProductApi.PurchaseResult>(ProductApi.purchase(productId, null, ignoreFreeCheck), delegate(RequestDelegateError err, ProductApi.PurchaseResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
			this.PurchasedResultProcess(productId, err, res, callback);
		});
	}
	private void PurchasePromotionItem(string productId, int promotionType, int promotionId, System.Action<ProductApi.PurchaseResult> callback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
		RequestDelegate.request<ProductApi.PurchaseResult>(ProductApi.purchasePromotion(productId, promotionType, promotionId), delegate(RequestDelegateError err, ProductApi.PurchaseResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
			this.PurchasedResultProcess(productId, err, res, callback);
		});
	}
	private void PurchaseTournamentItem(string productId, System.Action<ProductApi.PurchaseResult> callback)
	{
		AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
		// The tournament API returns a TournamentPurchaseResult, which PurchasedResultProcess
		// recognises by type to update the title code.
		RequestDelegate.request<ProductApi.TournamentPurchaseResult>(TournamentApi.purchase(productId), delegate(RequestDelegateError err, ProductApi.TournamentPurchaseResult res)
		{
			AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
			this.PurchasedResultProcess(productId, err, res, callback);
		});
	}
	private void PurchasedResultProcess(string productId, RequestDelegateError err, ProductApi.PurchaseResult res, System.Action<ProductApi.PurchaseResult> callback)
	{
		if (err != null)
		{
			AcLogger.LogError(err.message);
			// On error, OnPurchased gets a null result and returns at once, so the caller's
			// callback is not called.
			this.OnPurchased(null, null);
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("실패"), err.message, AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
			return;
		}
		AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_PURCHASE);
		// On success, play the purchase sound and merge the granted goods into the inventory.
		AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(res.provideResult.invenGoods, true);
		// Only these three daily products are appended to today's history; other products are not
		// recorded here.
		if (Model.AcProductConfig.GetProductId(Model.ProductName.DALIY_EM_3).Equals(productId) || Model.AcProductConfig.GetProductId(Model.ProductName.DALIY_CHARACTER_EXP).Equals(productId) || Model.AcProductConfig.GetProductId(Model.ProductName.DALIY_GOLD_1000).Equals(productId))
		{
			this.AddTodayPurchaseHistory(productId);
		}
		// A tournament purchase also sets the user's researcher title code from the result.
		ProductApi.TournamentPurchaseResult tournamentPurchaseResult = res as ProductApi.TournamentPurchaseResult;
		if (tournamentPurchaseResult != null)
		{
			AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode = tournamentPurchaseResult.titleCode;
		}
		this.OnPurchased(res, callback);
	}
	private void OnPurchased(ProductApi.PurchaseResult res, System.Action<ProductApi.PurchaseResult> callback = null)
	{
		// A result without provideResult ends here, with no message, refresh or callback.
		if (res == null || res.provideResult == null)
		{
			return;
		}
		AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
		// The goods bar is refreshed only when the lobby scene is loaded.
		if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
		{
			AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh(null);
		}
		// When a callback exists, results that carry a character, results or roulette goods get no
		// message box: onRefresh is raised and the callback runs at once.
		if ((res.provideResult.character != null || res.provideResult.results != null || res.provideResult.rouletteGoods != null) && callback != null)
		{
			this.OnRefresh();
			callback(res);
			return;
		}
		StringBuilder builder = new StringBuilder();
		builder.AppendLine(LocalizationDB.Dynamic("상품 구매 성공"));
		// Goods that can be applied at once get a yes/no prompt built from the goods type name and
		// the item name. For a character voice, the prompt names the character found through the
		// voice's skin code instead.
		if (res.provideResult.invenGoods != null && res.provideResult.invenGoods.isAvailableChange())
		{
			string text = Korean.ReplaceJosa(LocalizationDB.StringFormat("바로 {0}(을)를 {1}(으)로 변경하겠습니까?", new object[]
			{
				Model.GoodsTypeExtension.GetName(res.provideResult.invenGoods.goodsType),
				res.provideResult.invenGoods.GetName()
			}));
			if (res.provideResult.invenGoods.goodsType == Model.GoodsType.CHARACTER_VOICE)
			{
				CharacterVoiceType info = GameDB.product.FindCharacterVoice(res.provideResult.invenGoods.subType);
				CharacterClassData characterClassData = GameDB.character.FindClassDataBySkinType(info.p_skinCode);
				text = Korean.ReplaceJosa(LocalizationDB.StringFormat("바로 {0}의 목소리를 {1}(으)로 변경하겠습니까?", new object[]
				{
					characterClassData.Name,
					res.provideResult.invenGoods.GetName()
				}));
			}
			// OK applies the goods through the inventory manager and refreshes. CANCEL appends an
			// extra note to the same success text, shows it, then refreshes. Any other answer does
			// nothing.
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(text, builder.ToString(), AcE_MESSAGE_BOX_TYPE.YES_NO, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
			{
				AcE_MESSAGE_BOX_CONFIRM_TYPE e = type;
				if (e != AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					if (e != AcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL)
					{
						return;
					}
					// builder is captured by the lambda, so this note is appended to the success
					// text the prompt already used.
					builder.AppendLine();
					builder.Append(LocalizationDB.Dynamic("Lobby_LUI/Shop_Item_PopUp_Desc/EffectItem"));
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(builder.ToString(), AcE_MESSAGE_BOX_TYPE.OK, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE cancelType)
					{
						this.OnRefresh();
					});
					return;
				}
				this.OnChange(res);
				this.OnRefresh();
			});
			// The callback runs as soon as the prompt is shown, not after the player answers.
			if (callback == null)
			{
				return;
			}
			callback(res);
			return;
		}
		// Other purchases reload all products. If a skin for the currently entered character was
		// bought, that character is looked up again in the owned list and set as both the entered
		// character and the character data.
		AcSingleton<AcProductManager>.Instance.UpdateAllProduct(delegate(ProductApi.ProductAllResult result)
		{
			if (res.provideResult.characterSkin != null && res.provideResult.characterSkin.characterClass == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass)
			{
				Model.Character character = AcSingleton<AcProductManager>.Instance.GetOwnCharacterList.Find((Model.Character x) => x.characterClass == res.provideResult.characterSkin.characterClass);
				AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(character);
				AcSingleton<AcPlayerInfo>.Instance.ChangeCharacterData(character);
			}
		});
		// The callback and onRefresh run only after the success box is closed.
		AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(builder.ToString(), AcE_MESSAGE_BOX_TYPE.OK, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
		{
			if (callback != null)
			{
				callback(res);
			}
			this.OnRefresh();
		});
	}
	private bool CheckAssetCurrency(Model.Product product, int price)
	{
		// Only the loop value equal to product.purchaseMethod can fail, so this checks that one
		// method, and a product whose method is NONE always passes.
		using (List<Model.PurchaseMethod>.Enumerator enumerator = AcEnum.GetValues<Model.PurchaseMethod>().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Model.PurchaseMethod method = enumerator.Current;
				if (method != Model.PurchaseMethod.NONE)
				{
					if (product.purchaseMethod == method && !AcSingleton<AcPlayerInfo>.Instance.IsEnoughCurrency(product.purchaseMethod, price))
					{
						Model.PurchaseMethod purchaseMethod = method;
						// The unsigned test is true only for underlying values 2 and 3: 2-2 is 0
						// and 3-2 is 1, while 1-2 wraps to a huge number. Those two methods and
						// EXPERIMENT_MEMORY get a prompt that can open the shop.
						if ((uint)((int)purchaseMethod - 2) <= 1u || purchaseMethod == Model.PurchaseMethod.EXPERIMENT_MEMORY)
						{
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(Model.PurcharseMethodExtension.GetAlertText(method), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
							{
								if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
								{
									// EXPERIMENT_MEMORY opens the limited shop part; the other two
									// methods open the currency part.
									AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, (method == Model.PurchaseMethod.EXPERIMENT_MEMORY) ? AcE_UI_PART.SHOP_LIMITED : AcE_UI_PART.SHOP_CURRENCY_ACHIEVEMENT);
								}
							});
						}
						else
						{
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(Model.PurcharseMethodExtension.GetAlertText(method), AcE_MESSAGE_BOX_TYPE.OK, null);
						}
						// Any shortage returns false after showing its alert, which stops the
						// purchase in PurchaseItem.
						return false;
					}
				}
			}
		}
		return true;
	}
	private void AddTodayPurchaseHistory(string productId)
	{
		if (this._todayPurchaseHistories == null)
		{
			this._todayPurchaseHistories = new List<PurchaseHistory>();
		}
		this._todayPurchaseHistories.Add(new PurchaseHistory
		{
			productId = productId
		});
	}
	public void AddTodayPurchaseHistory(List<PurchaseHistory> purchaseHistories)
	{
		// The field takes the caller's list itself, so later single adds go into that same list
		// object.
		this._todayPurchaseHistories = purchaseHistories;
	}
	/// <summary>
	/// Never returns null: a missing list is created empty and kept.
	/// </summary>
	public List<PurchaseHistory> GetTodayPurchaseHistory()
	{
		if (this._todayPurchaseHistories == null)
		{
			this._todayPurchaseHistories = new List<PurchaseHistory>();
		}
		return this._todayPurchaseHistories;
	}
	public void AddPurchaseHistory(string productId)
	{
		if (this._allPurchaseHistories == null)
		{
			this._allPurchaseHistories = new List<PurchaseHistory>();
		}
		this._allPurchaseHistories.Add(new PurchaseHistory
		{
			productId = productId
		});
	}
	/// <summary>
	/// Same replacement rule as the daily list: the caller's list object is kept.
	/// </summary>
	public void AddPurchaseHistory(List<PurchaseHistory> purchaseHistories)
	{
		this._allPurchaseHistories = purchaseHistories;
	}
	public List<PurchaseHistory> GetPurchaseHistory()
	{
		if (this._allPurchaseHistories == null)
		{
			this._allPurchaseHistories = new List<PurchaseHistory>();
		}
		return this._allPurchaseHistories;
	}
	public Product GetPurchasableIAPItem(string productId)
	{
		// Returns null when AcPurchaseCore reports FAILED initialization.
		if (this._purchaseCore == null || this._purchaseCore.GetInitializeState() == AcInitializeState.FAILED)
		{
			AcLogger.LogError("[AcProductManager.GetPurchasableItem] AcPurchaseCore is Null or init Failed");
			return null;
		}
		return this._purchaseCore.GetPurchasableIAPItem(productId);
	}
	public void RequestIAPReward(Model.InAppReceipt receipt, bool isRestore)
	{
		// A null receipt is logged and dropped; otherwise the core handles the reward and the
		// restore flag.
		if (this._purchaseCore == null || receipt == null)
		{
			AcLogger.LogError("[AcProductManager.RequestIAPReward] AcPurchaseCore is Null or receipt is Null");
			return;
		}
		this._purchaseCore.RequestIAPReward(receipt, isRestore);
	}
	public void RequestXsollaReward(string productId, bool isRestore)
	{
		// A null or empty product id is logged and dropped.
		if (this._purchaseCore == null || string.IsNullOrEmpty(productId))
		{
			AcLogger.LogError("[AcProductManager.RequestXsollaReward] AcPurchaseCore is Null or productId is Null mor Empty");
			return;
		}
		this._purchaseCore.RequestXsollaReward(productId, isRestore);
	}
	private void OnChange(ProductApi.PurchaseResult res)
	{
		AcSingleton<AcPlayerInfo>.Instance.p_invenManager.OnChange(res);
	}
	private void OnRefresh()
	{
		// The handler is copied first, so a subscriber removed between the check and the call
		// cannot lead to a null call.
		AcPurchaseManager.OnRefreshHandler onRefreshHandler = this.onRefresh;
		if (onRefreshHandler == null)
		{
			return;
		}
		onRefreshHandler();
	}
	public void ForceRefresh()
	{
		this.OnRefresh();
	}
	private void SetOnPurchased(System.Action<ProductApi.PurchaseResult> callback)
	{
		// Clearing first means only the latest IAP callback is kept, and a null callback leaves
		// none.
		this.onPurchased = null;
		if (callback != null)
		{
			this.onPurchased += callback.Invoke;
		}
	}
	public void ExecuteOnPurchased(ProductApi.PurchaseResult res)
	{
		if (this.onPurchased != null)
		{
			this.onPurchased(res);
		}
	}

	public delegate void OnChangeHandler(ProductApi.PurchaseResult res);

	public delegate void OnPurchasedHandler(ProductApi.PurchaseResult purchaseResult);


	public delegate void OnRefreshHandler();
}
