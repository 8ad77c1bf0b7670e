/*
 * Shows a lobby purchase popup for one product, one goods item or one character skin: it fills in
 * a picture, name, description and a status line, then chooses which single button to show.
 * _SetData clears the view and sends the payload to the product, goods or skin path. The product
 * path first draws the item through SetData_Goods, which ends by wiring a close button, and then
 * runs ownership and prerequisite checks that may replace it with a purchase button or a
 * go-buy-character button. Tag buttons play a voice or announce preview, and the avatar buff tag
 * toggles an info panel. _playSoundCount and _randomList are shared by the voice preview clicks
 * and are reset by Clear.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// Widgets are looked up once in _Awake. Every later data pass calls Clear first, which hides all
/// of them, so each pass shows only what it sets itself.
/// </summary>
public class AcUIL_Purchase_Popup : AcUIPopup
{
    /// <summary>
    /// Each reference is filled by name lookup in _Awake. Clear, the SetGoodsInfo_* methods and the
    /// button setters assume they are set.
    /// </summary>
    private UITexture _deco_themeTexture;
    private UITexture _emoticon_lanternTexture;
    private UITexture _avatarTexture;
    private UITexture _skinTexture;
    private GameObject _researchTitleObj;
    private UISprite _researchTitleIconSprite;
    private UISprite _researchTitleLabelSprite;
    private GameObject _offlineGoodsObj;
    private GameObject _voiceTicketObj;
    private UITexture _voiceProductTexture;
    private UISprite _voiceMarkSprite;
    private GameObject _avatarBuffInfoObj;
    private UILabel _avatarBuffInfoDescLabel;
    private UIGrid _tagGrid;
    private GameObject _live2dTagObj;
    private GameObject _voiceBtnObj;
    private GameObject _avatartBuffBtnObj;
    private UILabel _productNameLabel;
    private UILabel _productDescLabel;
    private UILabel _productInfoLabel;
    private GameObject _purchaseBtnObj;
    private UITable _purchasePriceTable;
    private UISprite _purchaseBtnIconSprite;
    private UILabel _purchaseBtnPriceLabel;
    private GameObject _actionBtnObj;
    private UILabel _actionBtnLabel;

    /// <summary>
    /// Payload for _SetData. Only one path runs, chosen in this order: product, then goods, then a
    /// non-empty skinList. skinType is read only on the skinList path, and purchasedCallback is
    /// passed on by the product and skinList paths.
    /// </summary>
    public class PopupData
    {
        public BlackSurvival.Model.Product product;
        public BlackSurvival.Model.Goods goods;
        public List<CharacterSkin> skinList;
        public int skinType;
        public System.Action<ProductApi.PurchaseResult> purchasedCallback;
    }

    /// <summary>
    /// The six situations the voice preview cycles through. The same array instance is shuffled in
    /// place by GetMixSounds, so its order changes after the first preview.
    /// </summary>
    readonly AcE_CHARACTER_SITUATION[] _voiceGroup = new AcE_CHARACTER_SITUATION[]
    {
        AcE_CHARACTER_SITUATION.ABILITY,
        AcE_CHARACTER_SITUATION.LOSE,
        AcE_CHARACTER_SITUATION.MEET,
        AcE_CHARACTER_SITUATION.SELECT,
        AcE_CHARACTER_SITUATION.START,
        AcE_CHARACTER_SITUATION.WIN
    };
    /// <summary>
    /// Red marks status lines that block a purchase; blue marks the extra description that SetDesc
    /// appends.
    /// </summary>
    readonly Color32 _RED_COLOR32 = new Color32(255, 0, 0, 255);
    readonly Color32 _BLUE_COLOR32 = new Color32(119, 202, 255, 255);

#region Unity Event
    /// <summary>
    /// Child lookups run in dependency order. _researchTitleObj, _voiceTicketObj,
    /// _avatarBuffInfoObj, _tagGrid and _purchasePriceTable must be found before the children
    /// searched under them.
    /// </summary>
    protected override void _Awake()
    {
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Deco_Theme", ref _deco_themeTexture);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Emoticon_Lantern", ref _emoticon_lanternTexture);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Avatar", ref _avatarTexture);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Skin", ref _skinTexture);
        _researchTitleObj = AcGameObject.FindChild(gameObject, "ResearchTitle");
        AcGameObject.FindComponent<UISprite>(_researchTitleObj, "Sprite_TitleIcon", ref _researchTitleIconSprite);
        AcGameObject.FindComponent<UISprite>(_researchTitleObj, "Sprite_TitleLabel", ref _researchTitleLabelSprite);
        _offlineGoodsObj = AcGameObject.FindChild(gameObject, "OfflineGoods");
        _voiceTicketObj = AcGameObject.FindChild(gameObject, "VoiceTicket");
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Voice", ref _voiceProductTexture);
        AcGameObject.FindComponent<UISprite>(_voiceTicketObj, "Sprite_VoiceMark", ref _voiceMarkSprite);
        _avatarBuffInfoObj = AcGameObject.FindChild(gameObject, "Sprite_AvatarBuffInfo");
        // The buff panel title is set once here and is not touched again. Only the description
        // label changes for each avatar.
        AcSingleton<AcUIManager>.Instance.SetUILabel(_avatarBuffInfoObj, "Label_AvatarBuffInfoTitle", "SB_AVATARBUFF_BP_TITLE", true);
        AcGameObject.FindComponent<UILabel>(_avatarBuffInfoObj, "Label_AvatarBuffInfoDesc", ref _avatarBuffInfoDescLabel);
        AcGameObject.FindComponent<UIGrid>(gameObject, "Tags", ref _tagGrid);
        _live2dTagObj = AcGameObject.FindChild(_tagGrid.gameObject, "Sprite_Live2D");
        _voiceBtnObj = AcGameObject.FindChild(_tagGrid.gameObject, "Button_Voice");
        _avatartBuffBtnObj = AcGameObject.FindChild(_tagGrid.gameObject, "Button_AvatarBuff");
        // The avatar buff button handler is bound once. Voice, purchase and action buttons are
        // bound again on every data pass.
        AcUIButton.EventClick(_avatartBuffBtnObj, _avatartBuffBtnObj.name, OnClick_Btn_AvatarBuff, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Name", ref _productNameLabel);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Desc", ref _productDescLabel);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Info", ref _productInfoLabel);
        _purchaseBtnObj = AcGameObject.FindChild(gameObject, "Button_Purchase");
        AcGameObject.FindComponent<UITable>(_purchaseBtnObj, "Price", ref _purchasePriceTable);
        AcGameObject.FindComponent<UISprite>(_purchasePriceTable.gameObject, "Sprite_Icon", ref _purchaseBtnIconSprite);
        AcGameObject.FindComponent<UILabel>(_purchasePriceTable.gameObject, "Label", ref _purchaseBtnPriceLabel);
        _actionBtnObj = AcGameObject.FindChild(gameObject, "Button_Action");
        AcGameObject.FindComponent<UILabel>(_actionBtnObj, "Label", ref _actionBtnLabel);
    }



    /// <summary>
    /// Holds the play order for the voice preview. It is replaced on the first click of each
    /// six-click cycle.
    /// </summary>
    AcE_CHARACTER_SITUATION[] _randomList;
    private void Start()
    {
        // Assigns the same array reference, so _randomList and _voiceGroup point to one array
        // until GetMixSounds returns it again.
        _randomList = _voiceGroup;
    }
#endregion
    /// <summary>
    /// Clear runs before the type check, so payloads that are null, of a different type or empty
    /// leave the popup fully blanked, with no button shown.
    /// </summary>
    protected override void _SetData(object data)
    {
        Clear();
        if (data != null && data is PopupData)
        {
            var ppvo = data as PopupData;
            if (ppvo.product != null)
            {
                SetData_Product(ppvo.product, ppvo.purchasedCallback);
            }
            else if (ppvo.goods != null)
            {
                SetData_Goods(ppvo.goods);
            }
            else if (ppvo.skinList != null && ppvo.skinList.Count > 0)
            {
                SetData_CharacterSkin(ppvo.skinList, ppvo.skinType, ppvo.purchasedCallback);
            }
        }
    }

    protected override void _Close()
    {
        
    }

    protected override bool _OnBack()
    {
        return false;
    }

    /// <summary>
    /// 상품 정보
    /// </summary>
    void SetData_Product(BlackSurvival.Model.Product product, System.Action<ProductApi.PurchaseResult> purchaseCallback = null)
    {
        // Activates the popup and draws the item through SetData_Goods. That call ends by wiring a
        // close button, so every early return below leaves the player with just a status line and
        // the close button.
        gameObject.SetActive(true);
        Clear();
        SetData_Goods(product.goods);

        // Only the skin cases read skinType. It stays 0 for the other goods types.
        int skinType = 0;
        string goodsName = product.goods.GetName();


        switch (product.goods.goodsType)
        {
            // 캐릭터
            case GoodsType.CHARACTER_SKIN:
            case GoodsType.LIVE2D_SKIN:
            case GoodsType.LIVE2D_SKIN_TICKET:
                {
                    // subType carries the numeric skin code for these goods. If it does not parse,
                    // the popup keeps the drawn item and the close button but shows no status
                    // line.
                    if (int.TryParse(product.goods.subType, out skinType) == false)
                    {
                        AcLogger.DebugHighlight("subType '{0}' is not skin type", product.goods.subType);
                        return;
                    }

                    CharacterSkinData skinData = GameDB.character.FindSkinData(skinType);
                    // 보유한 스킨
                    CharacterSkin skin = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Find(x => x.characterSkinType == skinType);
                    // 보유한 캐릭터
                    bool isOwnCharacter = AcSingleton<AcProductManager>.Instance.GetOwnCharacterList.Exists(x => x.characterClass == skinData.p_characterClass && x.characterPurchaseType != CharacterPurchaseType.TRIAL);
                    // 라이브2D 이용권
                    bool isTicket = product.goods.goodsType == GoodsType.LIVE2D_SKIN_TICKET;
                    bool isLive2DProduct = product.goods.goodsType == GoodsType.LIVE2D_SKIN_TICKET || product.goods.goodsType == GoodsType.LIVE2D_SKIN;
                    // 보유한 스킨과 타입이 같음
                    bool isSameSkin = product.goods.goodsType == GoodsType.LIVE2D_SKIN || product.goods.goodsType == GoodsType.CHARACTER_SKIN;
                    // A product whose purchase method is NONE cannot be bought here.
                    bool isLimitedProduct = product.purchaseMethod == PurchaseMethod.NONE;
                    bool isHasParent = skinData.p_parentSkin != 0;
                    // A skin held only as EXPERIENCE does not count as owned. For example, a trial
                    // skin with skinEnableType EXPERIENCE gives isOwnSkin false, so its product
                    // can still be offered for purchase.
                    bool isOwnSkin = skin != null ? skin.skinEnableType != SkinEnableType.EXPERIENCE : false;

                    // Live2D 이용이고 보유중인 스킨일때
                    if (isLive2DProduct && isOwnSkin && skin != null && skin.activeLive2D)
                    {
                        // A Live2D ticket for a skin that already has Live2D active gets its own
                        // message. A Live2D skin product in the same case is reported as an owned
                        // skin.
                        if (isTicket)
                        {
                            _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.Dynamic("이미 Live2D가 적용된 스킨입니다."));
                            return;
                        }
                        else
                        {
                            _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유중인 스킨입니다.");
                            return;
                        }
                    }

                    // 보유한 스킨과 일치함
                    if (isSameSkin && isOwnSkin)
                    {
                        // This test runs before the limited check, so an owned skin shows as owned
                        // even when its product cannot be bought.
                        _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유중인 스킨입니다.");
                        return;
                    }
                    // 구매불가 상품
                    else if (isLimitedProduct)
                    {
                        // The character-ownership and prerequisite checks below are reached only
                        // for products that have a purchase method.
                        _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, LocalizationDB.StringFormat("구매 불가 스킨입니다."));
                        return;
                    }
                    // 캐릭터 구매
                    else if (isOwnCharacter == false)
                    {
                        CharacterClassData characterData = GameDB.character.Find(skinData.p_characterClass);
                        // If the character class has no data, the character check cannot be shown.
                        // The purchase prompt is offered instead.
                        if (characterData != null)
                        {
                            _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 보유하고 있지 않아요.", characterData.Name)));
                            // This replaces the close button from SetData_Goods with a button that
                            // takes the player to the character detail scene.
                            SetOnClick_Btn_Action_BuyCharacter(skinData.p_characterClass);
                        }
                        else
                        {
                            _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 구매하시겠습니까?", goodsName));
                            SetOnClick_Btn_Purchase(product, purchaseCallback);
                        }
                        return;
                    }
                    // 라이브2D 이용권은 해당 스킨을 보유해야 구매 가능
                    if (isTicket && isOwnSkin == false)
                    {
                        // A ticket needs the skin itself and not its parent, so this check is
                        // placed before the parent check, which skips tickets.
                        string skinName = GameDB.character.GetSkinName(skinType);
                        _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 보유한 상태에서만 구매 가능", skinName)));
                        return;
                    }
                    // 라이브2D 이용권은 부모 스킨이 필요가 없음, 부모 스킨 보유 여부 확인
                    if (isTicket == false && isSameSkin && isHasParent && AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Exists(x => x.characterSkinType == skinData.p_parentSkin) == false)
                    {
                        // Non-ticket skins with a parent skin need that parent in the owned list.
                        // For example, a skin whose p_parentSkin is 100 cannot be bought until
                        // skin 100 is owned.
                        string parentName = GameDB.character.GetSkinName(skinData.p_parentSkin);
                        string name = GameDB.character.GetSkinName(skinType);
                        _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} {1} 보유한 상태에서만 구매 가능", name, parentName)));
                        return;
                    }

                    // Reached only when every block above passed. It swaps the close button for
                    // the priced purchase button.
                    _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 구매하시겠습니까?", goodsName));
                    SetOnClick_Btn_Purchase(product, purchaseCallback);
                }
                break;
            // 연구실 타이틀 (제품 덮어씌기)
            case GoodsType.FURNITURE:
            case GoodsType.BACKGROUND:
            case GoodsType.ANNOUNCE:
            case GoodsType.LANTERN:
            case GoodsType.EMOTICON:
            case GoodsType.AVATAR:
            case GoodsType.POWCAMP_DECO:
            case GoodsType.RESEARCHER_TITLE:
                {
                    // 이미 보유하고 있으면
                    InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(product.goods.goodsType, product.goods.subType);
                    // Ownership is looked up in the player inventory by goods type and subType.
                    // Any hit ends with a type-specific message and keeps the close button.
                    if (invenGoods != null)
                    {
                        // 테마
                        if (invenGoods.goodsType == GoodsType.BACKGROUND)
                        {
                            _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("이미 보유중인 테마입니다.", goodsName));
                            return;
                        }
                        else if (invenGoods.goodsType == GoodsType.FURNITURE)
                        {
                            _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("이미 보유중인 데코입니다.", goodsName));
                            return;
                        }
                        else if (invenGoods.goodsType == GoodsType.RESEARCHER_TITLE)
                        {
                            _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유중인 칭호입니다.");
                        }
                        else
                        {
                            _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유하고 있습니다.");
                        }
                        return;
                    }

                    // Not owned, so the purchase button replaces the close button.
                    _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 구매하시겠습니까?", goodsName));
                    SetOnClick_Btn_Purchase(product, purchaseCallback);
                }
                break;
            // 보이스/모놀로그
            case GoodsType.CHARACTER_VOICE:
            case GoodsType.MONOLOGUE:
                {
                    CharacterClassData characterClassData = null;
                    // Voices and monologues resolve their character through different tables. If
                    // either lookup misses, the method returns with only the drawn item and the
                    // close button.
                    if (product.goods.goodsType == GoodsType.CHARACTER_VOICE)
                    {
                        var voiceData = GameDB.product.FindCharacterVoice(product.goods.subType);
                        if (voiceData == null)
                        {
                            return;
                        }
                        // skinCode = 캐릭터 class
                        characterClassData = GameDB.character.FindClassDataBySkinType(voiceData.p_skinCode);
                    }
                    else
                    {
                        var monologueData = GameDB.product.FindMonologue(product.goods.subType);
                        if (monologueData == null)
                        {
                            return;
                        }
                        // skinCode = 캐릭터 class
                        characterClassData = GameDB.character.FindClassDataBySkinType(monologueData.p_characterSkinType);
                    }

                    // Trial-only characters do not count as owned, so the player is sent to buy
                    // the character before the voice or monologue.
                    var isOwn = AcSingleton<AcProductManager>.Instance.GetOwnCharacterList.Exists(x => x.characterClass == characterClassData.characterNum && x.characterPurchaseType != CharacterPurchaseType.TRIAL);
                    if (isOwn == false)
                    {
                        _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 보유하고 있지 않아요.", characterClassData.Name)));
                        SetOnClick_Btn_Action_BuyCharacter(characterClassData.characterNum);
                        return;
                    }

                    // 이미 보유하고 있으면
                    InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(product.goods.goodsType, product.goods.subType);
                    // Checked after character ownership, so a player who lacks the character sees
                    // the buy-character prompt even if the voice or monologue is already in the
                    // inventory.
                    if (invenGoods != null)
                    {
                        if (invenGoods.goodsType == GoodsType.CHARACTER_VOICE)
                        {
                            _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유중인 보이스입니다");
                        }
                        else if (invenGoods.goodsType == GoodsType.MONOLOGUE)
                        {
                            _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유중인 모놀로그입니다.");
                        }
                        return;
                    }

                    _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 구매하시겠습니까?", goodsName));
                    SetOnClick_Btn_Purchase(product, purchaseCallback);
                }
                break;
            // 일반 상품
            case GoodsType.POTENTIAL_SKILL:
            case GoodsType.BOOSTER:
            case GoodsType.BOOSTER_DURATION:
            case GoodsType.SUPPLY_BOX:
            case GoodsType.MEMBERSHIP:
            case GoodsType.TICKET:
            case GoodsType.INSTANT:
            case GoodsType.PACK:
            case GoodsType.ROULETTE:
            case GoodsType.SEASON_VOTE:
            case GoodsType.AGLAIA_PASS_STORY:
            case GoodsType.BGM:
            case GoodsType.EXPERIENCE_TICKET:
            case GoodsType.EXPERIENCE_SKIN:
            case GoodsType.OFFLINE:
            default:
                {
                    // OFFLINE goods use a reservation prompt; every other type here uses the
                    // purchase prompt. No ownership check is made for any of these types.
                    if(product.goods.goodsType == GoodsType.OFFLINE)
                    {
                        _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(을)를 예약하시겠습니까?", goodsName));
                    }
                    else
                    {
                        _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 구매하시겠습니까?", goodsName));
                    }
                    
                    SetOnClick_Btn_Purchase(product, purchaseCallback);
                }

                break;
        }
    }

    /// <summary>
    /// 재화 정보
    /// </summary>
    /// <param name="goods"></param>
    void SetData_Goods(Goods goods)
    {
        // Clear runs again here, so a call from SetData_Product starts from a blank view too. Each
        // case shows exactly one picture group plus its tags.
        gameObject.SetActive(true);
        Clear();

        switch (goods.goodsType)
        {
            case GoodsType.CHARACTER_SKIN:
            case GoodsType.LIVE2D_SKIN:
                {
                    int skinCode = 0;
                    // If the skin code does not parse, this returns before the close button is
                    // wired. The popup then shows no button at all.
                    if (int.TryParse(goods.subType, out skinCode) == false)
                    {
                        AcLogger.DebugHighlight("subType '{0}' is not skin type", goods.subType);
                        return;
                    }

                    CharacterSkinData skinData = GameDB.character.FindSkinData(skinCode);
                    // Localization keys use the skin code left-padded to five digits. For example,
                    // 123 becomes "skinDesc_00123" and "skinDescAdd_00123". The extra text uses
                    // IgnoreDynamic, and an empty result adds nothing in SetDesc.
                    SetGoodsInfo_Skin(GameDB.character.GetSkinTexture(skinCode), 
                        LocalizationDB.CharacterSkinName(skinCode),
                        LocalizationDB.Dynamic(string.Format("skinDesc_{0}", skinCode.ToString().PadLeft(5, '0'))),
                        LocalizationDB.IgnoreDynamic(string.Format("skinDescAdd_{0}", skinCode.ToString().PadLeft(5, '0')))
                        );
                    // The Live2D tag shows only when the skin data says Live2D exists. The voice
                    // tag uses the skin's character class as its sound code.
                    _live2dTagObj.SetActive(skinData.p_existLive2D);
                    SetData_Voice(skinData.p_characterClass);
                    // The grid is laid out again after its tags are shown or hidden, so visible
                    // tags sit without gaps.
                    _tagGrid.Reposition();
                }
                break;
            case GoodsType.ANNOUNCE:
                {
                    // The announce preview tag appears only when FindAnnounce returns data;
                    // SetData_Announce skips null.
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcAnnounceGoodsResource>();
                    SetGoodsInfo_Skin(meta.GetTexture(), goods.GetName(), goods.GetDesc());
                    SetData_Announce(GameDB.product.FindAnnounce(goods.subType));
                }
                break;
            case GoodsType.LANTERN:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    SetGoodsInfo_Emoticon_Lantern(meta.GetTexture(), goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                }
                break;
            case GoodsType.LIVE2D_SKIN_TICKET:
                {
                    // The ticket uses the untyped resource meta and takes its texture with the
                    // "CharFull_" prefix.
                    var meta = goods.ResourceMeta();
                    SetGoodsInfo_Skin(meta.GetTexture("CharFull_"), goods.GetName(), goods.GetDesc());
                }
                break;
            case GoodsType.CHARACTER_VOICE:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    var voice = GameDB.product.FindCharacterVoice(goods.subType);
                    // If the voice lookup misses, a warning is logged and the method returns
                    // before the close button is wired.
                    if (voice == null)
                    {
                        AcLogger.LogWarning("[PerchaseView.SetGoods] characterVoiceType is null : " + goods.subType);
                        return;
                    }

                    SetGoodsInfo_VoicePack(voice, meta.GetThumTexture(), goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                }
                break;
            case GoodsType.FURNITURE:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    SetGoodsInfo_Deco_Theme(meta.GetTexture(), goods.GetName(), goods.GetDesc(), "");
                }
                break;
            case GoodsType.BACKGROUND:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    SetGoodsInfo_Deco_Theme(meta.GetThumTexture(), goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                }
                break;
            case GoodsType.EMOTICON:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    SetGoodsInfo_Emoticon_Lantern(meta.GetTexture(), goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                }
                break;
            case GoodsType.AVATAR:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    SetGoodsInfo_Avatar(meta.GetTexture(), goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                    // Only avatars get the buff tag. Its panel text key is the avatar code
                    // formatted to five digits. For example, code 42 gives
                    // "GoodsBuff/AVATAR/00042".
                    _avatartBuffBtnObj.SetActive(true);
                    _tagGrid.Reposition();
                    var avatarType = GameDB.product.FindAvatar(goods.subType);
                    _avatarBuffInfoDescLabel.text = LocalizationDB.IgnoreDynamic(string.Format("GoodsBuff/AVATAR/{0:00000}", avatarType.p_code));
                }
                break;
            case GoodsType.MONOLOGUE:
                {
                    var meta = goods.ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                    SetGoodsInfo_Monologue(meta.GetTexture("GoodsTex_CharProfile_"), goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                    // The monologue lookup feeds the same announce preview as ANNOUNCE goods.
                    SetData_Announce(GameDB.product.FindMonologue(goods.subType));
                }
                break;
            case GoodsType.RESEARCHER_TITLE:
                {
                    var researcherTitleType = GameDB.product.FindResearcherTitle(goods.subType);
                    SetGoodsInfo_ResearcherTitle(researcherTitleType, goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                }
                break;
            case GoodsType.OFFLINE:
                {
                    var type = GameDB.product.FindOfflineGoods(goods.subType);
                    SetGoodsInfo_Offline(type, goods.GetName(), goods.GetDesc(), goods.GetDescAdd());
                }
                break;
            // These types draw no picture here. The popup shows only the status line and buttons
            // set later.
            case GoodsType.POTENTIAL_SKILL:
                break;
            case GoodsType.BOOSTER:
                break;
            case GoodsType.BOOSTER_DURATION:
                break;
            case GoodsType.SUPPLY_BOX:
                break;
            case GoodsType.MEMBERSHIP:
                break;
            case GoodsType.TICKET:
                break;
            case GoodsType.INSTANT:
                break;
            case GoodsType.PACK:
                break;
            case GoodsType.ROULETTE:
                break;
            case GoodsType.POWCAMP_DECO:
                break;
        }
        // The close button is the default action. The callers that show a product may replace it
        // afterwards.
        SetOnClick_Btn_Action_Close();
    }

    /// <summary>
    /// 설명 텍스트 세팅
    /// </summary>
    void SetDesc(string desc, string addDesc)
    {
        // Builds the description from desc, then a blank line, then addDesc in blue. For example,
        // "Soft lamp" with "Limited" gives "Soft lamp", an empty line, then a blue "Limited". An
        // empty addDesc leaves desc alone.
        var str = new System.Text.StringBuilder();
        str.Append(desc);

        if (string.IsNullOrEmpty(addDesc) == false)
        {
            str.AppendLine();
            str.AppendLine();
            str.Append(StringUtil.Coloring(_BLUE_COLOR32, addDesc));
        }

        _productDescLabel.text = str.ToString();
    }

    /// <summary>
    /// 연구실 타이틀 제품 정보
    /// </summary>
    void SetGoodsInfo_Deco_Theme(Texture texture, string name, string desc, string addDesc = "")
    {
        // The scale is chosen after the texture is set because it depends on the texture's name.
        _deco_themeTexture.gameObject.SetActive(true);
        _deco_themeTexture.mainTexture = texture;
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);

        // Two texture names are drawn at 0.2 scale and two at 0.3. All others are drawn at full
        // size, so a scale set for an earlier item does not carry over.
        if (_deco_themeTexture.mainTexture.name.Equals("GoodsTex_10502") || _deco_themeTexture.mainTexture.name.Equals("GoodsTex_10902"))
        {
            _deco_themeTexture.transform.localScale = Vector3.one * 0.2f;
        }
        else if (_deco_themeTexture.mainTexture.name.Equals("GoodsTex_10501") || _deco_themeTexture.mainTexture.name.Equals("GoodsTex_10901"))
        {
            _deco_themeTexture.transform.localScale = Vector3.one * 0.3f;
        }
        else
        {
            _deco_themeTexture.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 이모티콘 제품 정보
    /// </summary>
    void SetGoodsInfo_Emoticon_Lantern(Texture texture, string name, string desc, string addDesc = "")
    {
        // Emoticon and lantern goods share this texture widget.
        _emoticon_lanternTexture.gameObject.SetActive(true);
        _emoticon_lanternTexture.mainTexture = texture;
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);
    }

    /// <summary>
    /// 아바타 제품 정보
    /// </summary>
    void SetGoodsInfo_Avatar(Texture texture, string name, string desc, string addDesc = "")
    {
        // Only the picture and text are set here. The buff tag and its text are set by the AVATAR
        // case in SetData_Goods.
        _avatarTexture.gameObject.SetActive(true);
        _avatarTexture.mainTexture = texture;
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);
    }

    /// <summary>
    /// Skin 제품 정보
    /// </summary>
    void SetGoodsInfo_Skin(Texture texture, string name, string desc, string addDesc = "")
    {
        // Used by skin goods, Live2D tickets, announce goods and the skinList path.
        _skinTexture.gameObject.SetActive(true);
        _skinTexture.mainTexture = texture;
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);
    }

    /// <summary>
    /// 캐릭터 보이스/모놀로그 팩 정보
    /// </summary>
    void SetGoodsInfo_VoicePack(CharacterVoiceType voice, Texture texture, string name, string desc, string addDesc)
    {
        // Voice packs and monologues share the voice ticket group and differ only in the mark
        // sprite. A voice pack also gets a preview tag that plays its named sound.
        _voiceTicketObj.SetActive(true);
        _voiceProductTexture.mainTexture = texture;
        _voiceMarkSprite.spriteName = "Lobby_Icon_Voicepack";
        SetData_Voice(voice.p_skinCode, voice.p_soundName);
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);
    }

    /// <summary>
    /// The monologue preview tag is added separately through SetData_Announce in SetData_Goods.
    /// </summary>
    void SetGoodsInfo_Monologue(Texture texture, string name, string desc, string addDesc)
    {
        _voiceTicketObj.SetActive(true);
        _voiceProductTexture.mainTexture = texture;
        _voiceMarkSprite.spriteName = "Lobby_Icon_Monologue";
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);
    }

    /// <summary>
    /// Both sprites come from the researcher title data, so a missing entry cannot be drawn.
    /// </summary>
    void SetGoodsInfo_ResearcherTitle(ResearcherTitleType researcherTitleType, string name, string desc, string addDesc)
    {
        _researchTitleObj.SetActive(true);
        _researchTitleIconSprite.spriteName = researcherTitleType.p_texture;
        _researchTitleLabelSprite.spriteName = researcherTitleType.GetTitleLabelSpriteName();
        _productNameLabel.text = name;
        SetDesc(desc, addDesc);
    }

    /// <summary>
    /// The type argument is not read here. Only the offline group, name and description are shown.
    /// </summary>
    void SetGoodsInfo_Offline(OfflineType type, string name, string desc, string descAdd)
    {
        _offlineGoodsObj.SetActive(true);
        _productNameLabel.text = name;
        SetDesc(desc, descAdd);
    }

    /// <summary>
    /// 캐릭터 스킨
    /// </summary>
    void SetData_CharacterSkin(List<CharacterSkin> skinList, int skinType, System.Action<ProductApi.PurchaseResult> purchaseCallback = null)
    {
        // Unlike the product path, this path does not activate the popup or go through
        // SetData_Goods. It draws the skin directly, using the same five-digit keys.
        SetGoodsInfo_Skin(GameDB.character.GetSkinTexture(skinType),
            LocalizationDB.CharacterSkinName(skinType),
            LocalizationDB.Dynamic(string.Format("skinDesc_{0}", skinType.ToString().PadLeft(5, '0'))),
            LocalizationDB.IgnoreDynamic(string.Format("skinDescAdd_{0}", skinType.ToString().PadLeft(5, '0')))
            );
        // 내가 보유한 스킨인지 체크
        CharacterSkin skin = skinList.Find(x => x.characterSkinType == skinType);
        // The supplied list must hold an entry for skinType, because its owned flag is read
        // directly. The skin must also have a product entry, because its purchase method is read.
        CharacterSkinData skinData = GameDB.character.FindSkinData(skinType);
        Product product = GameDB.product.FindCharacterSkin(skinType);
        CheckCharacterSkin(skinType, skin.owned, product.purchaseMethod == PurchaseMethod.NONE, product, skinData, purchaseCallback);
    }

    /// <summary>
    /// Decides the status line and button for a skin opened from a skin list. The checks run in
    /// this order: owned, not buyable, mileage-only, credit-only, missing character, missing
    /// parent, then purchase. The voice preview tag is always added at the end.
    /// </summary>
    void CheckCharacterSkin(int skinType, bool isOwnSkin, bool isLimitedProduct, Product product, CharacterSkinData skinData, System.Action<ProductApi.PurchaseResult> purchaseCallback)
    {
        // 내가 보유한 캐릭터인지 체크
        var isOwnCharacter = AcSingleton<AcProductManager>.Instance.GetOwnCharacterList.Exists(x => x.characterClass == skinData.p_characterClass && x.characterPurchaseType != CharacterPurchaseType.TRIAL);
        // 초기 스킨이 아니면
        var isInitialSkin = skinData.p_parentSkin != 0;

        // 이미 보유하고 있다면
        if (isOwnSkin)
        {
            _productInfoLabel.text = LocalizationDB.Dynamic("이미 보유중인 스킨입니다.");
            SetOnClick_Btn_Action_Close();
        }
        // 구매 불가능 스킨
        else if (isLimitedProduct)
        {
            _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, LocalizationDB.StringFormat("구매 불가 스킨입니다."));
            SetOnClick_Btn_Action_Close();
        }
        // 마일리지샵 전용 스킨
        else if (product.purchaseMethod == PurchaseMethod.MILEAGE)
        {
            _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, LocalizationDB.StringFormat("마일리지샵에서 구매 가능한 스킨입니다."));
            SetOnClick_Btn_Action_Close();
        }
        // 크래딧샵 전용 스킨
        else if (product.purchaseMethod == PurchaseMethod.CREDIT)
        {
            _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, LocalizationDB.StringFormat("크래딧샵에서 구매 가능한 스킨입니다."));
            SetOnClick_Btn_Action_Close();
        }
        // 보유하지 않은 캐릭터라면
        else if (isOwnCharacter == false)
        {
            CharacterClassData characterData = GameDB.character.Find(skinData.p_characterClass);
            if (characterData != null)
            {
                _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 보유하고 있지 않아요.", characterData.Name)));
                SetOnClick_Btn_Action_BuyCharacter(skinData.p_characterClass);
            }
        }
        // 초기 스킨이 아닌 스킨이고 초기 스킨을 보유하고 있지 않을 때
        else if (isInitialSkin && AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Exists(x => x.characterSkinType == skinData.p_parentSkin) == false)
        {
            string parentName = GameDB.character.GetSkinName(skinData.p_parentSkin);
            string name = GameDB.character.GetSkinName(skinType);
            _productInfoLabel.text = StringUtil.Coloring(_RED_COLOR32, Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} {1} 보유한 상태에서만 구매 가능", name, parentName)));
            SetOnClick_Btn_Action_Close();
        }
        else
        {
            _productInfoLabel.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("{0} 구매하시겠습니까?", GameDB.character.GetSkinName(skinType)));
            SetOnClick_Btn_Purchase(product, purchaseCallback);
        }

        SetData_Voice(skinData.p_characterClass);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    void Clear()
    {
        // Also resets the voice cycle, so the next preview click reshuffles.
        ResetButton();
        ResetTag();
        _deco_themeTexture.gameObject.SetActive(false);
        _emoticon_lanternTexture.gameObject.SetActive(false);
        _avatarTexture.gameObject.SetActive(false);
        _skinTexture.gameObject.SetActive(false);
        _researchTitleObj.SetActive(false);
        _offlineGoodsObj.SetActive(false);
        _voiceTicketObj.SetActive(false);
        _avatarBuffInfoObj.SetActive(false);
        _productNameLabel.text = string.Empty;
        _productDescLabel.text = string.Empty;
        _productInfoLabel.text = string.Empty;
        _playSoundCount = 0;
    }

    /// <summary>
    /// 태그 버튼 초기화
    /// </summary>
    void ResetTag()
    {
        // These three tags are hidden on every pass. Each SetData path then shows the ones it
        // needs.
        _voiceBtnObj.SetActive(false);
        _live2dTagObj.SetActive(false);
        _avatartBuffBtnObj.SetActive(false);
    }

    /// <summary>
    /// 버튼 초기화
    /// </summary>
    void ResetButton()
    {
        // Both buttons are hidden. Each setter below shows only its own button, so at most one is
        // visible.
        _purchaseBtnObj.SetActive(false);
        _actionBtnObj.SetActive(false);
    }

    /// <summary>
    /// 보이스
    /// </summary>
    int _playSoundCount = 0;
    /// <summary>
    /// A code of zero or less adds no voice tag. Otherwise each click plays the next situation in
    /// the shuffled order and reshuffles once a six-click cycle ends.
    /// </summary>
    void SetData_Voice(int skinCode, string voiceName = "")
    {
        if (skinCode <= 0)
        {
            return;
        }

        SetOnClick_Btn_Voice(() =>
        {
            // A count of zero marks the start of a cycle, whether from a fresh Clear or after a
            // wrap, so the order is reshuffled here.
            if (_playSoundCount == 0)
            {
                _randomList = GetMixSounds();
            }
            
            // The post-increment plays the current slot and moves on. For example, on the sixth
            // click the count goes from 5 to 6 and is then reset to 0 below.
            AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, skinCode, _randomList[_playSoundCount++], voiceName, false);
            if (_playSoundCount >= _voiceGroup.Length)
            {
                _playSoundCount = 0;
            }
        });
    }

    /// <summary>
    /// Shuffles in place and returns the same array, so _voiceGroup, _randomList and this result
    /// all share one order.
    /// </summary>
    AcE_CHARACTER_SITUATION[] GetMixSounds()
    {
        AcE_CHARACTER_SITUATION[] mixSounds = _voiceGroup;
        for (int i = 0; i < mixSounds.Length; i++)
        {
            // Unity's integer Random.Range excludes the upper bound, so rand covers every valid
            // index, 0 to Length - 1.
            int rand = UnityEngine.Random.Range(0, mixSounds.Length);
            AcE_CHARACTER_SITUATION tmp = mixSounds[rand];
            mixSounds[rand] = mixSounds[i];
            mixSounds[i] = tmp;
        }
        return mixSounds;
    }

    /// <summary>
    /// 아나운시/모놀로그
    /// </summary>
    void SetData_Announce(AnnounceType announceType)
    {
        // A null lookup from FindAnnounce or FindMonologue leaves no preview tag.
        if (announceType == null)
        {
            return;
        }

        // The playing announce is stopped first, so repeated clicks restart the preview instead of
        // overlapping it.
        SetOnClick_Btn_Voice(() =>
        {
            AcSingleton<AcSoundManager>.Instance.StopAnnounce();
            AcSingleton<AcSoundManager>.Instance.PlayLobbyAnnounce(announceType, AcE_ANNOUNCE_VOICE_TYPE.alarm_game_select);
        });
    }

    /// <summary>
    /// Shows the voice tag, lays the grid out again and binds the click. Binding again on each pass
    /// keeps one preview per data pass.
    /// </summary>
    void SetOnClick_Btn_Voice(Callback callback)
    {
        _voiceBtnObj.gameObject.SetActive(true);
        _tagGrid.Reposition();
        AcUIButton.EventClick(_voiceBtnObj, _voiceBtnObj.name, callback, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// 버프정보
    /// </summary>
    void OnClick_Btn_AvatarBuff()
    {
        // Each click flips the panel between shown and hidden. Clear hides it again for the next
        // item.
        _avatarBuffInfoObj.SetActive(!_avatarBuffInfoObj.activeInHierarchy);
    }

    /// <summary>
    /// 구매 버튼
    /// </summary>
    void SetOnClick_Btn_Purchase(Product product, System.Action<ProductApi.PurchaseResult> callback)
    {
        // The purchase button replaces any action button. The button stays hidden when the
        // purchase method has no icon.
        ResetButton();

        // 프로모션에 포함된 상품일 경우
        if (AcSingleton<AcProductManager>.Instance.IsExistPromotion(product.productId))
        {
            Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId);
            // A promotion's sale price takes priority over the list price, and both are floored
            // for display. For example, 1499.7 shows as "1499".
            _purchaseBtnPriceLabel.text = Mathf.FloorToInt((float)promotion.getSalePrice(product)).ToString();
        }
        else
        {
            _purchaseBtnPriceLabel.text = Mathf.FloorToInt(product.price).ToString();
        }

        _purchaseBtnIconSprite.spriteName = product.purchaseMethod.GetSpriteName();
        // An empty icon name means the purchase method has no display icon. The purchase button
        // then stays hidden, and with ResetButton above no button is left.
        if (string.IsNullOrEmpty(_purchaseBtnIconSprite.spriteName) == false)
        {
            _purchaseBtnObj.SetActive(true);
            _purchasePriceTable.Reposition();
            // The table is laid out again once the button is active, so the icon and price line
            // up. A click closes the popup before the purchase starts, and the result is passed on
            // only when a callback was given.
            AcUIButton.EventClick(_purchaseBtnObj, _purchaseBtnObj.name, () =>
            {
                Close();
                AcSingleton<AcPurchaseManager>.Instance.Purchase(product, delegate (ProductApi.PurchaseResult res)
                {
                    if (callback != null)
                    {
                        callback(res);
                    }
                });
            }, AcE_SOUND_FX_TYPE.UI_BTN);
        }
    }

    /// <summary>
    /// 동작버튼
    /// </summary>
    void SetOnClick_Btn_Action(Callback callback)
    {
        // Hides the purchase button, shows the action button and binds it again to the new
        // callback.
        ResetButton();
        _actionBtnObj.SetActive(true);
        AcUIButton.EventClick(_actionBtnObj, _actionBtnObj.name, callback, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// 캐릭터 구매 버튼
    /// </summary>
    void SetOnClick_Btn_Action_BuyCharacter(int characterClass)
    {
        // 캐릭터 상세보기 화면일때 예외처리
        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Character_Detail)
        {
            SetOnClick_Btn_Action_Close();
            return;
        }

        // Closes the popup, opens the character detail scene with this class selected, then plays
        // that character's SELECT voice.
        SetOnClick_Btn_Action(() =>
        {
            Close();
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character_Detail, AcE_UI_PART.None);
            AcSingleton<AcUIManager>.Instance.p_characterDetailUI.SelectCharacter(characterClass, true, true);
            AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, characterClass, AcE_CHARACTER_SITUATION.SELECT);
        });
        _actionBtnLabel.text = LocalizationDB.Dynamic("캐릭터 구매하러");
    }

    /// <summary>
    /// The fallback button for every state where no purchase is offered.
    /// </summary>
    void SetOnClick_Btn_Action_Close()
    {
        SetOnClick_Btn_Action(Close);
        _actionBtnLabel.text = LocalizationDB.Dynamic("닫기");
    }
}
