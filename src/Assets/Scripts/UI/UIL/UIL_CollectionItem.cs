/*
 * Scroll-view row for one AcCollectionItemInfo. It shows a texture thumbnail for announce and
 * thumbnail-resource goods and an atlas sprite otherwise, scaled to fit the size captured at init.
 * It links itself and the info to each other. A click stops the current voice, plays a voice or
 * announce preview, and tells the collection scene, reached through AcUIManager, to select this
 * row. SetSelected toggles the highlight child.
 */
using BlackSurvival.Model;
using BlackSurvival.Resource;


using UnityEngine;

public class AcUIL_CollectionItem : AcUIScrollViewItem {
    #region Property

    /// <summary>
    /// Null until the first SetData with an AcCollectionItemInfo; OnClickItem and the scene's
    /// OnSelectItem read it.
    /// </summary>
    public AcCollectionItemInfo p_bindItemInfo { get; private set; }

    #endregion // Property

    #region Local Variables

    //아이템 아이콘
    private UISprite _itemSprite;
    private UITexture _itemTexture;

    //아이템 타입 아이콘
    private UISprite _typeIconSprite;

    private UILabel   _descLabel;
    private GameObject _selected;

    /// <summary>
    /// Sprite size as laid out before any sprite is assigned, captured once in _Init and used as
    /// the box that every icon is fitted into.
    /// </summary>
    private Vector2 _defaultLocalSize;

    #endregion // Local Variables
    #region AcUIScrollViewItem

    protected override void _Init() {
        AcGameObject.FindComponent(gameObject, "Sprite_Item", ref _itemSprite);
        AcGameObject.FindComponent(gameObject, "Texture_Item", ref _itemTexture);
        AcGameObject.FindComponent(gameObject, "Sprite_TypeIcon", ref _typeIconSprite);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        AcUIButton.EventClick(gameObject, () => OnClickItem(), AcE_SOUND_FX_TYPE.UI_BTN);
        _selected = AcGameObject.FindChild(gameObject, "Selected");
        _defaultLocalSize = _itemSprite.localSize;
    }

    #endregion // AcUIScrollViewItem

    /// <summary>
    /// Resets the type icon and highlight before each bind so that nothing from a previous entry
    /// carries over.
    /// </summary>
    private void Clear() {
        _typeIconSprite.gameObject.SetActive(false);
        _selected.gameObject.SetActive(false);
    }

    /// <summary>
    /// Data of any other type leaves the row cleared and p_bindItemInfo unchanged. The sprite is
    /// hidden first, and SetDimensions then shows whichever widget fits the case. The highlight is
    /// restored from isSelected, and the two-way link lets the scene reach this row through
    /// bindItem.
    /// </summary>
    public override void SetData(object data) {
        Clear();

        if (data is AcCollectionItemInfo item) {
            _itemSprite.gameObject.SetActive(false);
            _descLabel.text = item.invenGoods.GetAmountText();

            switch (item.invenGoods.goodsType) {
                case GoodsType.ANNOUNCE:
                    AcAnnounceGoodsResource announceResource = item.invenGoods.ResourceMeta<AcAnnounceGoodsResource>();
                    _itemTexture.mainTexture = announceResource.GetThumTexture();
                    SetDimensions(false);
                    break;

                case GoodsType.LANTERN:
                case GoodsType.CHARACTER_VOICE:
                case GoodsType.EMOTICON:
                case GoodsType.BGM:
                case GoodsType.EXPERIENCE_SKIN:
                case GoodsType.MONOLOGUE:
                    AcThumbnailGoodsResource thumbnailResource = item.invenGoods.ResourceMeta<AcThumbnailGoodsResource>();
                    _itemTexture.mainTexture = thumbnailResource.GetThumTexture();
                    SetDimensions(false);
                    // Only voice packs and monologues end up showing a type icon; the other types
                    // here hide it again.
                    SetItemTypeIcon(item.invenGoods.goodsType);
                    break;

                default:
                    _itemSprite.atlas = item.invenGoods.GetSpriteAtlas();
                    _itemSprite.spriteName = item.invenGoods.GetSpriteName();
                    SetDimensions(true);
                    break;
            }

            SetSelected(item.isSelected);

            p_bindItemInfo = item;
            item.bindItem = this;
        }
    }

