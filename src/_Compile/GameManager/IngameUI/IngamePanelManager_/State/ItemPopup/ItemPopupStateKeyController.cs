/*
 * Handles keys for the item popup shown for a found, inventory, team-inventory or equipped item.
 * EnterState reads the popup type once and places the cursor; the handlers then branch on that
 * cached popupType to pick which Ingame_ItemPopup call to make. Two handlers are registered for
 * ITEM_POPUP_USE: one on key-up that moves focus on in multi-item popups, and one on key-down that
 * uses, takes or downloads the item. CheckState keeps the popup state until the make-item panel
 * opens or the popup closes.
 */
using UnityEngine;

/// <summary>
/// 物品弹出状态也就是刚拿了物品获得的那个窗口
/// </summary>
class ItemPopupStateKeyController : BaseKeyController {
    /// <summary>
    /// Set only in EnterState, so handlers see the type read when the popup state was entered.
    /// </summary>
    private Ingame_ItemPopup.PopupType popupType;
    private ICursorController cursorController = new ItemPopupCursorController();

    public ItemPopupStateKeyController() : base() {
        //物品使用
        DefAction(ArchActionCode.ITEM_POPUP_USE, input => {
            if (input.isKeyUp) {
                if (popupType == Ingame_ItemPopup.PopupType.FindMultipleItem) {
                    int index = Ingame_Panel<Ingame_ItemPopup>.inst.GetFocusIndex();
                    if (index >= 0) {
                        // Passes the focus index plus one, e.g. focus 0 passes 1 and focus 2
                        // passes 3, the same numbers the select keys pass; a negative index falls
                        // through and returns true.
                        var nextIndex = index + 1;
                        Ingame_Panel<Ingame_ItemPopup>.inst.GetFocusItem(nextIndex);
                        return false;
                    }
                }
            }
            return true;
        });

        //取消光标
        DefAction(ArchActionCode.CURSOR_CANCEL, input => {
            if (input.isKeyDown) {
                // The cursor is cancelled only if visible, but the panel closes on every key-down.
                if (MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible) {
                    cursorController.Cancel();
                }
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();

                return false;
            }
            return true;
        });

        BindCursor(cursorController);

        //取消获得物品弹窗
        DefAction(ArchActionCode.ITEM_POPUP_CLOSE, input => {
            if (input.isKeyDown) {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_ItemPopup>.inst.OnClickClosePopup();
                return false;
            }
            return true;
        });

        //查看是否有消耗品物品使用按钮
        var useCollider = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_ItemPopup>.inst.transform, "ItemFrameBasic/Btn_01");
        DefAction(ArchActionCode.ITEM_POPUP_USE, input => {
            if (input.isKeyDown) {
                if (Ingame_Panel<Ingame_CharInfo>.inst.IsOpened()) { //角色面板打开状态不允许快捷键使用消耗品
                    return true;
                }
                // FindItem takes the item, Inventory opens the veteran check only while the use
                // button is enabled, and TeamInventory downloads; any other type does nothing, yet
                // the sound plays and false is returned for all of them.
                if (popupType == Ingame_ItemPopup.PopupType.FindItem) {
                    Ingame_Panel<Ingame_ItemPopup>.inst.OnClickGetNewItem();
                } else if (popupType == Ingame_ItemPopup.PopupType.Inventory) {
                    if (useCollider.enabled) {
                        Ingame_Panel<Ingame_ItemPopup>.inst.CheckVeteranAlertOpen();
                    }
                } else if (popupType == Ingame_ItemPopup.PopupType.TeamInventory) {
                    Ingame_Panel<Ingame_ItemPopup>.inst.OnClickDownloadItem();   //从团队库下载
                }
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                return false;
            }
            return true;
        });

        //查看是否有物品装备卸下的按钮
        DefAction(ArchActionCode.ITEM_POPUP_UNEQUIP, input => {
            if (input.isKeyDown) {
                // Unequip works only while the character panel is open and only for
                // CharacterEquipment; every other case returns true.
                if (!Ingame_Panel<Ingame_CharInfo>.inst.IsOpened()) {
                    return true;
                }
                if (popupType == Ingame_ItemPopup.PopupType.CharacterEquipment) {
                    Ingame_Panel<Ingame_ItemPopup>.inst.OnClickUnEquipItem();
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    return false;
                }
            }
            return true;
        });

