/*
 * Shows one tournament shop product in a scroll list row and opens a purchase popup when it is
 * clicked. _Init caches the child objects once, and SetData then stores the product, resets every
 * section through Clear, and shows either the owned marker or the price. It then turns on the
 * section that matches the goods type: monologue, researcher title, offline, or skin. After a
 * purchase, the popup callback runs SetData again with the same product, so the row re-checks
 * ownership.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_TournamentShop_Item : AcUIScrollViewItem
{
	private GameObject _skinObj;
	private UITexture _skinTexture;
	private GameObject _skinLiveTagSpriteObj;
	private UISprite _skinGradeBgSprite;
	private UISprite _skinGradeLineSprite;
	private UILabel _nameLabel;

	private GameObject _haveLabelObj;

	private GameObject _tpObj;
	private UILabel _tpLabel;

	private GameObject _subGoodsObj;
	private UISprite _subGoodsIconSprite;
	private UISprite _subGoodsNameSprite;

	private GameObject _monologueObj;
	private UITexture _monologueChatacterTexture;

	private GameObject _offlineGoodsObj;

	private Product _product;

	/// <summary>
	/// Must run before SetData, Clear or a click, since they all use these cached references.
	/// "Skin" is looked up first because the live tag and grade sprites are searched under it.
	/// </summary>
	protected override void _Init()
	{
		_skinObj = AcGameObject.FindChild(gameObject, "Skin");

		AcGameObject.FindComponent(gameObject, "Texture_Goods", ref _skinTexture);
		AcGameObject.FindComponent(gameObject, "Label_GoodsName", ref _nameLabel);

		_skinLiveTagSpriteObj = AcGameObject.FindChild(_skinObj, "Sprite_LiveTag");
		AcGameObject.FindComponent(_skinObj, "Sprite_Bg_SkinGrade", ref _skinGradeBgSprite);
		AcGameObject.FindComponent(_skinObj, "Sprite_Bg_SkinGrade_Line", ref _skinGradeLineSprite);

		_haveLabelObj = AcGameObject.FindChild(gameObject, "Label_Have");
		AcSingleton<AcUIManager>.Instance.SetUILabel(_haveLabelObj, "Label_Have", "보유중");

		_tpObj = AcGameObject.FindChild(gameObject, "TP");
		AcGameObject.FindComponent(_tpObj, "Label_TP", ref _tpLabel);

		_subGoodsObj = AcGameObject.FindChild(gameObject, "SubGoods");
		AcGameObject.FindComponent(_subGoodsObj, "Sprite_Title", ref _subGoodsIconSprite);
		AcGameObject.FindComponent(_subGoodsObj, "Sprite_TitleLabel", ref _subGoodsNameSprite);

		_monologueObj = AcGameObject.FindChild(gameObject, "Monologue");
		AcGameObject.FindComponent(_monologueObj, "Character", ref _monologueChatacterTexture);

		_offlineGoodsObj = AcGameObject.FindChild(gameObject, "OfflineGoods");

		AcUIButton.EventClick(gameObject, name, new Callback(OnClick_Btn), AcE_SOUND_FX_TYPE.UI_BTN);
	}

	public override void SetData(object data)
	{
		// Null or non-Product data keeps the previously stored product, so the row is redrawn with
		// it.
		if (data is Product)
			_product = data as Product;

		// Clearing comes before the null check, so a row with no product is left blank rather than
		// showing stale content.
		Clear();

		if (_product == null)
			return;
		
		_nameLabel.text = _product.goods.GetName();

		// Owned goods show only the owned marker. Unowned goods show only the price, written with
		// price.ToString().
		if (IsHaveGoods(_product.goods))
		{
			_haveLabelObj.SetActive(true);
		}
		else
		{
			_tpObj.SetActive(true);
			_tpLabel.text = _product.price.ToString();
		}

		if (_product.goods.goodsType == GoodsType.MONOLOGUE)
		{
			_monologueObj.SetActive(true);

			MonologueType monologueType = GameDB.product.FindMonologue(_product.goods.subType);
			if (monologueType != null)
			{
				_monologueChatacterTexture.mainTexture = GameDB.character.GetProfileSprite(monologueType.p_characterSkinType);
			}
			else
			{
				// Clearing the texture stops a reused row from keeping the previous character's
				// picture when no monologue entry is found.
				_monologueChatacterTexture.mainTexture = null;
			}
		}
		else if (_product.goods.goodsType == GoodsType.RESEARCHER_TITLE)
		{
			ResearcherTitleType type = GameDB.product.FindResearcherTitle(_product.goods.subType);
			// The title is shown only when an entry exists and its code is positive. Otherwise the
			// sub-goods section stays hidden by Clear.
			if (type != null && type.p_code > 0)
			{
				_subGoodsObj.SetActive(true);

				_subGoodsIconSprite.spriteName = type.p_texture;
				_subGoodsNameSprite.spriteName = type.GetTitleLabelSpriteName();
				_subGoodsNameSprite.enabled = true;
			}
		}
		else if (_product.goods.goodsType == GoodsType.OFFLINE)
		{
			_offlineGoodsObj.SetActive(true);
		}
		else
		{
			// The skin section is turned on for every remaining goods type. Its texture and grade
			// are filled only for the two skin types.
			_skinObj.SetActive(true);
			switch (_product.goods.goodsType)
			{
			case GoodsType.CHARACTER_SKIN:
			case GoodsType.LIVE2D_SKIN:
				// subType holds the skin type as a numeric string. int.Parse throws if it is not a
				// number.
				_skinTexture.mainTexture = GameDB.character.GetSkinTexture(int.Parse(_product.goods.subType));
				_skinLiveTagSpriteObj.gameObject.SetActive(_product.goods.goodsType == GoodsType.LIVE2D_SKIN);
				UpdateSkinGradeSprite();
				break;
			}
		}
	}

	/// <summary>
	/// Skins are matched by comparing the skin type's string form with subType. Other goods count
	/// as owned when the inventory returns an entry for that type and subType.
	/// </summary>
	private bool IsHaveGoods(Goods goods)
	{
		switch (goods.goodsType)
		{
		case GoodsType.CHARACTER_SKIN:
			{
				CharacterSkin characterSkin = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Find(x => x.characterSkinType.ToString() == goods.subType);
				return characterSkin != null && characterSkin.owned;
			}
		case GoodsType.LIVE2D_SKIN:
			{
				CharacterSkin characterSkin = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Find(x => x.characterSkinType.ToString() == goods.subType);
				// A Live2D product counts as owned only when the skin is owned and its Live2D is
				// active. Owning the base skin alone still shows the price.
				return characterSkin != null && characterSkin.owned && characterSkin.activeLive2D;
			}
		default:
			{
				return AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(goods.goodsType, goods.subType) != null;
			}
		}
	}

	private void UpdateSkinGradeSprite()
	{
		bool isLive2D = _product.goods.goodsType == GoodsType.LIVE2D_SKIN;

		// The background and line sprites are shown or hidden together, and only above common
		// grade. Their sprite names are set only when they are shown.
		bool overCommon = GameDB.character.IsSkinGradeOverCommon(_product.goods.GetIntSubType(), isLive2D);
		_skinGradeBgSprite.gameObject.SetActive(overCommon);
		_skinGradeLineSprite.gameObject.SetActive(overCommon);

		if (overCommon)
		{
			_skinGradeBgSprite.spriteName = GameDB.character.GetSkinGradeBgSprite(_product.goods.GetIntSubType(), isLive2D);
			_skinGradeLineSprite.spriteName = GameDB.character.GetSkinGradeLineSprite(_product.goods.GetIntSubType(), isLive2D);
		}
	}

	private void Clear()
	{
		_nameLabel.text = string.Empty;

		_haveLabelObj.SetActive(false);

		_tpObj.SetActive(false);
		_tpLabel.text = string.Empty;

		_skinObj.SetActive(false);
		_subGoodsObj.SetActive(false);
		_monologueObj.SetActive(false);
		_offlineGoodsObj.SetActive(false);
	}

	private void OnClick_Btn()
	{
		// Goods types outside these five ignore the click.
		switch (_product.goods.goodsType)
		{
		case GoodsType.CHARACTER_SKIN:
		case GoodsType.LIVE2D_SKIN:
		case GoodsType.MONOLOGUE:
		case GoodsType.RESEARCHER_TITLE:
		case GoodsType.OFFLINE:
			{
				AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData() { product = _product, purchasedCallback = (res) => SetData(_product) });
				break;
			}
		}
	}
}
