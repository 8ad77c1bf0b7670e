/*
 * Renders shop list cells (AcUIL_ShopItem) from product records and wires each cell's click to a
 * purchase flow. RenderCategoryShopItem looks up the product by id and dispatches on the goods
 * type to a type-specific renderer: character, skin, voice pack, potential skill, or a generic
 * product. Each renderer works out a price string and currency sprite, draws the cell, stacks
 * lock, fade, sale and discount overlays from ownership and purchase method, and registers a click
 * handler. The handlers open the simple purchase popup or the full purchase popup, or show a
 * message box, and only the popup callbacks call AcPurchaseManager.Purchase.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// Stateless apart from the singleton instance: every call reads the product DB, AcProductManager
/// and AcPlayerInfo at that moment, so re-rendering a cell after ownership changes picks up the new
/// state.
/// </summary>
public class AcShopItemBuildManager : AcSingleton<AcShopItemBuildManager>
{
    /// <summary>
    /// Entry point for a category cell. A product id not found in GameDB.product, or a PACK goods
    /// type, hides the cell and returns without drawing anything.
    /// </summary>
    public void RenderCategoryShopItem(AcUIL_ShopItem shopItem, string productId)
    {
        Product product = GameDB.product.Find(productId);
        if (product == null)
        {
            // The cell is hidden after logging so a bad id leaves no stale content visible from a
            // previous render.
            AcLogger.LogError("[AcShopItemBuildManager.RenderCategoryItem] product is Null");
            shopItem.gameObject.SetActive(false);
            return;
        }

        // PACK goods are never drawn by this entry point; the switch below therefore has no PACK
        // case.
        if (product.goods.goodsType == GoodsType.PACK)
        {
            shopItem.gameObject.SetActive(false);
            return;
        }

        switch (product.goods.goodsType)
        {
            case GoodsType.CHARACTER:
                RenderCharacter(shopItem, product, productId);
                break;

            case GoodsType.CHARACTER_SKIN:
                RenderSkin(shopItem, product);
                break;

            case GoodsType.CHARACTER_VOICE:
                RenderVoicePack(shopItem, product);
                break;

            case GoodsType.POTENTIAL_SKILL:
                RenderPotential(shopItem, product);
                break;

            // Any goods type not listed above goes through the generic renderer. Its product name
            // is resolved from the product id, and the daily-purchase check decides whether the
            // cell starts locked.
            default:
                ProductName productName = AcProductConfig.GetProductName(product.productId);
                RenderProduct(shopItem, product, productName, AcSingleton<AcProductManager>.Instance.IsPurchasableDailyItem(product.productId));
                break;
        }
    }

    /// <summary>
    /// Generic cell renderer. When the daily item is no longer purchasable, it locks the cell with
    /// a localized label, skips all price work and passes isActiveLock = true. Otherwise the price
    /// text and currency sprite follow the purchase method.
    /// </summary>
    private void RenderProduct(AcUIL_ShopItem shopItem, Product product, ProductName productName, bool isPurchasableDailyItem)
    {
        string price = string.Empty;
        string currencyImage = string.Empty;
        bool isActiveLock = false;
        bool isBpTag = false;

        // isActiveLock is set only on this branch. The NONE case below applies a lock label but
        // still passes false to RenderItem.
        if (!isPurchasableDailyItem)
        {
            shopItem.SetActiveLock(LocalizationDB.Dynamic("구매완료"));
            isActiveLock = true;
        }
        else
        {
            switch (product.purchaseMethod)
            {
                case PurchaseMethod.IAP:
                    // IAP prices come pre-localized from the product manager and carry no currency
                    // sprite. The BP tag is shown only when the goods' target asset type is GEM.
                    price = AcSingleton<AcProductManager>.Instance.GetLocalizedPrice(product);
                    isBpTag = product.goods.IsTargetAssetType(AssetType.GEM);
                    break;
                case PurchaseMethod.GOLD:
                case PurchaseMethod.GEM:
                case PurchaseMethod.BEARPOINT:
                case PurchaseMethod.EXPERIMENT_MEMORY:
                    // The DALIY_EM_3 daily product is shown as free with no currency sprite,
                    // whatever its stored price. Every other currency product shows its sprite and
                    // the raw price.
                    if (product.productId == AcProductConfig.GetProductId(ProductName.DALIY_EM_3))
                    {
                        currencyImage = string.Empty;
                        price = LocalizationDB.Dynamic("무료");
                    }
                    else
                    {
                        currencyImage = product.purchaseMethod.GetSpriteName();
                        // The price is not floored here, unlike the character, skin and voice
                        // renderers, which pass it through Mathf.FloorToInt first.
                        price = product.price.ToString();
                    }

                    break;
                case PurchaseMethod.NONE:
                    shopItem.SetActiveLock(LocalizationDB.Dynamic("구매불가"));
                    break;
                default:
                    break;
            }
        }

        // All text and art come from AcProductConfig keyed by productName, so a product missing
        // from that config depends on what those lookups return.
        shopItem.RenderItem(
            AcProductConfig.GetLocalizationName(productName),
            AcProductConfig.GetAtlas(productName),
            AcProductConfig.GetSpriteName(productName),
            AcProductConfig.GetLocalizationDesc(productName),
            price, currencyImage, isActiveLock);

        shopItem.SetBpTag(isBpTag);
        // The lambda captures this product. Clicking later reruns the price and purchasability
        // logic in OnClickItem against the state at click time.
        shopItem.SetOnClickEvent((() => { OnClickItem(product); }));

        shopItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Public renderer for a membership cell. It resolves the product through the configured id for
    /// productName and appends a caller-supplied value tag. Only IAP, GOLD, GEM and NONE set price
    /// or lock; any other method leaves the price empty.
    /// </summary>
    public void RenderMembership(AcUIL_ShopItem shopItem, ProductName productName, string tagValue)
    {
        Product product = GameDB.product.Find(AcProductConfig.GetProductId(productName));
        string price = string.Empty;
        string currencyImage = string.Empty;

        switch (product.purchaseMethod)
        {
            case PurchaseMethod.IAP:
                price = AcSingleton<AcProductManager>.Instance.GetLocalizedPrice(product);
                break;
            case PurchaseMethod.GOLD:
            case PurchaseMethod.GEM:
                currencyImage = product.purchaseMethod.GetSpriteName();
                price = product.price.ToString();
                break;
            case PurchaseMethod.NONE:
                shopItem.SetActiveLock(LocalizationDB.Dynamic("구매불가"));
                break;
        }

        shopItem.RenderItem(
            AcProductConfig.GetLocalizationName(productName),
            AcProductConfig.GetAtlas(productName),
            AcProductConfig.GetSpriteName(productName),
            AcProductConfig.GetLocalizationDesc(productName),
            price, currencyImage, false);

        shopItem.SetOnClickEvent((() => { OnClickItem(product); }));
        shopItem.SetValueTag(tagValue);
        shopItem.gameObject.SetActive(true);
    }

    //캐릭터팩
    private void RenderCharacter(AcUIL_ShopItem shopItem, Product product, string productId)
    {
        // On a missing product the cell shows the product id as its name over the skin texture for
        // index 0, with no price, grade None and an empty rect, and is faded instead of hidden.
        if (product == null)
        {
            AcLogger.LogError("[AcShopItemBuildManager.RenderCharacter] product is Null");
            shopItem.RenderCharacterSkinItem(productId, GameDB.character.GetSkinTexture(0), string.Empty, string.Empty, CharacterSkinData.AcE_GRADE.None, new Rect());
            shopItem.SetFade(true);
            return;
        }

        string price = string.Empty;
        string currencyImage = string.Empty;

        switch (product.purchaseMethod)
        {
            case PurchaseMethod.GOLD:
            case PurchaseMethod.GEM:
                currencyImage = product.purchaseMethod.GetSpriteName();
                price = Mathf.FloorToInt(product.price).ToString();
                break;
            case PurchaseMethod.NONE:
                shopItem.SetActiveLock(LocalizationDB.Dynamic("구매불가"));
                break;
        }

        CharacterClassData classData = GameDB.character.Find(product.goods.GetIntSubType());
        bool isOwnCharacter = AcSingleton<AcProductManager>.Instance.IsOwnCharacter(classData.characterNum);
        CharacterSkinData defaultSkinData = GameDB.character.FindSkinData(classData.defaultSkinCode);
        // The grade shown is the Live2D grade when Live2D is active for the default skin,
        // otherwise the normal grade.
        CharacterSkinData.AcE_GRADE grade = AcSingleton<AcProductManager>.Instance.IsActiveLive2D(defaultSkinData.p_skinCode)
            ? defaultSkinData.p_gradeLive2D
            : defaultSkinData.p_grade;

        shopItem.RenderCharacterSkinItem(classData.Name, classData.DefaultSkin, price, currencyImage, grade,
            GameDB.character.GetCharacterItemRect(classData.defaultSkinCode));
        // Checks run in order, and each true one calls SetFade(false) and then applies its label
        // if it has one. Not owning only clears the fade. NONE applies the unpurchasable label.
        // Owning applies the owned label after it.
        CheckActiveLock(shopItem, !isOwnCharacter, string.Empty);
        CheckActiveLock(shopItem, product.purchaseMethod == PurchaseMethod.NONE, LocalizationDB.Dynamic("구매불가"));
        CheckActiveLock(shopItem, isOwnCharacter, LocalizationDB.Dynamic("보유중"));

        Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId);
        if (promotion != null)
        {
            shopItem.SetSaleTag(true);
            // The sale tag appears for any active promotion, but the discounted price is shown
            // only to players who do not yet own the character.
            if (!isOwnCharacter)
                shopItem.SetDiscount(Mathf.FloorToInt(promotion.getSalePrice(product)));
        }

        shopItem.SetOnClickEvent(() => { OnClickCharacterItem(product); });
        shopItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resolves the CharacterSkin for a product and delegates to the public overload. If no skin
    /// data is found, nothing is drawn and the cell's active state is left untouched.
    /// </summary>
    private void RenderSkin(AcUIL_ShopItem shopItem, Product product)
    {
        var characterSkin = AcSingleton<AcProductManager>.Instance.GetCharacterSkinData(product);
        if (characterSkin != null)
        {
            RenderSkin(shopItem, characterSkin);
        }
    }
    
    //스킨 팩
    public void RenderSkin(AcUIL_ShopItem shopItem, CharacterSkin characterSkin)
    {
        Product product = GameDB.product.FindCharacterSkin(characterSkin.characterSkinType);
        if (product == null)
        {
            // A skin with no product is drawn with its enum name, the index-0 texture and no
            // price, and is faded.
            shopItem.RenderCharacterSkinItem(characterSkin.characterSkinType.ToString(), GameDB.character.GetSkinTexture(0), string.Empty, string.Empty,
                CharacterSkinData.AcE_GRADE.None, new Rect());
            shopItem.SetFade(true);
            return;
        }
        string price = string.Empty;
        string currencyImage = string.Empty;
        bool isActiveLock = false;

        switch (product.purchaseMethod)
        {
            case PurchaseMethod.GOLD:
            case PurchaseMethod.GEM:
                currencyImage = product.purchaseMethod.GetSpriteName();
                price = Mathf.FloorToInt(product.price).ToString();
                break;
            default:
                isActiveLock = true; break;
        }

        var skinData = GameDB.character.FindSkinData(characterSkin.characterSkinType);
        // A parent-skin lock applies only when the skin's parent is not BASIC and the owned skin
        // list has no entry of the parent type.
        bool isNeedParentSkinLock = skinData.p_parentSkin != AcE_SKIN_TYPE.BASIC && !AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Exists(x => x.characterSkinType == skinData.p_parentSkin);
        bool isOwnCharacter = AcSingleton<AcProductManager>.Instance.IsOwnCharacter(characterSkin.characterClass);
        // Live2D grade is chosen from the skin record's own activeLive2D flag, not from a product
        // manager lookup as in RenderCharacter.
        CharacterSkinData.AcE_GRADE grade = characterSkin.activeLive2D ? skinData.p_gradeLive2D : skinData.p_grade;

        shopItem.RenderCharacterSkinItem(LocalizationDB.CharacterSkinName(characterSkin.characterSkinType),
            GameDB.character.GetSkinTexture(characterSkin.characterSkinType), price, currencyImage, grade, GameDB.character.GetCharacterItemRect(characterSkin.characterSkinType));
        var isOwn = false;
        var isExperience = false;
        if (characterSkin != null)
        {
            if (!characterSkin.owned)
            {
                // Experience state is considered only for unowned skins whose enable type is
                // EXPERIENCE and which the product manager reports as an experience skin.
                if (characterSkin.skinEnableType == SkinEnableType.EXPERIENCE && AcSingleton<AcProductManager>.Instance.IsExperienceSkin(characterSkin))
                {
                    isExperience = true;
                }
            }
            else
            {
                isOwn = true;
            }
        }

        // Locks are applied in this order, so each later true condition calls SetActiveLock after
        // the earlier ones: limited, character not owned (ignored if the skin is owned), parent
        // skin missing, non-GEM purchase, owned, and experience when the character is owned.
        CheckActiveLock(shopItem, isActiveLock, LocalizationDB.Dynamic("한정 스킨"));
        CheckActiveLock(shopItem, !isOwnCharacter && !isOwn, LocalizationDB.Dynamic("캐릭터 미보유"));
        CheckActiveLock(shopItem, isNeedParentSkinLock, LocalizationDB.Dynamic("스킨 미보유"));
        CheckActiveLock(shopItem, product.purchaseMethod != PurchaseMethod.GEM, LocalizationDB.Dynamic("한정 스킨"));
        CheckActiveLock(shopItem, isOwn, LocalizationDB.Dynamic("보유중"));
        CheckActiveLock(shopItem, isOwnCharacter && isExperience, LocalizationDB.Dynamic("EXPERIENCE_TYPE_BOX"));


        Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId);
        if (promotion != null)
        {
            shopItem.SetSaleTag(true);
            // The discounted price appears only when the character is owned and the skin is not,
            // while the sale tag shows whenever a promotion exists.
            if (isOwnCharacter && !isOwn)
                shopItem.SetDiscount(Mathf.FloorToInt(promotion.getSalePrice(product)));
        }

        // The click handler receives the goods subtype cast to int as the skin type, not the
        // product.
        shopItem.SetOnClickEvent(() => { OnClickSkinItem((int)product.goods.GetIntSubType()); });
        shopItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Voice pack cell. The voice type comes from the goods subtype, and its skin code yields both
    /// the class data used for ownership and the profile sprite.
    /// </summary>
    public void RenderVoicePack(AcUIL_ShopItem shopItem, Product product)
    {
        CharacterVoiceType characterVoiceType = GameDB.product.FindCharacterVoice(product.goods.subType);
        if (characterVoiceType == null)
        {
            // An unknown voice subtype is logged and the cell is hidden, not faded.
            AcLogger.DebugRed($"[AcShopItemBuildManager.RenderCategoryItem] {product.goods.subType} is Null");
            shopItem.gameObject.SetActive(false);
            return;
        }

        CharacterClassData defaultSkinData = GameDB.character.FindClassDataBySkinType(characterVoiceType.p_skinCode);
        if (product == null || defaultSkinData == null)
        {
            shopItem.RenderVoicePackItem(string.Empty, null, string.Empty, string.Empty);
            shopItem.SetFade(true);
            return;
        }

        string price = string.Empty;
        string currencyImage = string.Empty;

        // Anything other than GOLD or GEM locks the cell immediately with the unpurchasable label
        // and leaves the price empty.
        switch (product.purchaseMethod)
        {
            case PurchaseMethod.GOLD:
            case PurchaseMethod.GEM:
                currencyImage = product.purchaseMethod.GetSpriteName();
                price = Mathf.FloorToInt(product.price).ToString();
                break;
            default:
                shopItem.SetActiveLock(LocalizationDB.Dynamic("구매불가"));
                break;
        }

        bool isOwnCharacter = AcSingleton<AcProductManager>.Instance.IsOwnCharacter(defaultSkinData.characterNum);
        shopItem.RenderVoicePackItem(product.goods.GetName(), GameDB.character.GetProfileSprite(characterVoiceType.p_skinCode),
            price, currencyImage);
        // Exactly one of these two checks is true, so SetFade(false) always runs once here without
        // a label.
        CheckActiveLock(shopItem, isOwnCharacter, string.Empty);
        CheckActiveLock(shopItem, !isOwnCharacter, string.Empty);
        CheckActiveLock(shopItem, product.purchaseMethod != PurchaseMethod.GEM, LocalizationDB.Dynamic("구매불가"));
        // Ownership of the voice pack is decided by an inventory lookup on the goods type and
        // subtype; any non-null result applies the owned label last.
        CheckActiveLock(shopItem, AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(product.goods.goodsType, product.goods.subType) != null, LocalizationDB.Dynamic("보유중"));

        Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId);
        if (promotion != null)
        {
            // A promotion shows its percent as the value tag, for example discountPercent 30 gives
            // "30%". The discounted price is shown only when the character is owned.
            shopItem.SetValueTag(string.Format("{0}%", promotion.discountPercent));
            if (isOwnCharacter)
                shopItem.SetDiscount(Mathf.FloorToInt(promotion.getSalePrice(product)));
        }

        shopItem.SetOnClickEvent(() => { OnClickVoiceItem(product); });
        shopItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Potential skill cell. It always shows the purchase method's sprite and the raw price,
    /// whatever the method, with a duration label derived from the goods amount.
    /// </summary>
    private void RenderPotential(AcUIL_ShopItem shopItem, Product product)
    {
        PotentialSkillData potentialData = GameDB.product.FindPotentialSkillData(product.goods.subType);
        // Ownership is matched on the skill data's characterSpecialty against each owned potential
        // skill's skillId.
        UserPotentialSkill own = AcSingleton<AcPlayerInfo>.Instance.p_potentialList.Find(x => x.skillId == potentialData.characterSpecialty);
        ProductName productName = AcProductConfig.GetProductName(product.productId);
        string price = string.Empty;
        string durationDay = string.Empty;
        string currencyImage = string.Empty;

        currencyImage = product.purchaseMethod.GetSpriteName();
        price = product.price.ToString();
        // Duration is amount minus 2, floored at 1. An amount of 7 shows 5, and amounts of 3 or
        // less all show 1.
        durationDay = LocalizationDB.StringFormat("{0}일", Mathf.Max(1, product.goods.amount - 2));

        shopItem.RenderPotentialItem(
             AcProductConfig.GetLocalizationName(productName),
            AcProductConfig.GetAtlas(productName),
            AcProductConfig.GetSpriteName(productName),
            durationDay, price, currencyImage);
        // The league fade appears only when the skill is not owned and the player's league is
        // below the skill's minimum. An owned skill is never faded for league.
        if (own == null && AcSingleton<AcPlayerInfo>.Instance.p_user.league < potentialData.minimumLeague )
        {
            shopItem.SetFade(true, LocalizationDB.StringFormat("{0} 리그부터\\n구매 가능", potentialData.minimumLeague.GetLocalizationName()));
        }
        shopItem.SetOnClickEvent((() => { OnClickPotentialItem(product); }));
        shopItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies one lock rule. When flag is false nothing changes. When true, the fade is set to
    /// isFade (false unless passed), and the label is applied only when it is non-empty, so an
    /// empty label just resets the fade.
    /// </summary>
    private void CheckActiveLock(AcUIL_ShopItem shopItem, bool flag, string lockText, bool isFade = false)
    {
        if (flag)
        {
            shopItem.SetFade(isFade);
            if (!string.IsNullOrEmpty(lockText))
            {
                shopItem.SetActiveLock(lockText);
            }
        }
    }

    /// <summary>
    /// Click flow for generic and membership products. It exits silently when the product maps to
    /// ProductName.NONE, then resolves a display price and asks the product manager whether
    /// purchase can proceed before opening the simple purchase popup.
    /// </summary>
    private void OnClickItem(Product product)
    {
        if (product == null)
        {
            AcLogger.LogError("[AcShopItemBuildManer.OnClickItem] product is Null");
            return;
        }

        var productName = AcSingleton<AcProductManager>.Instance.GetProductName(product);
        if (productName == ProductName.NONE)
        {
            return;
        }

        // Price priority: DALIY_EM_3 is free, IAP uses the localized store price, an active
        // promotion uses its floored sale price, and otherwise the floored base price is used.
        var price = Mathf.FloorToInt(product.price).ToString();
        if (product.productId == AcProductConfig.GetProductId(ProductName.DALIY_EM_3))
        {
            price = LocalizationDB.Dynamic("무료");
        }
        else if (product.purchaseMethod == PurchaseMethod.IAP)
        {
            price = AcSingleton<AcProductManager>.Instance.GetLocalizedPrice(product);
        }
        else if (AcSingleton<AcProductManager>.Instance.IsExistPromotion(product.productId))
        {
            price = Mathf.FloorToInt(AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId)
                .getSalePrice(product)).ToString();
        }

        // The popup is built only inside this callback and only when isPurchasable is true. A
        // false result just logs and shows nothing.
        AcSingleton<AcProductManager>.Instance.ProgressPurchasable(productName,
            (bool isPurchasable) =>
            {
                if (!isPurchasable)
                {
                    AcLogger.Debug(
                        "[AcShopBuildManager.OnClickItem] isPurchasable is false");
                    return;
                }


                // Only EXPERT_RESEARCH_SUPPORT gets a tooltip; for every other product the tooltip
                // key stays empty.
                bool isShowToolTip = productName == ProductName.EXPERT_RESEARCH_SUPPORT;
                AcSingleton<AcUIPopupManager>.Instance.p_simplePurchase.SetData(
                    new AcUIL_Simple_Purchase_Popup.PopupData
                    {
                        message = Korean.ReplaceJosa(string.Format(AcProductConfig.GetLocalizationPopupDesc(productName),
                            product.goods.amount)),
                        atlas = AcProductConfig.GetAtlas(productName),
                        spriteName = AcProductConfig.GetSpriteName(productName),
                        purchaseMethod = product.purchaseMethod,
                        price = price,
                        callback = () =>
                        {
                            AcSingleton<AcPurchaseManager>.Instance.Purchase(product,
                                (res) =>
                                {
                                    // When the purchase callback fires, the inventory is flagged
                                    // for an immediate forced refresh so the new goods appear.
                                    AcSingleton<AcPlayerInfo>.Instance.p_invenManager.p_isInstantForceRefresh = true;
                                }, true);
                        },
                        isShowBpTag = product.goods.IsTargetAssetType(AssetType.GEM),
                        isFree = productName == ProductName.DALIY_EM_3,
                        isShowToolTip = isShowToolTip,
                        toolTipKey = isShowToolTip ? AcProductConfig.GetLocalizationPopupTooltipKey(productName) : string.Empty,

                    });
            });
    }

    // 캐릭터팩
    private void OnClickCharacterItem(Product product)
    {
        if (product == null)
        {
            AcLogger.LogError("[AcShopItemBuildManer.OnClickCharacterItem] productId is Null");
            return;
        }

        CharacterClassData characterClassData = AcSingleton<AcProductManager>.Instance.GetCharacterClassData(product);
        if (characterClassData == null) return;

        bool isOwnCharacter = AcSingleton<AcProductManager>.Instance.IsOwnCharacter(characterClassData.characterNum);
        if (isOwnCharacter)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("이미 보유중인 캐릭터입니다."),
                AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        string price = Mathf.FloorToInt(product.price).ToString();
        if (AcSingleton<AcProductManager>.Instance.IsExistPromotion(product.productId))
        {
            // With a promotion, the base price is wrapped in [s] markup followed by the sale
            // price, for example "[s]1000[/s] 800". The sale price is inserted as returned,
            // without flooring.
            price = $"[s]{price}[/s] {AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId).getSalePrice(product)}";
        }

        AcSingleton<AcUIPopupManager>.Instance.p_simplePurchase.SetData(
            new AcUIL_Simple_Purchase_Popup.PopupData
            {
                message = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(을)를 구매하시겠습니까?",
                    LocalizationDB.CharacterSkinName(characterClassData.defaultSkinCode))),
                atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI_4th),
                spriteName = "Lobby_Shop_Characterpack_Icon",
                purchaseMethod = product.purchaseMethod,
                price = price,
                callback = () =>
                {
                    // The purchase result callback is null here, so no inventory refresh flag is
                    // set, unlike OnClickItem.
                    AcSingleton<AcPurchaseManager>.Instance.Purchase(product, null, true);
                }
            });
    }

    /// <summary>
    /// Opens the full purchase popup with the complete skin list, positioned on the given skin
    /// type.
    /// </summary>
    private void OnClickSkinItem(int skinType)
    {
        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData
        {
            skinList = AcSingleton<AcProductManager>.Instance.GetAllSkinList,
            skinType = skinType,
        });
    }

    /// <summary>
    /// Opens the full purchase popup for a voice pack product, passing the product itself rather
    /// than a skin list.
    /// </summary>
    private void OnClickVoiceItem(Product product)
    {
        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData
        {
            product = product
        });
    }

    /// <summary>
    /// Potential skill purchase click. The floored base price is replaced by the floored promotion
    /// price when one exists, and the tuple supplies the skill, its description source and the
    /// config name.
    /// </summary>
    private void OnClickPotentialItem(Product product)
    {
        int price = Mathf.FloorToInt(product.price);
        if (AcSingleton<AcProductManager>.Instance.IsExistPromotion(product.productId))
        {
            price = Mathf.FloorToInt(AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId)
                .getSalePrice(product));
        }

        (PotentialSkillData potentialData, SkillData skillData, ProductName productName) =
            AcSingleton<AcProductManager>.Instance.GetPotentialSkillData(product);

        // A league below the minimum shows the skill description in a message box and opens no
        // purchase popup. This check does not consider whether the skill is already owned.
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.league < potentialData.minimumLeague)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(skillData.GetDesc(),
                AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        AcSingleton<AcUIPopupManager>.Instance.p_simplePurchase.SetData(
            new AcUIL_Simple_Purchase_Popup.PopupData
            {
                message = string.Format("{0}\n\n{1}", Korean.ReplaceJosa(skillData.GetDesc()),
                    Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(을)를 구매하시겠습니까?",
                        AcProductConfig.GetLocalizationName(productName)))),
                atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.PotentialIcons),
                spriteName = AcProductConfig.GetSpriteName(productName),
                purchaseMethod = product.purchaseMethod,
                price = price.ToString(),
                callback = () =>
                {
                    AcSingleton<AcPurchaseManager>.Instance.Purchase(product, null, true);
                }
            });
    }

    /// <summary>
    /// Lets other screens attach the generic click flow to their own button, with the standard UI
    /// button sound. A null product or button attaches nothing.
    /// </summary>
    public void AddOnClickItem(Product product, AcUIButton button)
    {
        if (product == null || button == null) return;

        button.EventClick(new Callback(() => { OnClickItem(product); }), AcE_SOUND_FX_TYPE.UI_BTN);
    }


}
