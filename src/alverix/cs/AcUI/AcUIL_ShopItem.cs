/*
 * Renders a single shop card: the product image as either an atlas sprite or a texture, plus name,
 * description, price with a currency icon, several tags, a fade overlay and a lock text. _Init
 * looks up every child widget by name and ends with Clear, which resets all of them. Each Render
 * method also starts with Clear, so a pooled card carries nothing over from its previous product.
 * The build manager calls the Render methods and then the tag, discount and lock setters.
 * _isActiveLock links SetActiveLock with SetPriceLabel and SetDiscount.
 */
using BlackSurvival.Model;
using System;
using UnityEngine;

public class AcUIL_ShopItem : AcUIScrollViewItem
{
	protected UITexture _productTexture;

	protected UISprite _productSprite;

	protected GameObject _voiceTicket;

	protected UITexture _voiceCharacterTexture;

	protected UILabel _goodsName;

	protected UILabel _goodsDesc;

	protected GameObject _bpTag;

	protected UITable _priceTable;

	protected UISprite _assetIconSprite;

	protected UILabel _priceLabel;

	protected GameObject _discount;

	protected UILabel _discountLabel;

	protected GameObject _valueTag;

	protected UILabel _valueTagLabel;

	protected GameObject saleTag;

	protected GameObject _live2dTag;

	protected GameObject _newTag;

	protected GameObject _fadeLock;

	protected UILabel _fadeLockLabel;

	protected UILabel _notLabel;

	private UISprite _skinGradeBgSprite;

	private UISprite _skinGradeLineSprite;

	protected bool _isActiveLock;

	/// <summary>
	/// Child names must match the prefab, and every lookup must succeed before Clear, which touches
	/// each reference found here.
	/// </summary>
	protected override void _Init()
	{
		AcGameObject.FindComponent(base.gameObject, "Texture_Goods", ref _productTexture);
		AcGameObject.FindComponent(base.gameObject, "Sprite_Goods", ref _productSprite);
		AcGameObject.FindComponent(base.gameObject, "Label_GoodsName", ref _goodsName);
		AcGameObject.FindComponent(base.gameObject, "Label_Goods", ref _goodsDesc);
		GameObject gameObject = AcGameObject.FindChild(base.gameObject, "PriceCondition");
		AcGameObject.FindComponent(gameObject, "Table_Price", ref _priceTable);
		AcGameObject.FindComponent(_priceTable.gameObject, "Sprite_Asset", ref _assetIconSprite);
		AcGameObject.FindComponent(_priceTable.gameObject, "Label_Price", ref _priceLabel);
		_discount = AcGameObject.FindChild(gameObject, "Discount");
		AcGameObject.FindComponent(_discount, "Label_Discount", ref _discountLabel);
		_voiceTicket = AcGameObject.FindChild(base.gameObject, "Texture_VoiceTicket");
		AcGameObject.FindComponent(base.gameObject, "Texture_Character", ref _voiceCharacterTexture);
		_fadeLock = AcGameObject.FindChild(base.gameObject, "FadeLock");
		AcGameObject.FindComponent(_fadeLock.gameObject, "Label_FadeLock", ref _fadeLockLabel);
		_bpTag = AcGameObject.FindChild(base.gameObject, "BP");
		_live2dTag = AcGameObject.FindChild(base.gameObject, "Sprite_Live2d");
		_newTag = AcGameObject.FindChild(base.gameObject, "Sprite_New");
		_valueTag = AcGameObject.FindChild(base.gameObject, "Value");
		AcGameObject.FindComponent(_valueTag.gameObject, "Label_Value", ref _valueTagLabel);
		saleTag = AcGameObject.FindChild(base.gameObject, "Sprite_Sale");
		AcGameObject.FindComponent(base.gameObject, "Label_Not_Img", ref _notLabel);
		// Gives this card the nearest UIScrollView above it as its scroll view.
		GetComponent<AcUIL_ShopItem>().scrollView = NGUITools.FindInParents<UIScrollView>(base.transform);
		AcGameObject.FindComponent(base.gameObject, "Sprite_Bg_SkinGrade", ref _skinGradeBgSprite);
		AcGameObject.FindComponent(base.gameObject, "Sprite_Bg_SkinGrade_Line", ref _skinGradeLineSprite);
		Clear();
	}