        //物品制作按钮，显示物品的包含物品的配方图
        DefAction(ArchActionCode.ITEM_POPUP_MAKE, input => {
            if (input.isKeyDown) {
                // While the grade properties object is active, the key returns false without
                // opening anything.
                if (Ingame_Panel<Ingame_ItemPopup>.inst.ItemGrade_properties.gameObject.activeSelf)
                    return false;

                if (popupType == Ingame_ItemPopup.PopupType.Inventory ||
                    popupType == Ingame_ItemPopup.PopupType.CharacterEquipment) {
                    Ingame_Panel<Ingame_ItemPopup>.inst.OnClickMakeItemPopup();
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    return false;
                }
            }

            return true;
        });
        //舍弃道具(在背包里面觉得不需要的道具可以进行舍弃)
        DefAction(ArchActionCode.ITEM_POPUP_ABANDON, input => {
            if (input.isKeyDown) {
                // Equipped items are not dropped here; the key returns true for them.
                if (popupType == Ingame_ItemPopup.PopupType.CharacterEquipment) {
                    return true;
                }
                if (Ingame_Panel<Ingame_ItemPopup>.inst.ItemGrade_properties.gameObject.activeSelf)
                    return false;

                // Inventory items are dropped, and every other type goes through OnClickDumpItem.
                if (popupType == Ingame_ItemPopup.PopupType.Inventory)
                    Ingame_Panel<Ingame_ItemPopup>.inst.OnClickDropItem();
                else
                    Ingame_Panel<Ingame_ItemPopup>.inst.OnClickDumpItem();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                return false;
            }
            return true;
        });

        //上传道具到我的库
        DefAction(ArchActionCode.ITEM_POPUP_SHARE, input => {
            if (input.isKeyDown) {
                // Any key-down returns false, but only Inventory popups upload.
                if (popupType != Ingame_ItemPopup.PopupType.Inventory) {
                    return false;
                }
                Ingame_Panel<Ingame_ItemPopup>.inst.OnClickUploadItem();
                return false;
            }
            return true;
        });

        //多拿物品窗口编号1
        DefAction(ArchActionCode.ITEM_POPUP_SELECT_1, input => {
            // Non-down input returns true; a key-down returns false only when the popup holds
            // multiple items.
            return !input.isKeyDown || GetMutiItem(1);
        });
        //多拿物品窗口编号2
        DefAction(ArchActionCode.ITEM_POPUP_SELECT_2, input => {
            return !input.isKeyDown || GetMutiItem(2);
        });
        //多拿物品窗口编号3
        DefAction(ArchActionCode.ITEM_POPUP_SELECT_3, input => {
            return !input.isKeyDown || GetMutiItem(3);
        });
    }

    /// <summary>
    /// In multi-item popups focuses the item with the given number and returns false; for any other
    /// popup type returns true without acting.
    /// </summary>
    private bool GetMutiItem(int index) {
        if (popupType == Ingame_ItemPopup.PopupType.FindMultipleItem) {
            Ingame_Panel<Ingame_ItemPopup>.inst.GetFocusItem(index);
            return false;
        }
        return true;
    }

    public override void EnterState() {
        //当前弹窗打开及列表物品显示
        popupType = Ingame_Panel<Ingame_ItemPopup>.inst.GetItemPopupType();

        // Multi-item popups start on the multiItem node, and a pad player is moved on to firstSlot
        // and shown the cursor; all other types use the singleItem node.
        if (popupType == Ingame_ItemPopup.PopupType.FindMultipleItem) {
            cursorController.SetNode("multiItem");
            if (IsPlayerUsingPad()) {
                cursorController.SetNode("firstSlot");
                MonoBehaviourInstance<Ingame_Cursor>.inst.Show();
            }
        } else {
            cursorController.SetNode("singleItem");
        }
    }

    /// <summary>
    /// The make-item panel is checked first, so once ITEM_POPUP_MAKE opens it, control passes to
    /// MAKE_ITEM.
    /// </summary>
    public override IngameState CheckState() {
        if (Ingame_Panel<Ingame_MakeItem>.inst.IsOpened()) {
            return IngameState.MAKE_ITEM;
        } else if (Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened()) {
            return IngameState.ITEMPOPUP;
        }

        return IngameState.BASIC;
    }

    public override void ExitState() {
        cursorController.Cancel();
    }
}
