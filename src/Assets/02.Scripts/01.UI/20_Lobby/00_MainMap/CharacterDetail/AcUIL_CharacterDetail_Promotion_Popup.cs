/*
 * Drives a popup that spends 25-exp items on a character: plus and minus pick a count, two sliders
 * show current and projected exp, and the use button shows a gold price once the count exceeds the
 * items in the inventory. _SetData resets state and reads the owned item count; each press runs
 * IsUsable (plus only), then SetUseButton with the new count before _usedItemCount changes, then
 * SetSlider. SetUseButton also moves the navigation bar's displayed gold one unit price at a time
 * as a preview, and _Close and the shop prompt's cancel path refresh the goods list afterwards.
 * The use button sends one request whose response swaps the view to the result section.
 */
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

public class AcUIL_CharacterDetail_Promotion_Popup : AcUIPopup
{
    #region Member Variables
    GameObject _tooltipBtnObj;

    GameObject _useObj;
    UILabel _useCountLabel;
    UISlider _minSlider;
    UISprite _minSliderSprite;
    UISlider _maxSlider;
    UILabel _sliderStateLabel;
    AcUIButton _useBtn;
    UILabel _useBtnLabel;
    UISprite _useBtnIconSprite;

    GameObject _resultObj;
    UILabel _resultFromValueLabel;
    UILabel _resultToValueLabel;

    Character _character;
    int _usedItemCount;
    int _maxInvenItemCount;

    /// <summary>
    /// Exp granted by one item; SetSlider and IsUsable both multiply the chosen count by it.
    /// </summary>
    const int _AMPLE_EXP = 25;
    #endregion


