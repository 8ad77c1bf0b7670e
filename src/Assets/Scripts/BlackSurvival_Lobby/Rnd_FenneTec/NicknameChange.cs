/*
 * Runs the paid nickname change. It shows a popup with the price, checks gems and local rules on
 * confirm, asks the server whether the name exists, confirms with the user and sends the purchase.
 * Most failure paths call OnClickShowNickNamePopUp again, so the user returns to the input popup
 * until the change succeeds or is cancelled. The class is not a component, so the parent
 * MonoBehaviour hosts its coroutines.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Neptune.Http;
using BlackSurvival;
using BlackSurvival.Model;

public class NicknameChange
{
    /// <summary>
    /// Coroutines of this flow are started on this object, so they run only while it is alive and
    /// active.
    /// </summary>
    private MonoBehaviour parent;

    public NicknameChange(MonoBehaviour parent)
    {
        this.parent = parent;
    }

    /// <summary>
    /// 닉네임 변경 팝업
    /// </summary>
    public void OnClickShowNickNamePopUp()
    {
        var nickNameProductName = ProductName.NICKNAME_CHANGE;
        var nickNameProductId = AcProductConfig.GetProductId(nickNameProductName);
        var nickNameProduct = GameDB.product.Find(nickNameProductId);
        // The price is floored to a whole number, e.g. 99.9 shows as 99.
        int salePrice = Mathf.FloorToInt(nickNameProduct.price);
        // An active promotion replaces the list price with its sale price, floored the same way.
        if (AcSingleton<AcProductManager>.Instance.IsExistPromotion(nickNameProduct.productId))
        {
            salePrice = Mathf.FloorToInt(AcSingleton<AcProductManager>.Instance.GetPromotion(nickNameProduct.productId).getSalePrice(nickNameProduct));
        }

        AcLogger.Debug("{0} {1} {2}", nickNameProduct.productId, nickNameProduct.price, nickNameProduct.purchaseMethod);

        // The confirm button calls OnClickNickNameChange with the product captured here.
        PopUpControl.inst.NicknameChangePopup(UIInput.KeyboardType.Default,
            LocalizationDB.Dynamic("닉네임 변경"), LocalizationDB.Dynamic("변경할 이름을 입력해주세요."), salePrice, nickNameProduct.purchaseMethod,
            AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI_4th), AcProductConfig.GetSpriteName(nickNameProductName), "확인", false,
            new EventDelegate.Callback(() => OnClickNickNameChange(nickNameProduct)));
    }

    /// <summary>
    /// 닉네임 변경
    /// </summary>
    public void OnClickNickNameChange(Product product)
    {
        // Nothing happens while matchmaking is waiting.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting())
            return;

        // The typed name is read from the popup's input field.
        var nickName = PopUpControl.inst.GetInputValue();

        if (product == null)
        {
            AcLogger.LogError("[Lobby_Tab_Shop_Items] nickName product is null");
            return;
        }

        // Gems are checked before the name itself, so a short balance never reaches validation or
        // the server.
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.gem < product.price)
        {
            PopUpControl.inst.CustomSimplePopup(ButtonCountType.TWO, PopupTitleType.DEFAULT, LocalizationDB.Dynamic("알림"),
                LocalizationDB.Dynamic("보석부족"), "구매하기", "취소",
                new EventDelegate.Callback(() => 
                {
                    // Every open popup is closed before switching to the in-app purchase part of
                    // the shop.
                    if (Lobby_Panel<BigPopupControl>.inst.IsOpened())
                        Lobby_Panel<BigPopupControl>.inst.close();

                    AcSingleton<LobbyPanelManager>.Instance.closeAllPopupPanel();
                    AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
                }));

        }
        else
        {
            // If a rule fails, dismissing the error reopens the change popup.
            if (NicknameCheck.IsException(nickName, new EventDelegate.Callback(OnClickShowNickNamePopUp)))
                return;

            // A name equal to the current one is rejected locally without a server call; Equals is
            // case-sensitive.
            if (nickName.Equals(AcSingleton<AcPlayerInfo>.Instance.p_user.nickname))
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용하고 있는 닉네임입니다.", "존재하는 닉네임",
                    AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                    (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        OnClickShowNickNamePopUp();
                    });
                return;
            }

            parent.StartCoroutine(CheckExistNickName(nickName));
        }
    }

    /// <summary>
    /// Shows the loading indicator, waits for the existence check and hides the indicator before
    /// showing either result message.
    /// </summary>
    IEnumerator CheckExistNickName(string name)
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        // The using block disposes the request once the result has been processed.
        using (var req = UserApi.checkExistNickName(name))
        {
            yield return parent.StartCoroutine(req);
            var res = ApiRequestHandler.Process<UserApi.ExistNickNameResult>(req);

            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            // A null result from Process is treated as the name being taken, whatever the cause.
            if (res == null)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("사용하고 있는 닉네임입니다.", "존재하는 닉네임",
                    AcE_MESSAGE_BOX_TYPE.ERROR_OK, 
                    (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        OnClickShowNickNamePopUp();
                    });
            }
            else
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                    Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(은)는 사용 가능한 닉네임입니다. 변경할까요?", name)),
                    LocalizationDB.Dynamic("닉네임 변경 확인"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                    (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                    {
                        // Only OK continues to the purchase; cancel ends the flow without
                        // reopening the popup.
                        if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.MBC_OK)
                        {
                            BuyNickName(name);
                        }
                    });
            }
        }
    }

    /// <summary>
    /// 닉네임 변경 실행 (서버)
    /// </summary>
    /// <param name="name"></param>
    public void BuyNickName(string name)
    {
        // Sends the change request. The RACK_OF_BEARPOINT error is shown as a duplicate name and
        // reopens the popup; other errors show nothing here.
        RequestDelegate.request<UserApi.NicknameModifyResult>(UserApi.modifyShopNickName(name), delegate (RequestDelegateError err, UserApi.NicknameModifyResult res)
        {
           if (err != null)
           {
                if (err.errorType == ErrorType.RACK_OF_BEARPOINT)
                {
                    var message = LocalizationDB.Dynamic("닉네임이 이미 존재합니다.");

                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(message, LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK,
                        (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                        {
                            OnClickShowNickNamePopUp();
                        });

                    AcLogger.LogError(err.message);
                    return;
                }
           }
           else
           {
               // 성공 
               AcSingleton<AcPlayerInfo>.Instance.p_user.nickname = res.nickname;
               // The nickname stored locally is the one the server returned, not the typed text.
               AcSingleton<AcPlayerInfo>.Instance.UpdateUserData();

               AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("닉네임 변경 성공", AcE_MESSAGE_BOX_TYPE.OK);
           }                        
        });
    }
};
