/*
 * Shows the details of one inventory goods entry on the collection screen and lets the player act
 * on it. Init must run first: it caches the child widgets, wires both button click handlers and
 * records the designed icon sizes that SetDimensions later scales into. SetData clears the view
 * and binds the goods. It then fills the icon, name, description, type and amount text, and sets
 * up the interaction and sale buttons from the goods type and activation state. Button clicks read
 * the bound goods: experience tickets are used or sold through confirm dialogs and server
 * requests, and other goods have activation flags changed in the player's inventory list, which is
 * then saved.
 */
using BlackSurvival.Model;
using BlackSurvival.Resource;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_CollectionItemInfoView : MonoBehaviour
{
    private UILabel _typeLabel = null;
    private UISprite _iconSprite = null;
    private UITexture _iconTexture = null;
    private UILabel _nameLabel = null;
    private UILabel _amountLabel = null;
    private UILabel _descLabel = null;
    private UITable _buttonTable = null;
    private AcUIButton _saleButton = null;
    private AcUIButton _interactionButton = null;
    private UILabel _interactionLabel = null;
    private UILabel _saleLabel = null;
    /// <summary>
    /// The goods currently shown: set by SetData, reset to null by Clear, and read by the click
    /// handlers to find the matching inventory entry by goods type and subType.
    /// </summary>
    private InvenGoods _bindInvenGoods = null;
    /// <summary>
    /// Sizes captured in Init from the prefab layout; SetDimensions uses them as the box that each
    /// newly loaded icon is scaled to fit.
    /// </summary>
    private Vector2 _spriteLocalSize = Vector2.zero;
    private Vector2 _textureLocalSize = Vector2.zero;
    /// <summary>
    /// Must run before Clear or SetData, since both dereference the widgets found here. The two
    /// buttons are looked up under ButtonTable and each Label under its own button, so this
    /// hierarchy must exist and the lookups must run in this order.
    /// </summary>
    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Type", ref _typeLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite);
        AcGameObject.FindComponent(gameObject, "Texture_Icon", ref _iconTexture);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Label_Amount", ref _amountLabel);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        AcGameObject.FindComponent(gameObject, "ButtonTable", ref _buttonTable);
        AcGameObject.FindComponent(_buttonTable.gameObject, "Button_Sale", ref _saleButton);
        AcGameObject.FindComponent(_buttonTable.gameObject, "Button_Interaction", ref _interactionButton);
        AcGameObject.FindComponent(_saleButton.gameObject, "Label", ref _saleLabel);
        AcGameObject.FindComponent(_interactionButton.gameObject, "Label", ref _interactionLabel);
        _saleButton.EventClick(OnClickSaleButton, AcE_SOUND_FX_TYPE.UI_BTN);
        _interactionButton.EventClick(OnClickInteractionButton, AcE_SOUND_FX_TYPE.UI_BTN);
        _interactionButton.Enable(true);
        // Read before any SetDimensions call resizes the widgets; capturing later would store a
        // previous icon's scaled size as the target box.
        _spriteLocalSize = _iconSprite.localSize;
        _textureLocalSize = _iconTexture.localSize;
    }

    /// <summary>
    /// Blanks the text fields and sprite name and unbinds the goods; the icon texture and button
    /// states are left as they are until the next SetData overwrites them.
    /// </summary>
    public void Clear()
    {
        _typeLabel.text = string.Empty;
        _iconSprite.spriteName = string.Empty;
        _nameLabel.text = string.Empty;
        _amountLabel.text = string.Empty;
        _descLabel.text = string.Empty;
        _bindInvenGoods = null;
    }

    /// <summary>
    /// With null the view stays cleared and unbound, so later button clicks only log an error.
    /// </summary>
    public void SetData(InvenGoods invenGoods)
    {
        Clear();
        if (invenGoods == null)
        {
            return;
        }

        _bindInvenGoods = invenGoods;
        // Announcement and thumbnail-style goods show a texture from their resource meta; every
        // other type shows an atlas sprite. SetDimensions picks which of the two widgets is
        // visible.
        switch (invenGoods.goodsType)
        {
            case GoodsType.ANNOUNCE:
                AcAnnounceGoodsResource announceGoods = invenGoods.ResourceMeta<AcAnnounceGoodsResource>();
                _iconTexture.mainTexture = announceGoods.GetThumTexture();
                SetDimensions(false);
                break;
            case GoodsType.LANTERN:
            case GoodsType.CHARACTER_VOICE:
            case GoodsType.EMOTICON:
            case GoodsType.BGM:
            case GoodsType.EXPERIENCE_SKIN:
            case GoodsType.MONOLOGUE:
                AcThumbnailGoodsResource thumbnailGoods = invenGoods.ResourceMeta<AcThumbnailGoodsResource>();
                _iconTexture.mainTexture = thumbnailGoods.GetThumTexture();
                SetDimensions(false);
                break;
            default:
                _iconSprite.atlas = invenGoods.GetSpriteAtlas();
                _iconSprite.spriteName = invenGoods.GetSpriteName();
                SetDimensions(true);
                break;
        }

        _nameLabel.text = invenGoods.GetName();
        // For this membership subtype the description is a format string filled with the server's
        // available gem count and the time left until KST midnight, e.g. 3 hours 7 minutes formats
        // as "3:7" because Hours and Minutes are not zero-padded. Until the reply arrives, the
        // description stays empty from Clear and a loading overlay is shown.
        if (invenGoods.subType == MembershipType.EXPERT_RESEARCH_SUPPORT.ToString())
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(true);

            RequestDelegate.request<MembershipApi.ResultAvailableGem>(MembershipApi.GetAvailableGem(), (err, res) =>
            {
                // The overlay is hidden before the error check, so it closes on both the success
                // and error paths.
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                TimeSpan timespan = AcTime.GetRemainingTimeUntilMidnightInKst();
                _descLabel.text = string.Format(invenGoods.GetDesc(), $"{res.availableGem}", $"{timespan.Hours}:{timespan.Minutes}");
            });
        }
        else if (GoodsType.EXPERIENCE_SKIN == invenGoods.goodsType)
        {
            // Experience skin descriptions come from a shared format filled with the skin name and
            // amount text, not from the goods' own description.
            string goodsDesc = LocalizationDB.Dynamic("GoodsDesc/EXPERIENCE_SKIN");
            _descLabel.text = string.Format(goodsDesc, GameDB.character.GetSkinName(invenGoods.GetIntSubType()), invenGoods.GetAmountText());
        }
        else
        {
            _descLabel.text = invenGoods.GetDesc();
        }

        _typeLabel.text = invenGoods.goodsType.GetName();
        // PERSIST goods show no amount and COUNT goods show their amount text; any other amount
        // type is treated as time-limited and shows the expiry time.
        if (GoodsTypeExtension.GetAmountType(invenGoods.goodsType) == AmountType.PERSIST)
        {
            _amountLabel.text = string.Empty;
        }
        else if (GoodsTypeExtension.GetAmountType(invenGoods.goodsType) == AmountType.COUNT)
        {
            _amountLabel.text = invenGoods.GetAmountText();
        }
        else
        {
            DateTime dateTime = invenGoods.expireDtm;
            // Each field is zero-padded to two digits, e.g. month 3, hour 9 and minute 5 render as
            // 03, 09 and 05.
            _amountLabel.text = $"{LocalizationDB.Dynamic("만료일")}: {dateTime.Year:00}-{dateTime.Month:00}-{dateTime.Day:00} {dateTime.Hour:00}:{dateTime.Minute:00}";
        }

        string interactionText;
        // Tickets get a use label; monologues and researcher titles switch between unequip and
        // apply labels; other types show an applied-state label when active.
        switch (invenGoods.goodsType)
        {
            case GoodsType.EXPERIENCE_TICKET:
                interactionText = LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_01");
                break;
            case GoodsType.MONOLOGUE:
            case GoodsType.RESEARCHER_TITLE:
                interactionText = invenGoods.isActivated ? LocalizationDB.Dynamic("Lobby_LUI/Common/Unequip") : LocalizationDB.Dynamic("Lobby_LUI/Common/Apply");
                break;
            default:
                interactionText = invenGoods.isActivated ? LocalizationDB.Dynamic("적용중") : LocalizationDB.Dynamic("Lobby_LUI/Common/Apply");
                break;
        }

        // The button is visible only when the goods allow changing. Monologues and researcher
        // titles stay enabled while active so they can be turned off, while other types are
        // disabled once active.
        _interactionButton.gameObject.SetActive(invenGoods.isAvailableChange());
        _interactionLabel.text = interactionText;
        if (GoodsType.MONOLOGUE != invenGoods.goodsType &&
            GoodsType.RESEARCHER_TITLE != invenGoods.goodsType)
        {
            _interactionButton.Enable(!invenGoods.isActivated);
        }
        else
        {
            _interactionButton.Enable(true);
            if (GoodsType.MONOLOGUE == invenGoods.goodsType)
            {
                // Active monologues keep a clickable button but are shown greyed, if the button
                // carries AcUIButton_Util.
                _interactionButton.GetComponent<AcUIButton_Util>()?.GrayScale(invenGoods.isActivated);
            }
        }

        string saleText = LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_02");
        _saleLabel.text = saleText;
        // The sale button appears only for experience tickets; Reposition runs last so the table
        // lays out only the buttons that ended up active.
        _saleButton.gameObject.SetActive(invenGoods.goodsType == GoodsType.EXPERIENCE_TICKET);
        _buttonTable.Reposition();
    }

    /// <summary>
    /// Shows only the chosen widget, resets it to its native size, then scales it uniformly so its
    /// longer side matches the stored size. Example: stored 100x100 and native 200x50 give ratio
    /// 100/200 = 0.5 and a final size of 100x25; native 40x80 uses the y side, ratio 1.25, final
    /// 50x100. Equal sides use y, and results are floored to whole pixels.
    /// </summary>
    private void SetDimensions(bool isSprite)
    {
        _iconSprite.gameObject.SetActive(isSprite);
        _iconTexture.gameObject.SetActive(!isSprite);

        float ratio;
        if (isSprite)
        {
            _iconSprite.MakePixelPerfect();
            ratio = (_iconSprite.localSize.x > _iconSprite.localSize.y) ? (_spriteLocalSize.x / _iconSprite.localSize.x) : (_spriteLocalSize.y / _iconSprite.localSize.y);
            _iconSprite.SetDimensions(Mathf.FloorToInt(_iconSprite.localSize.x * ratio), Mathf.FloorToInt(_iconSprite.localSize.y * ratio));
        }
        else
        {
            _iconTexture.MakePixelPerfect();
            ratio = (_iconTexture.localSize.x > _iconTexture.localSize.y) ? (_textureLocalSize.x / _iconTexture.localSize.x) : (_textureLocalSize.y / _iconTexture.localSize.y);
            _iconTexture.SetDimensions(Mathf.FloorToInt(_iconTexture.localSize.x * ratio), Mathf.FloorToInt(_iconTexture.localSize.y * ratio));
        }
    }

    /// <summary>
    /// Experience tickets are consumed through UseExperienceTicket; every other type goes to
    /// ChangeInveGoods to change which entry is active.
    /// </summary>
    private void OnClickInteractionButton()
    {
        if (_bindInvenGoods == null)
        {
            AcLogger.LogError("[AcUIL_CollectionItemInfoView.OnClickButton] _bindInvenButton is Null");
            return;
        }

        if (_bindInvenGoods.goodsType == GoodsType.EXPERIENCE_TICKET)
        {
            UseExperienceTicket();
            return;
        }

        ChangeInveGoods();
    }

    /// <summary>
    /// Only experience tickets react; for other types the click does nothing. The entry sent to the
    /// server is found again in the player's inventory list by subType instead of using the bound
    /// object.
    /// </summary>
    private void OnClickSaleButton()
    {
        if (_bindInvenGoods.goodsType == GoodsType.EXPERIENCE_TICKET)
        {
            List<InvenGoods> invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(_bindInvenGoods.goodsType);
            if (invenGoods == null)
            {
                AcLogger.LogError("[AcUIL_CollectionItemInfoView.OnClickSaleButton] invenGoods is Null");
                return;
            }

            InvenGoods changeGoods = invenGoods.Find(find => find.subType == _bindInvenGoods.subType);
            if (changeGoods == null)
            {
                AcLogger.LogError("[AcUIL_CollectionItemInfoView.OnClickSaleButton] changeGoods is Null");
                return;
            }

            // The sell request is sent only after the player confirms; on success the server's
            // goods list replaces the local inventory.
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_03"),
                LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_04"), LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                {
                    if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                    {
                        RequestDelegate.request<InvenApi.InvenResult>(InvenApi.SellInven(changeGoods), (err, res) =>
                        {
                            if (err != null)
                            {
                                AcLogger.LogError(err.message);
                                return;
                            }

                            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_13"), AcE_MESSAGE_BOX_TYPE.OK);
                            AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Replace(res.invenGoodsList);
                        });
                    }
                });
        }
    }

    /// <summary>
    /// Same lookup and confirm flow as selling, but calls UseInven; after the inventory is
    /// replaced, the character skin list is requested again with an empty callback.
    /// </summary>
    private void UseExperienceTicket()
    {
        List<InvenGoods> invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.EXPERIENCE_TICKET);
        if (invenGoods == null)
        {
            AcLogger.LogError("[LobbyCollectionViewInven.OnChange] invenGoods is Null");
            return;
        }

        InvenGoods changeGoods = invenGoods.Find(find => find.subType == _bindInvenGoods.subType);
        if (changeGoods == null)
        {
            AcLogger.LogError("[LobbyCollectionViewInven.OnChange] changeGoods is Null");
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowCustomMessage(
            LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_05"),
            LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_06"),
            LocalizationDB.Dynamic("취소"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
            (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
            {
                if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
                {
                    RequestDelegate.request<InvenApi.InvenResult>(InvenApi.UseInven(changeGoods), (err, res) =>
                    {
                        if (err != null)
                        {
                            AcLogger.LogError(err.message);
                            return;
                        }

                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("SB_EXPERIENCE_SKIN_14"), AcE_MESSAGE_BOX_TYPE.OK);
                        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.Replace(res.invenGoodsList);

                        CharacterApi.RequestAllCharacterSkinList(skinRes => { });
                    });
                }
            });
    }

    /// <summary>
    /// Changes activation flags in place on the player's inventory list for the bound goods type,
    /// then saves the whole list; the message, sound and BGM change happen only in the save
    /// callback.
    /// </summary>
    private void ChangeInveGoods()
    {
        if (_bindInvenGoods == null)
        {
            AcLogger.LogError("[AcUIL_CollectionItemInfoView.ChangeInvenGoods] _bindInvenGoods is Null");
            return;
        }

        List<InvenGoods> invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(_bindInvenGoods.goodsType);
        if (invenGoods == null)
        {
            AcLogger.LogError("[AcUIL_CollectionItemInfoView.ChangeInvenGoods] invenGoods is null");
            return;
        }
        var alertMessage = string.Empty;

        switch (_bindInvenGoods.goodsType)
        {
            case GoodsType.CHARACTER_VOICE:
                alertMessage = SetVoiceTypeItem(invenGoods);
                break;
            case GoodsType.RESEARCHER_TITLE:
                alertMessage = SetResearcherTitleTypeItem(invenGoods);
                break;
            case GoodsType.MONOLOGUE:
                alertMessage = SetMonologueTypeItem(invenGoods);
                break;
            default:
                // Exactly the entries whose subType matches the bound goods become active, and
                // every other entry in the list is cleared.
                invenGoods.ForEach(x => { x.isActivated = (x.subType == _bindInvenGoods.subType); });
                break;
        }

        // The type-specific helpers return their own message; the generic "type changed to name"
        // text is built only when none was set, as in the default branch.
        if (string.IsNullOrEmpty(alertMessage))
        {
            alertMessage = Korean.ReplaceJosa($"{LocalizationDB.StringFormat("{0}(이)가 {1}(으)로 변경되었습니다.", _bindInvenGoods.goodsType.GetName(), _bindInvenGoods.GetName())}");
        }

        // This lookup runs after the flags were changed, so if it fails the method returns without
        // saving while the in-memory flags stay modified.
        InvenGoods changeGoods = invenGoods.Find(find => find.subType == _bindInvenGoods.subType);

        if (changeGoods == null)
        {
            AcLogger.LogError("[LobbyCollectionViewInven.OnChange] chageGoods is Null");
            return;
        }

        InvenApi.RequestSaveInven(invenGoods, res =>
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(alertMessage, AcE_MESSAGE_BOX_TYPE.OK);
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_EQUIP);

            // Switching BGM also starts the chosen track right away when its product data is
            // found.
            if (changeGoods.goodsType == GoodsType.BGM)
            {
                BgmType bgm = GameDB.product.FindBGM(changeGoods.subType);
                if (bgm != null)
                {
                    AcSingleton<AcSoundManager>.Instance.PlayBgm(bgm.p_fileName);
                }
            }
        });
    }

    /// <summary>
    /// Voices are exclusive per character: only voice entries whose skin maps to the same
    /// characterNum as the selected voice are touched, and among them only the selected subType
    /// ends up active. Voices of other characters keep their state.
    /// </summary>
    private string SetVoiceTypeItem(List<InvenGoods> invenGoods)
    {
        CharacterVoiceType characterVoice = GameDB.product.FindCharacterVoice(_bindInvenGoods.subType);
        CharacterClassData characterClassData =
            GameDB.character.FindClassDataBySkinType(characterVoice.p_skinCode);

        invenGoods.ForEach(x =>
        {
            if (x.goodsType == GoodsType.CHARACTER_VOICE)
            {
                CharacterVoiceType temp = GameDB.product.FindCharacterVoice(x.subType);
                CharacterClassData targetSkinInfo =
                    GameDB.character.FindClassDataBySkinType(temp.p_skinCode);

                if (targetSkinInfo != null && characterClassData.characterNum == targetSkinInfo.characterNum)
                {
                    x.isActivated = x.subType == _bindInvenGoods.subType;
                    AcLogger.DebugRed($"{x.GetName()} : {x.isActivated}");
                }
            }
        });

        return Korean.ReplaceJosa($"{LocalizationDB.StringFormat("{0}의 목소리가 {1}(으)로 변경되었습니다.", characterClassData.Name, _bindInvenGoods.GetName())}");
    }

    /// <summary>
    /// Titles toggle: pressing the active title turns it off, and pressing another turns it on and
    /// clears the rest. Afterwards the user's researcherTitleCode becomes 0 if no entry in the list
    /// is active, otherwise the selected title's code.
    /// </summary>
    private string SetResearcherTitleTypeItem(List<InvenGoods> invenGoods)
    {
        var researcherTitleType = GameDB.product.FindResearcherTitle(_bindInvenGoods.subType);
        invenGoods.ForEach(x =>
        {
            if (x.goodsType == GoodsType.RESEARCHER_TITLE)
            {
                if (x.subType == _bindInvenGoods.subType)
                {
                    x.isActivated = !x.isActivated;
                }
                else
                {
                    x.isActivated = false;
                }
            }
        });

        if (!invenGoods.Exists(x => x.isActivated))
        {
            AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode = 0;
            return LocalizationDB.Dynamic("Lobby_LUI/Common/Popup_Unequip");
        }

        AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode = researcherTitleType.p_code;
        return LocalizationDB.Dynamic("Lobby_LUI/Common/Popup_Apply");
    }

    /// <summary>
    /// Monologues toggle per character class: the selected one flips and the others of the same
    /// class are cleared. isRelease is true when the flip turned it off, which selects the unequip
    /// message. If the monologue or its class data is not found, nothing changes and the apply
    /// message is returned.
    /// </summary>
    private string SetMonologueTypeItem(List<InvenGoods> invenGoods)
    {
        var isRelease = false;
        var monologueType = GameDB.product.FindMonologue(_bindInvenGoods.subType);
        var characterClassData = monologueType != null ? GameDB.character.FindClassDataBySkinType(monologueType.p_characterSkinType) : null;

        if (monologueType != null && characterClassData != null)
        {
            invenGoods.ForEach(x =>
            {
                if (x.goodsType == GoodsType.MONOLOGUE)
                {
                    var monologue_ = GameDB.product.FindMonologue(x.subType);
                    if (monologueType.p_characterClass == monologue_.p_characterClass)
                    {
                        if (x.subType == monologueType.p_type)
                        {
                            x.isActivated = !x.isActivated;
                            isRelease = !x.isActivated;
                        }
                        else
                        {
                            x.isActivated = false;
                        }
                    }
                }

                AcLogger.DebugRed($"{x.GetName()} : {x.isActivated}");
            });
        }

        return isRelease ? LocalizationDB.Dynamic("MONOLOGUE_UNEQUIP") : LocalizationDB.Dynamic("MONOLOGUE_APPLY");
    }
}