    #region Base Method
    protected override void _Awake()
    {
        base._Awake();

        _useObj = AcGameObject.FindChild(gameObject, "Use");

        _tooltipBtnObj = AcUIButton.EventClick(_useObj, "Button_Tooltip", OnClick_Btn_Tooltip);
        AcUIButton.EventPress(_useObj, "Button_Minus", OnPress_Btn_Minus);
        AcUIButton.EventPress(_useObj, "Button_Plus", OnPress_Btn_Plus);

        AcGameObject.FindComponent(_useObj, "Label_Count", out _useCountLabel);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_SliderTitle", "적응도", true);
        AcGameObject.FindComponent(_useObj, "Slider_Min", out _minSlider);
        AcGameObject.FindComponent(_minSlider.gameObject, "Foreground", out _minSliderSprite);
        AcGameObject.FindComponent(_useObj, "Slider_Max", out _maxSlider);
        AcGameObject.FindComponent(_useObj, "Label_State", out _sliderStateLabel);
        AcGameObject.FindComponent(_useObj, "Button_Use", out _useBtn);
        AcUIButton.EventClick(_useBtn.gameObject, "Button_Use", OnClick_Btn_Use);
        AcGameObject.FindComponent(_useBtn.gameObject, "Label_Use", out _useBtnLabel);
        AcGameObject.FindComponent(_useBtn.gameObject, "Sprite_Icon", out _useBtnIconSprite);

        _resultObj = AcGameObject.FindChild(gameObject, "Result");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_resultObj, "Label_Desc", "적응도를 얻었습니다.", true);
        AcGameObject.FindComponent(_resultObj, "Label_FromValue", out _resultFromValueLabel);
        AcGameObject.FindComponent(_resultObj, "Label_ToValue", out _resultToValueLabel);
        AcUIButton.EventClick(_resultObj, "Button_Confirm", Close);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_resultObj, "Label_Confirm", "확인", true);
    }

    protected override void _SetData(object data)
    {
        // Clear runs first, so _maxInvenItemCount stays 0 when the player owns none of the item,
        // and every extra item then counts as a purchase.
        Clear();
        if (data is Character)
        {
            //변수세팅
            _character = (data as Character);
            //바로 사용할 수있는 재료 갯수
            InvenGoods goods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(GoodsType.TICKET, InstantType.CHARACTER_EXP_25.ToString());
            if (goods != null)
            {
                _maxInvenItemCount = goods.amount;
            }

            SetSlider(0);
            SetUseButton(0);
        }
    }

    protected override void _Close()
    {
        //상단 네비바 : 재화갱신
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh(null);
    }

    protected override bool _OnBack()
    {
        return false;
    }
    #endregion


    #region Method
    /// <summary>
    /// The lower slider shows the stored exp and the upper one the exp after useItemCount items,
    /// capped at the grade's max exp, so the gap between them is the gain.
    /// </summary>
    void SetSlider(int useItemCount)
    {
        CharacterGradeData data = GameDB.character.GetCharacterGradeData(_character.characterGrade);
        int characterExp = _character.enhanceExp;
        int characterMaxExp = data.p_maxExp;

        _minSlider.value = Mathf.Clamp(((float)characterExp / (float)characterMaxExp), 0.0f, 1.0f);
        // Color.Lerp clamps its factor to 0..1, so the bar's bottom gradient stays between the two
        // colors even when exp exceeds the max.
        _minSliderSprite.gradientBottom = Color.Lerp(NGUIMath.HexToColor((uint)0x7376B7FF), NGUIMath.HexToColor((uint)0xD4D5E9FF), (float)characterExp / (float)characterMaxExp);

        // Example: exp 40, max 100, 3 items gives 25*3+40 = 115, which is clamped to 100, so the
        // label reads 100 / 100 (100%).
        int afterCharacterExp = Mathf.Clamp(_AMPLE_EXP * useItemCount + characterExp, 0, characterMaxExp);
        _maxSlider.value = Mathf.Clamp(((float)afterCharacterExp / (float)characterMaxExp), 0.0f, 1.0f);
        float percentToMax = afterCharacterExp / (float)characterMaxExp * 100;
        // Values strictly between 0% and 1% get one decimal (3 of 500 shows 0.6%), so a small
        // nonzero amount does not read as 0%; every other value is truncated to a whole percent.
        if ((0f < percentToMax) && (percentToMax < 1f))
        {
            _sliderStateLabel.text = string.Format("{0} / {1} ({2}%)", afterCharacterExp, characterMaxExp, percentToMax.ToString("N1"));

        }
        else
        {
            _sliderStateLabel.text = string.Format("{0} / {1} ({2}%)", afterCharacterExp, characterMaxExp, (int)percentToMax);
        }
    }

    /// <summary>
    /// count is the new selection, and _usedItemCount must still hold the old one, because the gold
    /// preview below compares the two to choose the direction.
    /// </summary>
    void SetUseButton(int count)
    {
        Product productData = GameDB.product.FindType(GoodsType.INSTANT, InstantType.CHARACTER_EXP_25.ToString());
        // Items beyond the owned ones must be bought: owning 2 and selecting 5 gives needCount 3
        // and cost 3 * price; with count 0 the clamp range is 0..0, so needCount is 0.
        int needCount = Mathf.Clamp(count - _maxInvenItemCount, 0, count);
        int goldCost = (int)productData.price * needCount;
        if (needCount > 0)
        {
            _useBtnLabel.text = goldCost.ToString();
            _useBtnIconSprite.gameObject.SetActive(true);
        }
        else
        {
            _useBtnLabel.text = LocalizationDB.Dynamic("투여하기");
            _useBtnIconSprite.gameObject.SetActive(false);
        }

        // needCount > 0 already implies count > 0, so in effect the button is enabled whenever at
        // least one item is selected.
        _useBtn.Enable((count > 0) || (needCount > 0));

        // When a purchased item is involved or the count returns to 0, the navigation bar's gold
        // moves by one unit price per step: down when the count rises and up when it falls.
        if (needCount > 0 || 0 == count)
        {
            if (count != _usedItemCount)
            {
                if (count > _usedItemCount)
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.UpdateGoods(AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gold, (int)(-productData.price));
                }
                else
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.UpdateGoods(AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gold, (int)productData.price);
                }
            }
        }
    }

    /// <summary>
    /// Rejects a count when the product is missing, when the purchased part costs more gold than
    /// the user has, or when the count goes past what the exp cap allows.
    /// </summary>
    bool IsUsable(int useCount)
    {
        Product productData = GameDB.product.FindType(GoodsType.INSTANT, InstantType.CHARACTER_EXP_25.ToString());
        if (productData == null)
        {
            return false;
        }

        //강화재료가 부족하면 상용재화체크, 아니면 부족하더라도 최대경험치가 넘는지 체크
        int buyCount = useCount - _maxInvenItemCount;
        if (buyCount > 0)
        {
            int goldCost = (int)productData.price * buyCount;
            if (AcSingleton<AcPlayerInfo>.Instance.p_user.gold < goldCost)
            {
                //금액부족
                AcGameObject.FindChild(_useObj, "Button_Plus").SendMessage("OnPress", false);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("금화부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, GoToShop_IAP);
                return false;
            }
        }

        CharacterGradeData data = GameDB.character.GetCharacterGradeData(_character.characterGrade);
        int afterCharacterExp = _character.enhanceExp + (_AMPLE_EXP * useCount);
        // The cap is max exp + 24, so one more item is allowed only while the exp before it is
        // still below max: with max 100, exp 90 accepts 1 item (115) but not 2 (140).
        int characterMaxExp = data.p_maxExp + (_AMPLE_EXP - 1);
        return afterCharacterExp <= characterMaxExp;
    }

    /// <summary>
    /// The right-hand answer closes this popup and opens the shop's purchase section; any other
    /// answer only refreshes the goods display to clear the gold preview.
    /// </summary>
    void GoToShop_IAP(AcE_MESSAGE_BOX_CONFIRM_TYPE resType)
    {
        if (AcE_MESSAGE_BOX_CONFIRM_TYPE.RIGHT == resType)
        {
            Close();
            //1. 상점으로 이동
            AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
        }
        else
        {
            //재화갱신
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh(null);
        }
        return;
    }

    void Vibrate(Transform tr)
    {
        // Finishes any shake still running on the transform first, so repeated rejections do not
        // stack offsets and leave the label out of place.
        tr.DOComplete();
        tr.DOShakePosition(0.5f, 3f, 10);
    }

    /// <summary>
    /// Resets the selection counts and shows the use section again instead of the result section.
    /// </summary>
    void Clear()
    {
        _usedItemCount = 0;
        _maxInvenItemCount = 0;

        _useObj.SetActive(true);
        _useCountLabel.text = "0";
        _resultObj.SetActive(false);
    }
    #endregion


    #region UI Event
    void OnClick_Btn_Tooltip()
    {
        AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("CHARACTER_EXP_25_TOOLTIP", _tooltipBtnObj, E_DIRECTION.BottomLeft, 0f, 0f);
    }

    void OnPress_Btn_Minus(bool isPress)
    {
        // Only the press-down edge acts; the release call is ignored.
        if (!isPress)
        {
            return;
        }

        if (_usedItemCount - 1 >= 0)
        {
            // SetUseButton runs before the decrement, so it still sees the old count when it picks
            // the gold direction.
            SetUseButton(_usedItemCount - 1);
            _usedItemCount--;
            _useCountLabel.text = _usedItemCount.ToString();
            SetSlider(_usedItemCount);
        }
        else
        {
            Vibrate(_useCountLabel.transform);
        }
    }

    void OnPress_Btn_Plus(bool isPress)
    {
        if (!isPress)
        {
            return;
        }

        if (IsUsable(_usedItemCount + 1))
        {
            SetUseButton(_usedItemCount + 1);
            _usedItemCount++;
            _useCountLabel.text = _usedItemCount.ToString();
            SetSlider(_usedItemCount);
        }
        else
        {
            Vibrate(_useCountLabel.transform);
        }
    }

    void OnClick_Btn_Use()
    {
        // With nothing selected no request is sent and the popup just closes.
        if (_usedItemCount <= 0)
        {
            AcLogger.DebugHighlight(string.Format("[LobbyPromotionPopUp.RequestExp] selectedBoostCount  = {0}", _usedItemCount));
            Close();
            return;
        }

        // The request carries only the character class and the item count; the callback updates
        // the detail UI, the inventory and, when the same class is the enter character, that
        // stored character too.
        CharacterApi.RequestCharacterEnhancePurchaseAmount(_character.characterClass, _usedItemCount, delegate (CharacterApi.EnhanceResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_characterDetailUI.UpdateSelectedCharacter(res.character);
            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Update(res.invenGoods, true);
            //현재 캐릭터를 엔터캐릭터를 사용중이라면, AcPlayerInfo.p_enterCharacter 업데이트
            if (res.character.characterClass == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass)
            {
                AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(res.character);
            }

            //팝업 변경
            _useObj.SetActive(false);
            _resultObj.SetActive(true);
            // The result shows the exp of the Character object this popup was given next to the
            // exp in the response.
            _resultFromValueLabel.text = _character.enhanceExp.ToString();
            _resultToValueLabel.text = res.character.enhanceExp.ToString();
        });
        return;
    }
    #endregion
}