    /// <summary>
    /// MakePixelPerfect restores the native size, then the longer side is scaled to the default
    /// box, keeping the aspect ratio. For example, a 100x100 box and a 200x100 image give ratio
    /// 100/200 = 0.5, so the result is 100x50. Square images use the y branch, and results are
    /// floored.
    /// </summary>
    private void SetDimensions(bool isSprite) {
        _itemSprite.gameObject.SetActive(isSprite);
        _itemTexture.gameObject.SetActive(!isSprite);

        float ratio;
        if (isSprite) {
            _itemSprite.MakePixelPerfect();
            ratio = _itemSprite.localSize.x > _itemSprite.localSize.y ? _defaultLocalSize.x / _itemSprite.localSize.x : _defaultLocalSize.y / _itemSprite.localSize.y;
            _itemSprite.SetDimensions(Mathf.FloorToInt(_itemSprite.localSize.x * ratio), Mathf.FloorToInt(_itemSprite.localSize.y * ratio));
        } else {
            _itemTexture.MakePixelPerfect();
            ratio = _itemTexture.localSize.x > _itemTexture.localSize.y ? _defaultLocalSize.x / _itemTexture.localSize.x : _defaultLocalSize.y / _itemTexture.localSize.y;
            _itemTexture.SetDimensions(Mathf.FloorToInt(_itemTexture.localSize.x * ratio), Mathf.FloorToInt(_itemTexture.localSize.y * ratio));
        }
    }
    
    private void SetItemTypeIcon(GoodsType goodsType) {
        _typeIconSprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI);
        _typeIconSprite.gameObject.SetActive(true);

        switch(goodsType) {
            case GoodsType.CHARACTER_VOICE: _typeIconSprite.spriteName = "Lobby_Icon_Voicepack"; break;
            case GoodsType.MONOLOGUE: _typeIconSprite.spriteName = "Lobby_Icon_Monologue"; break;
            default: _typeIconSprite.gameObject.SetActive(false); break;
        }
    }

    /// <summary>
    /// Nothing happens, selection included, if there is no sound manager. Both preview helpers run,
    /// and each acts only on its own goods types.
    /// </summary>
    private void OnClickItem() {
        if (AcSingleton<AcSoundManager>.Instance != null) {
            PlayCharacterSound(p_bindItemInfo.invenGoods.goodsType, p_bindItemInfo.invenGoods.subType);
            PlayAnnounceSound(p_bindItemInfo.invenGoods.goodsType, p_bindItemInfo.invenGoods.subType);

            AcSingleton<AcUIManager>.Instance.p_collectionUI.OnSelectItem(this);
        }
    }

    /// <summary>
    /// Stops the current voice for every click, so even a non-voice item silences the previous
    /// preview. An unknown voice subtype plays nothing.
    /// </summary>
    private void PlayCharacterSound(GoodsType goodsType, string subType) {
        AcSingleton<AcSoundManager>.Instance.StopVoice();
        if(goodsType == GoodsType.CHARACTER_VOICE) {
            CharacterVoiceType type = GameDB.product.FindCharacterVoice(subType);
            if (type != null) {
                CharacterClassData data = GameDB.character.FindClassDataBySkinType(type.p_skinCode);
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, data.characterNum, AcE_CHARACTER_SITUATION.SELECT, type.p_soundName);
            }
        }
    }

    /// <summary>
    /// Announces and monologues share the AnnounceType lookup and lobby playback; all other types,
    /// or an unknown subtype, return without playing.
    /// </summary>
    private void PlayAnnounceSound(GoodsType goodsType, string subType) {
        AnnounceType type = null;
        if(goodsType == GoodsType.ANNOUNCE) {
            type = GameDB.product.FindAnnounce(subType);
        }else if(goodsType == GoodsType.MONOLOGUE) {
            type = GameDB.product.FindMonologue(subType);
        }

        if (type == null) {
            return;
        }
        AcSingleton<AcSoundManager>.Instance.PlayLobbyAnnounce(type, AcE_ANNOUNCE_VOICE_TYPE.alarm_game_select);
    }

    /// <summary>
    /// Sets the highlight child active only when the requested state differs from the current one.
    /// </summary>
    public void SetSelected(bool isSelected) {
        if (_selected.activeSelf != isSelected) {
            _selected.SetActive(isSelected);
        }
    }
}
