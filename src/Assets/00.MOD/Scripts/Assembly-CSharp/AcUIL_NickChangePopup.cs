/*
 * Runs a paid nickname change bound to a shop Product. _SetData shows the price, using the
 * promotion's sale price when one exists. Confirm first checks the gem balance and then the local
 * name rules in AcNickCheckManager. If both pass, it checks with the server that the name is free,
 * asks the user to confirm, and sends the purchase request. Several failure messages reopen the
 * popup by calling SetData with the same product. Reset clears the labels on close and after a
 * successful change.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_NickChangePopup : AcUIPopup
{
	private UILabel _textLabel;

	private UIInput _nameInput;

	private UITable _priceTable;

	private UILabel _priceLabel;

	/// <summary>
	/// Set by _SetData and reused by the retry callbacks, so a failed attempt reopens the popup
	/// with the same product and price.
	/// </summary>
	private Product _bindProduct;

	private void Awake()
	{
		AcGameObject.FindComponent(base.gameObject, "TextLabel", out _textLabel);
		AcGameObject.FindComponent(base.gameObject, "NameInput", out _nameInput);
		AcGameObject.FindComponent(base.gameObject, "PriceTable", out _priceTable);
		AcGameObject.FindComponent(_priceTable.gameObject, "PriceLabel", out _priceLabel);
		AcUIButton.EventClick(base.gameObject, "ConfirmButton", OnClickButton);
		AcUIButton.EventClick(base.gameObject, "Button_Close", OnClickCloseButton);
	}

	private void Reset()
	{
		_textLabel.text = string.Empty;
		_priceLabel.text = string.Empty;
	}

	protected override void _SetData(object data)
	{
		if (data is Product product)
		{
			_bindProduct = product;
			_textLabel.text = LocalizationDB.Dynamic("변경할 이름을 입력해주세요.");
			_nameInput.value = string.Empty;
			// The displayed price is floored, e.g. 99.9 shows as 99. With a promotion, the floored
			// sale price replaces it.
			int num = Mathf.FloorToInt(product.price);
			if (AcSingleton<AcProductManager>.Instance.IsExistPromotion(product.productId))
			{
				num = Mathf.FloorToInt(AcSingleton<AcProductManager>.Instance.GetPromotion(product.productId).getSalePrice(product));
			}
			_priceLabel.text = num.ToString();
			base.gameObject.SetActive(value: true);
			_priceTable.Reposition();
		}
	}

	private void OnClickButton()
	{
		if (_bindProduct == null)
		{
			AcLogger.LogError("[AcUIL_NickChange_Popup.OnClickButton] _bindProduct is Null");
			return;
		}
		// When gems are short, OK on the message jumps to the shop's purchase page. The popup
		// closes whichever button is pressed.
		if (AcSingleton<AcPlayerInfo>.Instance.p_user.gem < _bindProduct.price)
		{
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("보석부족"), LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("구매하기"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.YES_NO, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
			{
				if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Shop, AcE_UI_PART.L_Shop_IAP);
				}
			});
			Close();
		}
		else
		{
			string nickName = _nameInput.value;
			// IsException returns a pair of message keys. If either is non-empty, the name is
			// rejected locally, the pair is shown as the message, and OK rebinds the product so
			// the user can retry.
			var (text, text2) = AcSingleton<AcNickCheckManager>.Instance.IsException(nickName);
			if (!string.IsNullOrEmpty(text) || !string.IsNullOrEmpty(text2))
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(text, text2, AcE_MESSAGE_BOX_TYPE.OK, delegate
				{
					SetData(_bindProduct);
				});
				Close();
			}
			else
			{
				StartCoroutine(CheckExistNickName(nickName));
			}
		}
	}

	private IEnumerator CheckExistNickName(string hopeNick)
	{
		// The loading overlay stays up while the request is pending and is hidden before any
		// result message appears.
		AcSingleton<AcUIManager>.Instance.p_loading.Show(active: true);
		using (Neptune.Http.HttpRequest req = UserApi.checkExistNickName(hopeNick))
		{
			// Waits for the HTTP request coroutine to finish; the using block disposes the request
			// afterwards.
			yield return StartCoroutine(req);
			UserApi.ExistNickNameResult res = ApiRequestHandler.Process<UserApi.ExistNickNameResult>(req);
			AcSingleton<AcUIManager>.Instance.p_loading.Show(active: false);
			// A null result from Process is treated as the name already being taken.
			if (res == null)
			{
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("사용하고 있는 닉네임입니다."), LocalizationDB.Dynamic("존재하는 닉네임"), AcE_MESSAGE_BOX_TYPE.OK, delegate
				{
					SetData(_bindProduct);
				});
				yield break;
			}
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(은)는 사용 가능한 닉네임입니다. 변경할까요?", hopeNick)), LocalizationDB.Dynamic("닉네임 변경 확인"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE type)
			{
				// Only OK continues to the purchase request.
				if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
				{
					BuyNickName(hopeNick);
				}
			});
		}
	}

	private void BuyNickName(string hopeNick)
	{
		RequestDelegate.request(UserApi.modifyShopNickName(hopeNick), delegate(RequestDelegateError err, UserApi.NicknameModifyResult res)
		{
			if (err != null)
			{
				// Only this error type reopens the popup through SetData, but every error is
				// logged.
				if (err.errorType == ErrorType.RACK_OF_BEARPOINT)
				{
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("알림"), LocalizationDB.Dynamic("닉네임이 이미 존재합니다."), AcE_MESSAGE_BOX_TYPE.OK, delegate
					{
						SetData(_bindProduct);
					});
				}
				AcLogger.LogError("[AcUIG_MessageBox_Nickname.BuyNickName]" + err.message);
			}
			else
			{
				// Stores the nickname the server returned. The profile part is refreshed only when
				// it is the screen currently open.
				AcSingleton<AcPlayerInfo>.Instance.p_user.nickname = res.nickname;
				AcSingleton<AcPlayerInfo>.Instance.UpdateUserData();
				if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Profile && AcSingleton<AcUIManager>.Instance.p_curUIPart == AcE_UI_PART.L_Profile_Profile)
				{
					AcSingleton<AcUIManager>.Instance.p_profileUI.p_partProfile.UpdateNickname();
				}
				AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("닉네임 변경 성공"), AcE_MESSAGE_BOX_TYPE.OK);
				Reset();
				Close();
			}
		});
	}

	protected override void _Close()
	{
		// Clears the labels so stale text does not show on the next open.
		Reset();
	}

	private void OnClickCloseButton()
	{
		Close();
	}
}