	/// <summary>
	/// Also clears the lock flag, so a lock set for the previous product does not hide this
	/// product's price.
	/// </summary>
	public void Clear()
	{
		_goodsName.text = string.Empty;
		_goodsDesc.text = string.Empty;
		_discount.SetActive(value: false);
		_voiceTicket.gameObject.SetActive(value: false);
		_bpTag.SetActive(value: false);
		_valueTag.SetActive(value: false);
		_valueTagLabel.text = string.Empty;
		saleTag.SetActive(value: false);
		_live2dTag.gameObject.SetActive(value: false);
		_newTag.SetActive(value: false);
		SetSaleTag(isVisible: false);
		SetFade(isFade: false);
		// Undoes the 4-unit x shift that RenderCharacterSkinItem applies for skin images.
		_productTexture.transform.localPosition = Vector3.zero;
		_notLabel.text = string.Empty;
		_skinGradeBgSprite.gameObject.SetActive(value: false);
		_skinGradeLineSprite.gameObject.SetActive(value: false);
		_isActiveLock = false;
	}

	public override void SetData(object data)
	{
		// Data that is neither a CharacterSkin nor a Product leaves the card as Init left it.
		Init();
		switch (data)
		{
		case CharacterSkin skin:
			AcSingleton<AcShopItemBuildManager>.Instance.RenderSkin(this, skin);
			break;
		case Product product:
			AcSingleton<AcShopItemBuildManager>.Instance.RenderVoicePack(this, product);
			break;
		}
	}

	public void RenderItem(string itemName, UIAtlas atlas, string itemSprite, string itemDesc, string price, string assetIcon, bool isPurchased)
	{
		Clear();
		SetSprite(itemSprite, atlas);
		SetPriceLabel(price, assetIcon);
		_goodsName.text = itemName;
		_goodsDesc.text = itemDesc;
		// Purchased items get the fade overlay and a grayscale texture, and the fade label stays
		// empty.
		SetFade(isPurchased);
		_productTexture.GrayScale(isPurchased);
	}

	public void RenderCharacterSkinItem(string skinName, Texture2D texture, string price, string assetIcon, CharacterSkinData.AcE_GRADE skinGrade, Rect skinRect = default)
	{
		Clear();
		_productTexture.transform.localPosition = new Vector3(4f, 0f, 0f);
		SetTexture(texture);
		SetPriceLabel(price, assetIcon);
		SetRect(skinRect);
		_goodsName.text = skinName;
		SetSkinGradeSprite(skinGrade);
	}

	public void RenderVoicePackItem(string packName, Texture2D texture, string price, string assetIcon)
	{
		Clear();
		SetPriceLabel(price, assetIcon);
		SetVoiceTicket(texture, isVisible: true);
		_goodsName.text = packName;
	}

	public void RenderPotentialItem(string potentialName, UIAtlas atlas, string itemSprite, string itemDesc, string bottomLabel, string assetIcon)
	{
		Clear();
		SetSprite(itemSprite, atlas);
		SetPriceLabel(bottomLabel, assetIcon);
		_goodsName.text = potentialName;
		_goodsDesc.text = itemDesc;
	}

	/// <summary>
	/// The sprite and the texture share the image slot. Showing a sprite clears and hides the
	/// texture, and SetTexture does the reverse.
	/// </summary>
	protected void SetSprite(string spriteName, UIAtlas atlas)
	{
		if (_productTexture.mainTexture != null)
		{
			_productTexture.mainTexture = null;
			_productTexture.gameObject.SetActive(value: false);
		}
		if (!_productSprite.gameObject.activeSelf)
		{
			_productSprite.gameObject.SetActive(value: true);
		}
		_productSprite.atlas = atlas;
		_productSprite.spriteName = spriteName;
	}

	protected void SetTexture(Texture2D texture)
	{
		_productSprite.gameObject.SetActive(value: false);
		if (!_productTexture.gameObject.activeSelf)
		{
			_productTexture.gameObject.SetActive(value: true);
		}
		_productTexture.mainTexture = texture;
	}

	/// <summary>
	/// The product texture is emptied and then left active without a texture. The character image
	/// goes into the separate voice widget when that widget exists.
	/// </summary>
	private void SetVoiceTicket(Texture2D characterTexture, bool isVisible)
	{
		if (_productTexture.mainTexture != null)
		{
			_productTexture.mainTexture = null;
			_productTexture.gameObject.SetActive(value: false);
		}
		if (!_productTexture.gameObject.activeSelf)
		{
			_productTexture.gameObject.SetActive(value: true);
		}
		if (_voiceCharacterTexture != null)
		{
			_voiceCharacterTexture.mainTexture = characterTexture;
		}
		_voiceTicket.gameObject.SetActive(isVisible);
	}

	/// <summary>
	/// Only x and y come from skinRect; the current uvRect width and height are kept. A default
	/// Rect leaves the UVs unchanged, but the texture is still marked changed so NGUI redraws it.
	/// </summary>
	private void SetRect(Rect skinRect = default)
	{
		if (_productTexture != null && skinRect != default(Rect))
		{
			Rect uvRect = new Rect(skinRect.x, skinRect.y, _productTexture.uvRect.width, _productTexture.uvRect.height);
			_productTexture.uvRect = uvRect;
		}
		_productTexture.MarkAsChanged();
	}

