/*
 * Keeps the client-side shop state: new-product tags, public and user-specific promotions, the
 * purchasable product list, and the owned characters and skins. It answers shop queries from that
 * state, such as availability, daily limits, promotion lookup, localized price text and purchase
 * pre-checks. The state is refilled either from a server request (the UpdateX methods, which show
 * and hide the loading overlay around the call) or by handing in already-fetched lists. Each
 * refill raises a matching event and then runs the caller's callback. Purchase histories live in
 * AcPurchaseManager, and owned skins live in AcPlayerInfo, so some getters here only forward to
 * them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using BlackSurvival.Model;

public class AcProductManager : AcSingleton<AcProductManager>
{
    /// <summary>
    /// Parameterless event signatures; subscribers re-read the getters below after the event fires,
    /// because no data is passed with it.
    /// </summary>
    public delegate void UpdateNewProductsHandler();
    public delegate void UpdatePromotionsHandler();
    public delegate void UpdatePurchaseHistoriesHandler();
    public delegate void UpdateAllProductHandler();

    /// <summary>
    /// Catalogue of every skin, filled only through SetAllSkinList; null until the list overload is
    /// called, and GetCharacterSkinData checks for that.
    /// </summary>
    private List<CharacterSkin> _cacheAllSkinList;
    private List<Character> _ownCharacterList = new List<Character>();
    /// <summary>
    /// Null until the first new-product or all-product load; every query over it treats null as "no
    /// new products".
    /// </summary>
    private List<NewProduct> _newProducts;
    /// <summary>
    /// Starts empty rather than null and is refilled in place by SetAvailableProductList, so
    /// holders of an old reference see the change.
    /// </summary>
    private List<Product> _availableProducts = new List<Product>();
    private List<Promotion> _promotions;
    private List<Promotion> _userPromotions;

    public event UpdateNewProductsHandler OnUpdateNewProducts;
    public event UpdatePromotionsHandler OnUpdatePromotions;
    public event UpdatePurchaseHistoriesHandler OnUpdatePurchaseHistories;
    public event UpdateAllProductHandler OnUpdateAllProduct;


    #region 구조 개선 부모로부터 가져온 변수
    public List<CharacterSkin> GetAllSkinList => _cacheAllSkinList;
    public List<PurchaseHistory> GetTodayPurchaseHistory => AcPurchaseManager.Instance.GetTodayPurchaseHistory();
    public List<NewProduct> GetNewProducts => _newProducts;
    public List<Promotion> GetAllPromotion => _promotions;
    public List<Character> GetOwnCharacterList => _ownCharacterList;

    public List<CharacterSkin> GetOwnSkinList => AcPlayerInfo.Instance.p_characterSkins;

    public List<Promotion> GetUserPromotions => _userPromotions;

    public List<Product> GetAvailableProducts(PurchaseMethod purchaseMethod)
    {
        // Returns a new filtered list each call, so callers may modify it without touching the
        // cache.
        return _availableProducts.FindAll(x => x.purchaseMethod == purchaseMethod);
    }
    #endregion

    #region 구조 개선 부모로부터 가져온 Set
    /// <summary>
    /// Replaces an entry with the same characterSkinType, or appends one if none matches. The cache
    /// must already be set by the list overload, otherwise FindIndex throws a
    /// NullReferenceException.
    /// </summary>
    public void SetAllSkinList(CharacterSkin characterSkin)
    {
        int index = _cacheAllSkinList.FindIndex(x => x.characterSkinType == characterSkin.characterSkinType);
        if (index >= 0)
        {
            _cacheAllSkinList[index] = characterSkin;
            return;
        }
        _cacheAllSkinList.Add(characterSkin);
    }
    
    public void SetAllSkinList(List<CharacterSkin> characterSkinList)
    {
        // Stores the caller's list by reference rather than copying it, so later single-skin
        // updates also change that list.
        _cacheAllSkinList = characterSkinList;
    }

    public void SetOwnSkinList(List<CharacterSkin> ownCharacterSkinList)
    {
        AcPlayerInfo.Instance.p_characterSkins = ownCharacterSkinList;
    }
    public void SetUserPromotionList(List<Promotion> userPromotions)
    {
        _userPromotions = userPromotions;
    }
    public void SetAvailableProductList(List<string> availableProductIds)
    {
        // Clears the previous contents first, so a null or empty id list leaves no products
        // available rather than keeping stale ones.
        if (_availableProducts != null && _availableProducts.Count > 0)
        {
            _availableProducts.Clear();
        }

        if (availableProductIds == null)
            return;

        foreach (string productId in availableProductIds)
        {
            // Ids not found in GameDB.product are skipped silently, so the cache can be shorter
            // than the id list.
            Product product = GameDB.product.Find(productId);
            if (product != null)
            {
                _availableProducts.Add(product);
            }
        }
    }
    #endregion

    #region 구조 개선 부모로부터 가져온 Is
    public bool IsAvailableProduct(string productId)
    {
        if(_availableProducts == null)
        {
            return false;
        }

        return _availableProducts.Exists(x => x.productId == productId);
    }

    public bool IsAvailableProduct(string productId, AcE_ROULETTE_TYPE rouletteType)
    {
        if(_availableProducts == null)
        {
            return false;
        }

        // Also requires the product's goods subType to equal the enum name of the roulette type,
        // so the same productId under a different roulette type reports false.
        return _availableProducts.Exists(x => x.productId == productId && x.goods.subType == rouletteType.ToString());
    }

    public bool IsPurchasableDailyItem(string productId)
    {
        // Any purchase of this product in today's history blocks it; quantity is not counted, only
        // whether an entry exists.
        if (GetTodayPurchaseHistory.Exists(x => x.productId.Equals(productId)))
        {
            return false;
        }

        return true;
    }

    public bool IsNewProduct(string productId)
    {
        if(_newProducts == null)
        {
            return false;
        }

        // Only the first entry with this productId is checked, and it counts only while
        // IsWithinPeriod reports true.
        NewProduct newProduct = _newProducts.Find(data => data.productId == productId);
        if (newProduct != null && newProduct.IsWithinPeriod())
        {
            return true;
        }        

        return false;
    }

    public bool IsPurchasedProduct(string productId)
    {
        if(AcPurchaseManager.Instance == null)
        {
            AcLogger.LogError("[AcProductManager.IsPurchasedProduct] AcPurchaseManager is Null");
            return false;
        }

        // Searches the full purchase history, not just today's, so a product bought on any earlier
        // day counts as purchased.
        if(AcPurchaseManager.Instance.GetPurchaseHistory().Find(x => x.productId == productId) == null)
        {
            return false;
        }

        return true;
    }

    public bool IsActiveLive2D(int skin)
    {
        List<CharacterSkin> characterSkinList = AcPlayerInfo.Instance.p_characterSkins;
        if (characterSkinList == null)
            return false;

        // True only when the player owns the skin and that skin has activeLive2D set; an unowned
        // skin gives false.
        return characterSkinList.Exists(data => data.characterSkinType == skin) && characterSkinList.Find(data => data.characterSkinType == skin).activeLive2D;
    }
    #endregion


    #region 구조 개선 API나 PacketFunction이겟지.. 하는 영역

    public void UpdateTodayPurchaseHistory(List<PurchaseHistory> histories)
    {
        // Forwards to AcPurchaseManager, which owns the history that IsPurchasableDailyItem reads.
        AcPurchaseManager.Instance.AddTodayPurchaseHistory(histories);
    }


    #endregion

    #region 구조 개선 다른 sys Manager에서 작성한 변수

    public bool IsExistSpecialProducts()
    {
        if (_newProducts == null)
            return false;

        return _newProducts.Exists(x => x.type == NewProductType.SPECIAL);
    }

    public bool IsExistNewProducts()
    {
        if (_newProducts == null)
            return false;

        return _newProducts.Exists(x => x.type == NewProductType.NEW);
    }

    public bool IsExistPromotion(string productId)
    {
        // Uses the same user-then-public precedence as GetPromotion, so a user promotion alone is
        // enough.
        return GetPromotion(productId) != null;
    }

    #endregion

    /// <summary>
    /// Reports whether a new-product entry of the given type sells this character, for the given
    /// league filter.
    /// </summary>
    public bool IsCheckCharacterTag(Character character, NewProductType type, NewProductLeagueType productLeagueType)
    {
        if (_newProducts != null)
        {
            foreach (NewProduct newProduct in _newProducts)
            {
                // Each new product is looked up in GameDB; its goods type must be CHARACTER and
                // its tag type must match before league rules apply.
                Product product = GameDB.product.Find(newProduct.productId);

                if (product.goods.goodsType == GoodsType.CHARACTER && newProduct.type == type)
                {
                    // League rule: an entry tagged ALL always applies. An entry tagged CARNIVOROUS
                    // applies when the requested league is CARNIVOROUS or ALL, and an entry tagged
                    // HERBIVOROUS applies when it is HERBIVOROUS or ALL. Any other combination
                    // skips the entry; for example, a HERBIVOROUS entry asked with CARNIVOROUS
                    // reaches continue.
                    if ((newProduct.leagueType != NewProductLeagueType.ALL)
                        && !(newProduct.leagueType == NewProductLeagueType.CARNIVOROUS && (productLeagueType == NewProductLeagueType.CARNIVOROUS || productLeagueType == NewProductLeagueType.ALL)))
                    {
                        if (newProduct.leagueType != NewProductLeagueType.HERBIVOROUS
                            || (productLeagueType != NewProductLeagueType.HERBIVOROUS && productLeagueType != NewProductLeagueType.ALL))
                        {
                            continue;
                        }
                    }

                    // The entry matches if it is either the gem-priced or the gold-priced product
                    // of this character class, so both purchase routes carry the tag.
                    Product purchaseGemProduct = GameDB.product.FindCharacter(character.characterClass, PurchaseMethod.GEM);
                    Product purchaseGoldProduct = GameDB.product.FindCharacter(character.characterClass, PurchaseMethod.GOLD);

                    if (product.productId == purchaseGemProduct.productId || product.productId == purchaseGoldProduct.productId)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public bool IsOwnCharacter(int characterClass)
    {
        // Trial characters do not count as owned, and a null list yields false through the
        // null-conditional operator.
        return _ownCharacterList?.Exists(x => x.characterClass == characterClass && x.characterPurchaseType != CharacterPurchaseType.TRIAL) ?? false;
    }

    public bool IsExperienceSkin(CharacterSkin skin)
    {
        // True while enableDtm is still in the future, measured against local time.
        if (skin.enableDtm.Subtract(DateTime.Now).Ticks > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false and shows an error box when the remaining time plus another 30 days would
    /// reach 70 days or more. Example: expiry 45 days away gives 75 days, so the purchase is
    /// blocked; expiry 30 days away gives 60 days, so it is allowed. Despite the name, a true
    /// result means purchasable.
    /// </summary>
    bool IsExpired(DateTime expireDtm)
    {
        if ((expireDtm + TimeSpan.FromDays(30) - DateTime.Now).TotalDays >= 70)
        {
            AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("최대 70일을 초과하여 구매할 수 없습니다."), LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
            return false;
        }

        return true;
    }



    public void UpdateNewProduct(Action<ProductApi.NewProductResult> callback)
    {
        // The overlay is hidden again on both the success and the error path inside the callback.
        // On error only a log is written: the cache, event and callback are left untouched.
        AcUIManager.Instance.p_loading.Show(true);
        RequestDelegate.request<ProductApi.NewProductResult>(ProductApi.newProducts(), (err, res) => {
            AcUIManager.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            _newProducts = res.newProduct;
            // The event fires before the caller's callback, so subscribers have refreshed by the
            // time the callback runs.
            if (OnUpdateNewProducts != null)
                OnUpdateNewProducts();
            if (callback != null)
                callback(res);
        });
    }
    /// <summary>
    /// Same state refresh as the request-based overload, but from lists the caller already holds,
    /// and without setting the tournament start time. Every list is stored by reference, including
    /// nulls.
    /// </summary>
    public void UpdateAllProduct(List<NewProduct> newProduct, List<Promotion> promotions, List<Promotion> userPromotions, List<PurchaseHistory> purchaseHistories, List<Character> ownCharacters, List<CharacterSkin> ownSkins, List<string> productIds)
    {
        _newProducts = newProduct;

        _promotions = promotions;
        _userPromotions = userPromotions;

        // ChangeCharacterData receives the owned characters before they are cached here, so
        // AcPlayerInfo and this manager hold the same list.
        AcPlayerInfo.Instance.ChangeCharacterData(ownCharacters);
        _ownCharacterList = ownCharacters;
        AcPlayerInfo.Instance.p_characterSkins = ownSkins;

        SetAvailableProductList(productIds);

        AcPurchaseManager.Instance.AddPurchaseHistory(purchaseHistories);

        if (OnUpdateAllProduct != null)
            OnUpdateAllProduct();

    }
    public void UpdateAllProduct(Action<ProductApi.ProductAllResult> callback)
    {
        AcUIManager.Instance.p_loading.Show(true);
        RequestDelegate.request<ProductApi.ProductAllResult>(ProductApi.ProductAll(), (err, res) => {
            AcUIManager.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                // Unlike the other request methods, this one also runs the callback on error,
                // passing whatever res came with the error, so callers must cope with a failed
                // result.
                if (callback != null)
                    callback(res);
                return;
            }

            _newProducts = res.newProduct;
            _promotions = res.promotions;
            _userPromotions = res.userPromotions;

            AcPlayerInfo.Instance.ChangeCharacterData(res.ownCharacters);
            _ownCharacterList = res.ownCharacters;
            AcPlayerInfo.Instance.p_characterSkins = res.ownSkins;

            SetAvailableProductList(res.productIds);

            AcPurchaseManager.Instance.AddPurchaseHistory(res.purchaseHistories);

            // The all-product response also carries the tournament start time, which is pushed to
            // AcTournamentManager here.
            AcTournamentManager.Instance.p_startDtm = res.tournamentStartDtm;

            if (OnUpdateAllProduct != null)
                OnUpdateAllProduct();
            if (callback != null)
                callback(res);
        });
    }

    public void UpdateProductHistory(Action<ProductApi.PurchaseHistoryResult> callback)
    {
        AcUIManager.Instance.p_loading.Show(true);
        RequestDelegate.request<ProductApi.PurchaseHistoryResult>(ProductApi.productsHistory(), (err, res) =>
        {
            AcUIManager.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            // Histories are added to AcPurchaseManager's store, not replaced; the same store backs
            // IsPurchasedProduct.
            AcPurchaseManager.Instance.AddPurchaseHistory(res.purchaseHistories);

            if (OnUpdatePurchaseHistories != null)
                OnUpdatePurchaseHistories();
            if (callback != null)
                callback(res);
        });
    }

    public void UpdatePromotions(Action<ProductApi.PromotionResult> callback)
    {
        AcUIManager.Instance.p_loading.Show(true);
        RequestDelegate.request<ProductApi.PromotionResult>(ProductApi.PromotionInfo(), (err, res) => {
            AcUIManager.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // Only the public promotions are replaced; user-specific promotions keep their
            // previous value.
            _promotions = res.promotions;
            if (OnUpdatePromotions != null)
                OnUpdatePromotions();
            if (callback != null)
                callback(res);
        });
    }

    /// <summary>
    /// User-group promotions take precedence: if any matches the product, the public list is not
    /// consulted at all.
    /// </summary>
    public Promotion GetPromotion(string productId)
    {
        // 유저가 속해잇는 그룹에 대한 세일 적용
        if (_userPromotions != null)
        {
            // FindAll returns a fresh list, so sorting it below does not reorder the cached
            // promotions.
            var userPromotions = _userPromotions.FindAll(data => data.productId == productId);

            if (userPromotions != null && userPromotions.Count > 0)
            {
                // Sorts newest beginDtm first; a missing beginDtm counts as DateTime.MinValue, so
                // it sorts last. Of two promotions that started at different times, the
                // later-started one is returned.
                userPromotions.Sort((Promotion x, Promotion y) => {
                    var sx = x.beginDtm ?? DateTime.MinValue;
                    var sy = y.beginDtm ?? DateTime.MinValue;
                    return sx.CompareTo(sy) * -1;
                });

                return userPromotions[0];
            }
        }

        // 공용그룹 세일 적용
        if (_promotions != null)
        {
            var promotions = _promotions.FindAll(data => data.productId == productId);

            if (promotions != null && promotions.Count > 0)
            {
                // Same newest-first ordering as for user promotions, applied to the public group.
                promotions.Sort((Promotion x, Promotion y) => {
                    var sx = x.beginDtm ?? DateTime.MinValue;
                    var sy = y.beginDtm ?? DateTime.MinValue;
                    return sx.CompareTo(sy) * -1;
                });

                return promotions[0];
            }
        }

        return null;
    }

    public string GetLocalizedPrice(Product product, int salePrice = 0)
    {
        string productId = product.productId;
        // A nonzero salePrice overrides the list price; otherwise the product price is floored to
        // an integer.
        float price = salePrice != 0 ? salePrice : Mathf.FloorToInt(product.price);
        float chinaPrice = Mathf.FloorToInt(product.steamchinaPrice);
        string localizedPrice = string.Empty;
        switch (LocalizationDB.language)
        {
            case SupportLanguage.Korean:
                localizedPrice = string.Format("{0}원", price);
                break;
            case SupportLanguage.Japanese:
                // Traced example: price 1100 gives 1100 / 11 × 1.1 = 110.
                localizedPrice = string.Format("￥{0}", (price / 11f * 1.1));
                break;
            case SupportLanguage.ChineseSimplified:
                // Simplified Chinese always shows the floored steamchinaPrice, so salePrice has no
                // effect in this case.
                localizedPrice = string.Format("￥{0}", chinaPrice);
                break;
            default:
                // The price is divided by 1100 and rounded to one decimal. Example: 1650 gives 1.5
                // and 5500 gives 5.
                localizedPrice = string.Format("＄{0}", Math.Round(price / 1100, 1));
                break;
        }
        return localizedPrice;
    }

    public ProductName GetProductName(Product product)
    {
        if (product == null)
        {
            AcLogger.Debug("[AcProductManager.GetProductName] product is Null");
            return ProductName.NONE;
        }

        return AcProductConfig.GetProductName(product.productId);            
    }

    public CharacterClassData GetCharacterClassData(Product product)
    {
        if (product == null)
        {
            AcLogger.Debug("[AcProductManager.GetCharacterClassData] product is Null");
            return null;
        }

        // The character is found through the goods subType read as an int, so the product's
        // subType must hold a character class number.
        return GameDB.character.Find(product.goods.GetIntSubType());
    }

    public CharacterSkin GetCharacterSkinData(Product product)
    {
        if (product == null || _cacheAllSkinList == null)
        {
            AcLogger.Debug("[AcProductManager.GetCharacterSkinData] product or _cacheAllSkinList is Null");
            return null;
        }

        // The lookup uses the full skin catalogue, not the owned skins, so the result exists
        // whether or not the player owns the skin.
        return _cacheAllSkinList.Find(x => x.characterSkinType == product.goods.GetIntSubType());
    }

    /// <summary>
    /// Returns the potential-skill entry, its specialty skill and the product name together. A null
    /// product or an unknown subType gives (null, null, NONE).
    /// </summary>
    public (PotentialSkillData, SkillData, ProductName) GetPotentialSkillData(Product product)
    {
        if (product == null)
        {
            return (null, null, ProductName.NONE);
        }

        PotentialSkillData potentialSkillData = GameDB.product.FindPotentialSkillData(product.goods.subType);
        if (potentialSkillData != null)
        {
            SkillData skill = GameDB.skill.Find(potentialSkillData.characterSpecialty);
            return (potentialSkillData, skill, AcProductConfig.GetProductName(product.productId)) ;
        }

        return (null, null, ProductName.NONE);
    }

    /// <summary>
    /// Decides whether a purchase may proceed and reports the answer through callback; nothing is
    /// returned directly. The daily-limit check runs before any per-product rule.
    /// </summary>
    public void ProgressPurchasable(ProductName productName, Action<bool> callback = null)
    {
        // 매일 수량 체크        
        if (!IsPurchasableDailyItem(AcProductConfig.GetProductId(productName)))
        {
            AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("하루에 한번만 구매가능한 상품입니다."), LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.OK);
            callback?.Invoke(false);
            return;
        }


        bool isPurchasable = true;
        switch (productName)
        {
            case ProductName.RESEARCH_SUPPORT:
            case ProductName.EXPERT_RESEARCH_SUPPORT:
            case ProductName.TOURNAMENT_TICKET_SUPPORT:
                {
                    // 서포트
                    AcUIManager.Instance.p_loading.Show(true);

                    // For the support memberships the answer arrives only after the inventory
                    // request completes. The method returns right after starting that request, so
                    // the trailing callback is not reached for these products.
                    InvenApi.RequestInven(res =>
                    {
                        // The membership type is parsed from the product name's enum text, so the
                        // two enums must share member names for these three products.
                        var membershipType = AcEnum.Convert<MembershipType>(productName.ToString());
                        var invenGoods = AcPlayerInfo.Instance.p_invenManager.GetInvenGoods(GoodsType.MEMBERSHIP, membershipType.ToString());
                        // With no membership in the inventory, purchase stays allowed; otherwise
                        // the remaining time is tested by IsExpired.
                        if (invenGoods != null)
                        {
                            isPurchasable = IsExpired(invenGoods.expireDtm);
                        }

                        callback?.Invoke(isPurchasable);
                    });

                    return;
                }                
            case ProductName.NICKNAME_CHANGE:
                {
                    var product = GameDB.product.Find(AcProductConfig.GetProductId(productName));
                    AcUIPopupManager.Instance.p_nickChange.SetData(product);
                    // A nickname change never proceeds as a plain purchase; the product is handed
                    // to the nickname-change popup instead.
                    isPurchasable = false;
                    break;
                }                    
            case ProductName.REVIVE_1000:
                {
                    // 초식리그 예외처리
                    if(AcPlayerInfo.Instance.IsHerbivoreLeague)
                    {
                        AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("초식리그는 보조 연구원 아이템\\n 구매가 불가능합니다."), AcE_MESSAGE_BOX_TYPE.OK);
                        isPurchasable = false;
                    }


                    // 보조연구원
                    var invenGoods = AcPlayerInfo.Instance.p_invenManager.GetInvenGoods(GoodsType.MEMBERSHIP, MembershipType.REVIVE.ToString());
                    if (invenGoods != null)
                    {
                        isPurchasable = IsExpired(invenGoods.expireDtm);
                    }
                    break;
                }                    
            case ProductName.LEAGUE_RANK_BOOSTER_TIME_24H:
            case ProductName.LEAGUE_RANK_BOOSTER_TIME_240H:
                {
                    // 육식리그는 살 수 없다
                    if (!AcPlayerInfo.Instance.IsHerbivoreLeague)
                    {
                        AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("육식리그는 경험치 부스터 아이템\\n 구매가 불가능합니다."), AcE_MESSAGE_BOX_TYPE.OK);
                        isPurchasable = false;
                    }
                        
                    break;
                }                    
            case ProductName.LEAGUE_RANK_BOOSTER_GAME_10:
            case ProductName.LEAGUE_RANK_BOOSTER_GAME_100:
                {
                    // The game-count boosters follow the same herbivore-only rule as the time
                    // boosters.
                    if (!AcPlayerInfo.Instance.IsHerbivoreLeague)
                    {
                        AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("육식리그는 경험치 부스터 아이템\\n 구매가 불가능합니다."), AcE_MESSAGE_BOX_TYPE.OK);
                        isPurchasable = false;
                    }

                    break;
                }                    
            default:
                break;
        }

        // All synchronous cases report here. Products without a special rule pass with true once
        // the daily check has passed.
        callback?.Invoke(isPurchasable);        
    }
    
}
