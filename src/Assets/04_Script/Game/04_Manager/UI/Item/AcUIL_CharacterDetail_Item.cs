/*
 * Displays one character skin in a scrollable list. _Init finds the child widgets by name and
 * hooks the item's own click. SetData clears every widget, stores the SkinData, and then fills in
 * the portrait, Live2D tag, price or state text, not-owned overlay, selection mark and grade
 * frame. A click, or SetData with isClicked set, passes the skin type to the character detail UI's
 * SelectCharacterSkin. _Init must run before SetData or Clear, because both use the widgets it
 * finds.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_CharacterDetail_Item : AcUIScrollViewItem
{
    public class SkinData
    {
        public int                      skinType;                   // 스킨 타입.
        public string                   priceIconSpriteName;        // 가격 아이콘 스프라이트 이름.
        public string                   originPrice;                // 원래 가격 (할인 전).
        public string                   price;                      // 가격.
        public int                      discountPercent;            // 할인율.
        public bool                     isHaveLive2D;               // Live2D 가지고 있는지 여부.
        public bool                     isOwn;                      // 소유 여부.
        /// <summary>
        /// Makes SetData replay a click on the item, so the detail UI selects this skin again after
        /// the list is refreshed.
        /// </summary>
        public bool                     isClicked;                  // 클릭되어 있는 여부 (이미 클릭 처리가 된 상태에서 갱신시 Reset 하기 위함), 최초 1회만 클릭 설정 할 때 사용.
    }
    
    UISprite                            _liveTagSprite;
    GameObject                          _discountTagObj;
    GameObject                          _notHaveObj;
    UITexture                           _characterTexture;
    UILabel                             _stateLabel;
    UISprite                            _priceIconSprite;
    UILabel                             _priceLabel;
    GameObject                          _priceDiscountObj;
    UILabel                             _priceDiscountLabel;
    GameObject                          _selectedObj;
    UISprite                            _skinGradeBgSprite;
    UISprite                            _skinGradeLineSprite;

    SkinData                            _skinData;
    /// <summary>
    /// Each lookup passes false as its last argument, and every later method uses these fields
    /// without a null check.
    /// </summary>
    protected override void _Init()
    {
        AcUIButton.EventClick(gameObject, name, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(gameObject, "Sprite_Live", ref _liveTagSprite, false);
        _discountTagObj         = AcGameObject.FindChild(gameObject, "Sprite_Discount");
        _notHaveObj             = AcGameObject.FindChild(gameObject, "NotHave");
        AcGameObject.FindComponent(gameObject, "Texture_Character", ref _characterTexture, false);
        AcGameObject.FindComponent(gameObject, "Label_State", ref _stateLabel, false);
        AcGameObject.FindComponent(gameObject, "Sprite_PriceIcon", ref _priceIconSprite, false);
        AcGameObject.FindComponent(gameObject, "Label_Price", ref _priceLabel, false);
        _priceDiscountObj       = AcGameObject.FindChild(gameObject, "Discount");
        AcGameObject.FindComponent(gameObject, "Label_Discount", ref _priceDiscountLabel, false);
        _selectedObj            = AcGameObject.FindChild(gameObject, "Sprite_Selected");
        AcGameObject.FindComponent(gameObject, "Sprite_Bg_SkinGrade", ref _skinGradeBgSprite, false);
        AcGameObject.FindComponent(gameObject, "Sprite_Bg_SkinGrade_Line", ref _skinGradeLineSprite, false);
    }

    public override void SetData(object data)
    {
        // Clear runs first and sets _skinData to null, so data that is not a SkinData leaves the
        // item blank at the return below.
        Clear();
        if(data is SkinData)
        {
            _skinData = data as SkinData;
        }

        if(_skinData == null)
            return;

        _characterTexture.mainTexture = GameDB.character.GetProfileSprite(_skinData.skinType);

        UpdateLive2DTag();
        UpdatePrice();
        
        _notHaveObj.SetActive(!_skinData.isOwn);
        // The selection mark appears only when this skin matches the detail skin panel's
        // p_entrySkinType.
        _selectedObj.gameObject.SetActive(_skinData.skinType == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characterDetailSkin.p_entrySkinType);
        UpdateSkinGradeSprite();

        if (_skinData.isClicked)
            OnClick_Btn();
    }

    /// <summary> Live2D 여부 설정 </summary>
    private void UpdateLive2DTag()
    {
        // For a skin the player does not own, the tag stays hidden because Clear turned it off.
        // For an owned skin, the tag shows only when Live2D exists for it, and it is grayed out
        // when isHaveLive2D is false.
        if (_skinData.isOwn)
        {
            bool existLive2D = GameDB.character.ExistLive2D(_skinData.skinType);

            _liveTagSprite.gameObject.SetActive(existLive2D);

            if (existLive2D)
                _liveTagSprite.GrayScale(!_skinData.isHaveLive2D);
        }
    }

    /// <summary> 가격 설정 </summary>
    private void UpdatePrice()
    {
        // Without a currency icon, price is shown as plain text in the state label instead of as a
        // price.
        if (string.IsNullOrEmpty(_skinData.priceIconSpriteName))
        {
            _stateLabel.gameObject.SetActive(true);
            _stateLabel.text = _skinData.price;
            return;
        }

        // A price of "0" or an empty price counts as not for sale. For example, price "0" with an
        // icon shows the localized "구매 불가" state text.
        if (_skinData.price != "0" && !string.IsNullOrEmpty(_skinData.price))
        {
            _priceLabel.gameObject.SetActive(true);
            _priceIconSprite.gameObject.SetActive(true);
            _priceIconSprite.spriteName = _skinData.priceIconSpriteName;
            // ResizeFreely lets the label grow to fit the price text.
            _priceLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            _priceLabel.text = _skinData.price;
            if (_skinData.discountPercent > 0)
            {
                _discountTagObj.SetActive(true);
                _priceDiscountObj.SetActive(true);
                // Wraps the pre-discount price in NGUI strikethrough markup, next to the
                // discounted price.
                _priceDiscountLabel.text = string.Format("[s]{0}[-]", _skinData.originPrice);

            }
        }
        else
        {
            _stateLabel.gameObject.SetActive(true);
            _stateLabel.text = LocalizationDB.Dynamic("구매 불가");
        }
    }

    public void SetTextureGrayScale(bool gray)
    {
        _characterTexture.GrayScale(gray);
    }

    /// <summary> 스킨 등급별 Sprite 갱신 처리. </summary>
    private void UpdateSkinGradeSprite()
    {
        // For an owned skin, Live2D means the product manager reports it as active. For an unowned
        // skin, it means the skin's product goods type is LIVE2D_SKIN. This flag changes which
        // grade and sprites are looked up.
        bool isLive2D = _skinData.isOwn ? AcSingleton<AcProductManager>.Instance.IsActiveLive2D(_skinData.skinType) : GameDB.product.FindCharacterSkin(_skinData.skinType).goods.goodsType == GoodsType.LIVE2D_SKIN;
        bool isSkinGradeOverCommon = GameDB.character.IsSkinGradeOverCommon(_skinData.skinType, isLive2D);

        // The grade background and line are shown only for grades above common. Below that, both
        // are hidden and their sprite names are left unchanged.
        _skinGradeBgSprite.gameObject.SetActive(isSkinGradeOverCommon);
        _skinGradeLineSprite.gameObject.SetActive(isSkinGradeOverCommon);

        if(isSkinGradeOverCommon)
        {
            _skinGradeBgSprite.spriteName = GameDB.character.GetSkinGradeBgSprite(_skinData.skinType, isLive2D);
            _skinGradeLineSprite.spriteName = GameDB.character.GetSkinGradeLineSprite(_skinData.skinType, isLive2D);
        }
    }

    /// <summary>
    /// Resets everything SetData may turn on, so a reused item shows nothing left over from its
    /// previous skin.
    /// </summary>
    public void Clear()
    {
        _liveTagSprite.gameObject.SetActive(false);
        _discountTagObj.SetActive(false);
        _stateLabel.gameObject.SetActive(false);
        _priceIconSprite.gameObject.SetActive(false);
        _priceLabel.gameObject.SetActive(false);
        _priceDiscountObj.SetActive(false);
        _notHaveObj.SetActive(false);
        SetTextureGrayScale(false);
        _characterTexture.mainTexture = null;
        _selectedObj.SetActive(false);
        _skinGradeBgSprite.gameObject.SetActive(false);
        _skinGradeLineSprite.gameObject.SetActive(false);

        _skinData = null;
    }

    public void OnClick_Btn()
    {
        AcSingleton<AcUIManager>.Instance.p_characterDetailUI.SelectCharacterSkin(_skinData.skinType);
    }

    private void OnDestroy()
    {
        _characterTexture = null;
    }
}