	/// <summary>
	/// When _isActiveLock is already set, the price and icon are left as the lock wrote them. A
	/// price of "0", null or empty turns the card into a locked card with a localized text instead
	/// of a price. The flag is cleared on every exit, so it affects only one call, including a lock
	/// set inside this same call.
	/// </summary>
	protected virtual void SetPriceLabel(string priceText, string assetIcon)
	{
		if (!_isActiveLock)
		{
			if (!string.IsNullOrEmpty(assetIcon))
			{
				_assetIconSprite.spriteName = assetIcon;
				_assetIconSprite.gameObject.SetActive(value: true);
			}
			else
			{
				_assetIconSprite.gameObject.SetActive(value: false);
			}
			if (priceText == "0" || string.IsNullOrEmpty(priceText))
			{
				SetActiveLock(LocalizationDB.Dynamic("구매불가"));
			}
			else
			{
				_priceLabel.text = priceText;
			}
			_priceTable.Reposition();
		}
		_isActiveLock = false;
	}

	private void SetSkinGradeSprite(CharacterSkinData.AcE_GRADE skinGrade)
	{
		// DEFAULT and UNKNOWN grades show no grade background or line.
		bool flag = skinGrade != CharacterSkinData.AcE_GRADE.DEFAULT && skinGrade != CharacterSkinData.AcE_GRADE.UNKNOWN;
		_skinGradeBgSprite.gameObject.SetActive(flag);
		_skinGradeLineSprite.gameObject.SetActive(flag);
		if (flag)
		{
			_skinGradeBgSprite.spriteName = GameDB.character.GetSkinGradeBgSprite(skinGrade);
			_skinGradeLineSprite.spriteName = GameDB.character.GetSkinGradeLineSprite(skinGrade);
		}
	}

	public void SetBpTag(bool isVisible)
	{
		if (_bpTag != null)
		{
			_bpTag.SetActive(isVisible);
		}
	}

	public void SetValueTag(string tagLabel)
	{
		_valueTag.SetActive(value: true);
		_valueTagLabel.text = tagLabel;
	}

	public void SetSaleTag(bool isVisible)
	{
		saleTag.SetActive(isVisible);
	}

	public void SetLive2dTag(bool isVisible)
	{
		if (_live2dTag != null)
		{
			_live2dTag.SetActive(isVisible);
		}
	}

	/// <summary>
	/// Must follow SetPriceLabel, because it moves the price already shown into the struck-out
	/// discount label. Example: price "1200" with discountPrice 900 gives discount label
	/// "[s]1200[-]" and price "900". It is skipped while the card is locked.
	/// </summary>
	public void SetDiscount(int discountPrice)
	{
		if (!_isActiveLock)
		{
			if (string.IsNullOrEmpty(discountPrice.ToString()))
			{
				_priceLabel.text = discountPrice.ToString();
				return;
			}
			_discount.SetActive(value: true);
			_discountLabel.text = "[s]" + _priceLabel.text + "[-]";
			_priceLabel.text = discountPrice.ToString();
		}
	}

	public void SetFade(bool isFade, string fadeLabel = null)
	{
		_fadeLock.SetActive(isFade);
		_fadeLockLabel.text = ((fadeLabel != null) ? fadeLabel : string.Empty);
	}

	/// <summary>
	/// Empties the price, icon and tags and shows lockText instead, while the name and description
	/// stay. It sets _isActiveLock so the next SetPriceLabel or SetDiscount leaves the price area
	/// alone.
	/// </summary>
	public void SetActiveLock(string lockText)
	{
		ActiveLockClear();
		_isActiveLock = true;
		_notLabel.text = lockText;
		_assetIconSprite.gameObject.SetActive(value: false);
		_discount.SetActive(value: false);
		_priceTable.Reposition();
	}

	private void ActiveLockClear()
	{
		_priceLabel.text = string.Empty;
		_assetIconSprite.spriteName = string.Empty;
		_valueTag.SetActive(value: false);
		_valueTagLabel.text = string.Empty;
		saleTag.SetActive(value: false);
		_live2dTag.gameObject.SetActive(value: false);
		_newTag.SetActive(value: false);
		SetFade(isFade: false);
	}

	/// <summary>
	/// The callback is wrapped in a delegate and registered under this card's object name with the
	/// UI button sound.
	/// </summary>
	public void SetOnClickEvent(Action callback)
	{
		AcUIButton.EventClick(base.gameObject, base.name, delegate
		{
			callback();
		}, AcE_SOUND_FX_TYPE.UI_BTN);
	}
}
