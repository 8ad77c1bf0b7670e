/*
 * Runs a fixed, linear prologue tutorial on top of the in-game UI. _Awake builds a scripted player
 * character and field state, then plays an opening. After that it chains Step_1 through Step_71:
 * each step highlights one control, and that control's callback calls NextStep to move on. Shared
 * helpers wrap FocusUI to put one cursor object and one system-message label on the highlighted
 * element, and coroutines poll until a panel is open or health reaches a threshold. Combat, search
 * results and stat changes are set by hand through _job and the player context, and the last step
 * plays a story and loads the lobby scene.
 */
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps do not branch. Many steps expect a panel that the step before them opened (the item popup,
/// the make-item panel, the corpse panel), so reordering or removing a NextStep target can leave a
/// later FindUI looking in a closed or missing panel.
/// </summary>
public class AcTutorialUI_Prologue : AcTutorialUI
{
    private const float DEFAULT_ALPHA = 0.01f;

    /// <summary>
    /// Written into fieldCharacter.userNickname in Step_SetCharacterSetting.
    /// </summary>
    private const string MY_NAME = "14M-RFT04";

    private const string ENEMY_NAME = "14M-RFT02";

    /// <summary>
    /// One shared pointer. SetCursor reparents it under whichever element is highlighted, so only
    /// the most recent target shows it.
    /// </summary>
    private GameObject _goCusor;

    /// <summary>
    /// Container for the guide label. Target clicks and search clicks hide it, and SetSystemMessage
    /// shows it again only when a step passes a non-empty key.
    /// </summary>
    private GameObject _goSystemMessage;

    /// <summary>
    /// Overlay shown only for the FristItem search type; it is hidden on the first click of that
    /// search.
    /// </summary>
    private GameObject _goBlackScreen;

    private UILabel _lblSystemMessage;

    /// <summary>
    /// Becomes true on the first SetMessageBoxUI call. From then on the offset stored in
    /// _messageBoxPos is reused, so later message boxes all sit at that first computed spot.
    /// </summary>
    private bool _setMessageBoxPos;

    private Vector3 _messageBoxPos;

    /// <summary>
    /// Set when a search click is accepted and cleared after its endCall runs. Any click handler
    /// that runs while it is set does nothing, so stamina is not charged again and endCall is not
    /// queued again.
    /// </summary>
    private bool _isSearching;

    private GameObject _goSearchCollider;

    private GameObject _goItemInfo;

    private AcTutorialOpening _tutorialOpening;

    /// <summary>
    /// Holds the scripted search queue and attack data. Its Init is called last in
    /// Step_SetCharacterSetting, after Ingame has the player set up.
    /// </summary>
    private AcTutorialUI_InGameJob _job = new AcTutorialUI_InGameJob();

    /// <summary>
    /// Chooses what a search click does in SetSearchUI. FristItem and Item wait for the item popup
    /// before continuing, Enemy continues at once, and only FristItem shows and hides the black
    /// screen.
    /// </summary>
    private enum AcE_SEARCH_TYPE
    {
        FristItem,
        Item,
        Enemy
    }

    /// <summary>
    /// Order matters here. The character must exist before Step_SetGameSetting walks the player's
    /// skill contexts and specialty, and both must finish before the opening starts Step_1. FadeIn
    /// with zero times is paired with the FadeOut in Step_StartPrologueOpening, the same pairing
    /// Step_56 and Step_57 use around a scene change.
    /// </summary>
    public override void _Awake()
    {
        p_fadeInOut.FadeIn(0f, 0f, null);
        SetMaxDepth(2900);
        // With the skip button hidden here and _SkipCondition returning false, the player has to
        // go through every step.
        p_touchBG.ActiveSkipButton(active: false);
        // 0.01 keeps the touch background almost transparent. The focus helpers switch it to its
        // default alpha while a target waits, then set it back to 0.01 after the click.
        p_touchBG.SetBackgroundAlpha(0.01f);
        Step_SetCharacterSetting();
        Step_SetGameSetting();
        Step_StartPrologueOpening();
    }

    /// <summary>
    /// Every tutorial key runs this tutorial.
    /// </summary>
    public override bool _IsRun(int tutorial_key)
    {
        return true;
    }

    public override bool _SkipCondition()
    {
        return false;
    }

    private void Step_1()
    {
        // Queues the item before the search is armed, so the result is in place when the click
        // arrives. The FristItem type also shows the black screen until that click.
        _job.AddSearchItem(51013);
        SetSearchUI(AcE_SEARCH_TYPE.FristItem, delegate
        {
            // For item searches, endCall runs only after the item popup is active and fully
            // opaque. The extra 0.3 s then passes before Btn_01 is focused.
            NextStep(Step_2, null, 0.3f);
        }, "ingame_guide_001");
    }

    private void Step_2()
    {
        // touchPanelEndActive false returns the background to 0.01 alpha after the click.
        SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
        {
            NextStep(Step_3, null);
        }, "ingame_guide_002", touchPanelEndActive: false);
    }

    private void Step_3()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_001")
        }, delegate
        {
            NextStep(Step_4, null);
        });
    }

    private void Step_4()
    {
        // First scripted hit: 30 is taken from the starting 110 health, leaving 80. The 2 s delay
        // lets the hit and its log line show before the dialogue.
        ShowEnemyAttack(30);
        NextStep(Step_5, null, 2f);
    }

    private void Step_5()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_002")
        }, delegate
        {
            NextStep(Step_6, null);
        });
    }

    private void Step_6()
    {
        // Queues the enemy for the next search. The Enemy type calls endCall as soon as the click
        // is accepted, and the 2.5 s delay before Step_7 covers the enemy appearing.
        _job.AddSearchEnemy("14M-RFT02");
        SetSearchUI(AcE_SEARCH_TYPE.Enemy, delegate
        {
            NextStep(Step_7, null, 2.5f);
        }, "ingame_guide_003");
    }

    private void Step_7()
    {
        // The attack is prepared before the button is highlighted. The click plays it and then
        // sets scripted values: level 6, experience 0.2, and punch familiarity 71, up from the 70
        // set during character setup.
        _job.SetPlayerAttackInfo("14M-RFT02", 20);
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.FirstAttackBtn, delegate
        {
            _job.ShowPlayerAttack();
            Ingame.inst.player.UpdateLevelAndExp(6, 0.2f);
            Ingame.inst.player.UpdateFamiliarity(AcE_WEAPON_TYPE.PUNCH, 71f);
            NextStep(Step_8, null, 2f);
        }, "ingame_guide_004");
    }

    private void Step_8()
    {
        // Second hit: health goes from 80 to 50. Step_14 depends on this value.
        ShowEnemyAttack(30);
        NextStep(Step_9, null, 2f);
    }

    private void Step_9()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_003")
        }, delegate
        {
            NextStep(Step_10, null);
        });
    }

    private void Step_10()
    {
        // p_goStep is hidden while WaitActive waits for the minimap panel to become active and
        // reach full alpha, so the next focus lands on a visible map.
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.FieldBtn1, delegate
        {
            p_goStep.SetActive(false);
            WaitActiveGameObject(Ingame_Panel<Ingame_MiniMap>.inst.gameObject, active: true, delegate
            {
                NextStep(Step_11, null);
            });
        });
    }

    private void Step_11()
    {
        // The destination is the minimap child whose name is the text form of 17.
        GameObject taget = FindUI(Ingame_Panel<Ingame_MiniMap>.inst.gameObject, 17.ToString());
        SetTargetFocusUI(taget, delegate
        {
            // Moving costs 5 stamina. Starting from 104, the two searches in Step_1 and Step_6
            // take 3 each (98), and this move brings it to 93.
            SetStamina(-5f);
            NextStep(Step_12, null, 2f);
        }, "ingame_guide_005");
    }

    private void Step_12()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_004"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_005"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_006")
        }, delegate
        {
            NextStep(Step_13, null);
        });
    }

    private void Step_13()
    {
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.FieldBtn2, delegate
        {
            NextStep(Step_14, null, 0.5f);
        });
    }

    private void Step_14()
    {
        // After the rest button (Btn_02) is clicked, the step waits on the real health value
        // instead of a timer.
        SetTargetFocusUI(FindUI(Ingame_Panel<Ingame_Rest>.inst.gameObject, "Btn_02"), delegate
        {
            p_goStep.SetActive(false);
            SetSystemMessage("ingame_guide_006");
            // Polls every 0.3 s until health is at least 60. After two 30-point hits health is 50,
            // so the player has to recover at least 10 before the story goes on.
            StartCoroutine(WaitHeali(60, delegate
            {
                // Once the threshold is reached, the casting UI and blood effect are ended here
                // before the next step.
                MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                Ingame_Panel<BloodEffect>.inst.onfinishedFadeOut();
                NextStep(Step_15, null);
            }));
        }, "ingame_guide_006");
    }

    private void Step_15()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_007"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_008"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_009")
        }, delegate
        {
            NextStep(Step_16, null);
        });
    }

    private void Step_16()
    {
        // Index 2 targets the slot child named Inven_02.
        SetInvenTargetFocusUI(2, delegate
        {
            NextStep(Step_17, null, 0.3f);
        }, "ingame_guide_007");
    }

    private void Step_17()
    {
        SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
        {
            NextStep(Step_18, null);
        }, "ingame_guide_007", touchPanelEndActive: false);
    }

    private void Step_18()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_010"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_011"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_012")
        }, delegate
        {
            NextStep(Step_19, null);
        });
    }

    private void Step_19()
    {
        // Another item search with a different queued item. The Item type skips the black screen
        // that FristItem uses.
        _job.AddSearchItem(12005);
        SetSearchUI(AcE_SEARCH_TYPE.Item, delegate
        {
            NextStep(Step_20, null, 0.3f);
        }, "ingame_guide_008");
    }

    private void Step_20()
    {
        // The profile variant focuses the player's character along with the box.
        // touchPanelEndActive true leaves the background at default alpha after the last message.
        SetProfileMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_013"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_014"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_015")
        }, delegate
        {
            NextStep(Step_21, null, 0.3f);
        }, touchPanelEndActive: true);
    }

    private void Step_21()
    {
        // Btn_03 of the item popup, where earlier steps used Btn_01.
        SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_03"), delegate
        {
            NextStep(Step_22, null);
        }, "ingame_guide_009", touchPanelEndActive: false);
    }

    private void Step_22()
    {
        _job.AddSearchItem(51010);
        SetSearchUI(AcE_SEARCH_TYPE.Item, delegate
        {
            NextStep(Step_23, null, 0.3f);
        }, "ingame_guide_010");
    }

    private void Step_23()
    {
        SetProfileMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_016"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_017"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_018"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_019")
        }, delegate
        {
            NextStep(Step_24, null);
        }, touchPanelEndActive: true);
    }

    private void Step_24()
    {
        // string.Empty hides the system message while this button is the target.
        SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
        {
            NextStep(Step_25, null);
        }, string.Empty, touchPanelEndActive: true);
    }

    private void Step_25()
    {
        SetInvenTargetFocusUI(4, delegate
        {
            NextStep(Step_26, null, 0.3f);
        }, "ingame_guide_011");
    }

    private void Step_26()
    {
        // Shows the popup's make-item list and focuses its Btn_02. The list's panel sorting order
        // is raised inside the helper.
        SetItemPopupMakeButtonTarget(delegate
        {
            NextStep(Step_27, null);
        }, "ingame_guide_012", touchPanelEndActive: true);
    }

    private void Step_27()
    {
        // Index 1 becomes the child name HighRankItem_0, because the helper subtracts one.
        SetItemMakePopupHighRankButtonTaget(1, delegate
        {
            NextStep(Step_28, null);
        }, string.Empty, touchPanelEndActive: true);
    }

    private void Step_28()
    {
        SetItemMakePopupMakeButtonTarget(delegate
        {
            NextStep(Step_29, null, 0.3f);
        }, string.Empty);
    }

    private void Step_29()
    {
        // Opens the item in slot Inven_04 by code instead of waiting for a tap, then waits for the
        // popup before focusing its make button.
        Ingame_Panel<Ingame_Basic>.inst.OnClickHaveItem(FindUI(MonoBehaviourInstance<InventoryRotate>.inst.gameObject, "Inven_04"));
        WaitActiveGameObject(p_goItemInfo, active: true, delegate
        {
            SetItemPopupMakeButtonTarget(delegate
            {
                NextStep(Step_30, null);
            }, "ingame_guide_013", touchPanelEndActive: true);
        });
    }

    private void Step_30()
    {
        SetItemMakePopupHighRankButtonTaget(1, delegate
        {
            NextStep(Step_31, null);
        }, string.Empty, touchPanelEndActive: true);
    }

    private void Step_31()
    {
        SetItemMakePopupMakeButtonTarget(delegate
        {
            // Plays the RARE-grade find effect after this craft; the Step_28 craft plays no
            // effect.
            Ingame_Panel<EffectManager>.inst.OnStartFindItem(ItemGrade.RARE);
            NextStep(Step_32, null, 0.3f);
        }, string.Empty);
    }

    private void Step_32()
    {
        Ingame_Panel<Ingame_Basic>.inst.OnClickHaveItem(FindUI(MonoBehaviourInstance<InventoryRotate>.inst.gameObject, "Inven_04"));
        WaitActiveGameObject(p_goItemInfo, active: true, delegate
        {
            SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
            {
                NextStep(Step_33, null);
            }, "ingame_guide_014");
        });
    }

    private void Step_33()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_020"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_021"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_022")
        }, delegate
        {
            NextStep(Step_34, null);
        });
    }

    private void Step_34()
    {
        // Rotates the inventory to position 2 first so that slot Inven_02 is the one being
        // focused.
        MonoBehaviourInstance<InventoryRotate>.inst.SetInventoryPosition(2);
        SetInvenTargetFocusUI(2, delegate
        {
            NextStep(Step_35, null, 0.3f);
        }, string.Empty);
    }

    private void Step_35()
    {
        SetItemPopupMakeButtonTarget(delegate
        {
            NextStep(Step_36, null);
        }, "ingame_guide_015", touchPanelEndActive: true);
    }

    private void Step_36()
    {
        SetItemMakePopupHighRankButtonTaget(1, delegate
        {
            NextStep(Step_37, null);
        }, string.Empty, touchPanelEndActive: true);
    }

    private void Step_37()
    {
        SetItemMakePopupMakeButtonTarget(delegate
        {
            NextStep(Step_38, null, 0.3f);
        }, string.Empty);
    }

    private void Step_38()
    {
        Ingame_Panel<Ingame_Basic>.inst.OnClickHaveItem(FindUI(MonoBehaviourInstance<InventoryRotate>.inst.gameObject, "Inven_05"));
        WaitActiveGameObject(p_goItemInfo, active: true, delegate
        {
            SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
            {
                // The click sets scripted combat values: 30/82 on both the player and the battle
                // display. The weapon's own offence becomes 24, which matches the ITEM_AP 24 shown
                // in Step_41.
                Ingame.inst.player.UpdateOffenceAndDeffence(30f, 82f);
                Ingame_Panel<Ingame_Basic>.inst.UpdateBattleAbility(30f, 82f);
                Ingame.inst.player.GetEquipedFieldItem(ItemType.WEAPON).offence = 24f;
                NextStep(Step_39, null);
            }, "ingame_guide_016");
        });
    }

    private void Step_39()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_023"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_024"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_025")
        }, delegate
        {
            NextStep(Step_40, null);
        });
    }

    private void Step_40()
    {
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.myCharacter.gameObject, delegate
        {
            NextStep(Step_41, null);
        }, "ingame_guide_017", touchPanelEndActive: true);
        // Focuses the status tween without a collider, copies its depth into sortingOrder and
        // moves it to the Top sorting layer, so it draws alongside the highlighted character.
        UIPanel component = FocusUI(Ingame_Panel<Ingame_Basic>.inst.InfoStatusTween.gameObject, deleteCollider: true).GetComponent<UIPanel>();
        component.sortingOrder = (int)component.depth;
        component.sortingLayerName = "Top";
        // Must come after SetTargetFocusUI, because SetCursor resets the cursor's local position
        // to zero. This then moves it 120 units up.
        SetCursorPosition(0f, 120f);
    }

    private void Step_41()
    {
        // Fixed stat rows for the character-info panel: AP 24, DP 63 and DMGED_BY_ONHIT -6, shown
        // before the weapon slot is focused.
        List<ItemBaseStat> list = new List<ItemBaseStat>();
        list.Add(new ItemBaseStat(ItemBaseAbility.ITEM_AP, 24f));
        list.Add(new ItemBaseStat(ItemBaseAbility.ITEM_DP, 63f));
        list.Add(new ItemBaseStat(ItemBaseAbility.DMGED_BY_ONHIT, -6f));
        Ingame_Panel<Ingame_CharInfo>.inst.stat.UpdateStat(list);
        GameObject gameObject = SetTargetFocusUI(FindUI(Ingame_Panel<Ingame_CharInfo>.inst.gameObject, "Equip_1"), delegate
        {
            NextStep(Step_42, null);
        }, "ingame_guide_018", touchPanelEndActive: true);
        // Fills the focused Equip_1 copy with the equipped weapon and hides its Spr_Button child.
        // This works on the object that SetTargetFocusUI returned.
        gameObject.GetComponent<CharInfoEquipItem>().SetItemInfo(Ingame.inst.player.equipments.GetEquipItem(ItemType.WEAPON), true);
        FindUI(gameObject, "Spr_Button").SetActive(false);
    }

    private void Step_42()
    {
        SetItemPopupMakeButtonTarget(delegate
        {
            NextStep(Step_43, null);
        }, "ingame_guide_018", touchPanelEndActive: true);
    }

    private void Step_43()
    {
        SetItemMakePopupHighRankButtonTaget(1, delegate
        {
            NextStep(Step_44, null);
        }, "ingame_guide_018", touchPanelEndActive: true);
    }

    private void Step_44()
    {
        SetProfileMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_026"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_027"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_028")
        }, delegate
        {
            NextStep(Step_45, null);
        }, touchPanelEndActive: true);
    }

    private void Step_45()
    {
        SetTargetFocusUI(FindUI(Ingame_Panel<Ingame_MakeItem>.inst.gameObject, "Btn_Target"), delegate
        {
            NextStep(Step_46, null, 0.3f);
        }, "ingame_guide_019", touchPanelEndActive: true);
    }

    private void Step_46()
    {
        // Replaces the field info that Step_SetGameSetting set: new lists and 3 instead of 2 as
        // the last argument.
        Ingame.inst.game.SetFieldInfo(new List<int>
        {
            11,
            16,
            18,
            20
        }, new List<int>
        {
            1,
            3,
            12,
            17
        }, null, 3);
        // The tree navigator's "panel" child gets the same depth-to-sortingOrder and Top-layer
        // treatment as the status panel in Step_40.
        UIPanel component = AcGameObject.FindChild(FocusUI(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.gameObject, deleteCollider: true), "panel").GetComponent<UIPanel>();
        component.sortingOrder = (int)component.depth;
        component.sortingLayerName = "Top";
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.FieldBtn1, delegate
        {
            p_goStep.SetActive(false);
            WaitActiveGameObject(Ingame_Panel<Ingame_MiniMap>.inst.gameObject, active: true, delegate
            {
                NextStep(Step_47, null);
            });
        }, "ingame_guide_020", touchPanelEndActive: false);
    }

    private void Step_47()
    {
        // This time the destination is the minimap child whose name is the text form of 15. It
        // costs another 5 stamina.
        GameObject taget = FindUI(Ingame_Panel<Ingame_MiniMap>.inst.gameObject, 15.ToString());
        SetTargetFocusUI(taget, delegate
        {
            SetStamina(-5f);
            NextStep(Step_48, null, 2f);
        }, "ingame_guide_020", touchPanelEndActive: false);
    }

    private void Step_48()
    {
        _job.AddSearchItem(51004);
        SetSearchUI(AcE_SEARCH_TYPE.Item, delegate
        {
            NextStep(Step_49, null, 0.3f);
        }, "ingame_guide_020");
    }

    private void Step_49()
    {
        SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
        {
            NextStep(Step_50, null);
        }, "ingame_guide_020", touchPanelEndActive: true);
    }

    private void Step_50()
    {
        SetInvenTargetFocusUI(5, delegate
        {
            NextStep(Step_51, null, 0.3f);
        }, "ingame_guide_020");
    }

    private void Step_51()
    {
        SetItemPopupMakeButtonTarget(delegate
        {
            NextStep(Step_52, null);
        }, "ingame_guide_020", touchPanelEndActive: true);
    }

    private void Step_52()
    {
        SetItemMakePopupHighRankButtonTaget(1, delegate
        {
            NextStep(Step_53, null);
        }, "ingame_guide_020", touchPanelEndActive: true);
    }

    private void Step_53()
    {
        SetItemMakePopupMakeButtonTarget(delegate
        {
            Ingame_Panel<EffectManager>.inst.OnStartFindItem(ItemGrade.RARE);
            NextStep(Step_54, null, 0.3f);
        }, "ingame_guide_020");
    }

    private void Step_54()
    {
        Ingame_Panel<Ingame_Basic>.inst.OnClickHaveItem(FindUI(MonoBehaviourInstance<InventoryRotate>.inst.gameObject, "Inven_05"));
        WaitActiveGameObject(p_goItemInfo, active: true, delegate
        {
            SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
            {
                // Offence rises from 30 to 36 on the player and the display, and the weapon's own
                // offence is set to 36.
                Ingame.inst.player.UpdateOffenceAndDeffence(36f, 82f);
                Ingame_Panel<Ingame_Basic>.inst.UpdateBattleAbility(36f, 82f);
                Ingame.inst.player.GetEquipedFieldItem(ItemType.WEAPON).offence = 36f;
                NextStep(Step_55, null);
            }, "ingame_guide_021");
        });
    }

    private void Step_55()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_029"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_030")
        }, delegate
        {
            NextStep(Step_56, null);
        });
    }

    private void Step_56()
    {
        // Starts the repeating noise log before the dialogue. It runs until the StopAllCoroutines
        // in the last message callback, which also stops any other coroutine this component has
        // running.
        StartCoroutine(StartNoisyUI());
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_031"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_032"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_033"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_034")
        }, delegate
        {
            SetStamina(-5f);
            StopAllCoroutines();
            // Fades in after the dialogue so that Step_57 can swap the background and map place
            // out of sight.
            p_fadeInOut.FadeIn(0f, 0.5f, delegate
            {
                NextStep(Step_57, null);
            });
        });
    }

    private IEnumerator StartNoisyUI()
    {
        // One WaitForSeconds is reused for every loop pass. The loop has no exit and ends only
        // when the coroutine is stopped.
        WaitForSeconds f = new WaitForSeconds(4f);
        while (true)
        {
            // Field type 4 gives the place name for the log line; Step_57 moves the scene to that
            // same index.
            FieldTypeData fieldTypeData = GameDB.fieldType.Find(4);
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("actionlog/notice/fuss", fieldTypeData.Name));
            // The effect is added only when the EventEffect panel exists, but the log line is
            // written on every pass either way.
            if (Ingame_Panel<EventEffect>.inst != null)
            {
                Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.NOISY);
            }
            yield return f;
        }
    }

    private void Step_57()
    {
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.ChangeBackGround(4, is_animate: false);
        Ingame_Panel<Ingame_Basic>.inst.SetCurMapPlace(4);
        // The story runs with a callback into Step_58, and FadeOut starts right after the story is
        // started, without waiting for it.
        StartStory("E01S06", delegate
        {
            NextStep(Step_58, null, 0.3f);
        }, true);
        p_fadeInOut.FadeOut(0.3f, 0.5f, null);
    }

    private void Step_58()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_035")
        }, delegate
        {
            NextStep(Step_59, null);
        });
    }

    private void Step_59()
    {
        // Sets the queued enemy's health to 50. Step_60 hits for 30 (down to 20), Step_62 queues
        // it again at 20, and the 30-damage hit in Step_63 is flagged as a kill.
        _job.AddSearchEnemy("14M-RFT02").health = 50f;
        SetSearchUI(AcE_SEARCH_TYPE.Enemy, delegate
        {
            NextStep(Step_60, null, 2.5f);
        }, "ingame_guide_022");
    }

    private void Step_60()
    {
        _job.SetPlayerAttackInfo("14M-RFT02", 30);
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.FirstAttackBtn, delegate
        {
            _job.ShowPlayerAttack();
            Ingame.inst.player.UpdateLevelAndExp(6, 0.4f);
            Ingame.inst.player.UpdateFamiliarity(AcE_WEAPON_TYPE.PUNCH, 72f);
            NextStep(Step_61, null, 2f);
        }, string.Empty);
    }

    private void Step_61()
    {
        SetSystemMessage("ingame_guide_022");
        // Third scripted hit of 30, taken from whatever health the player had after resting (at
        // least 60).
        ShowEnemyAttack(30);
        NextStep(Step_62, null, 2f);
    }

    private void Step_62()
    {
        _job.AddSearchEnemy("14M-RFT02").health = 20f;
        SetSearchUI(AcE_SEARCH_TYPE.Enemy, delegate
        {
            NextStep(Step_63, null, 2.5f);
        }, "ingame_guide_022");
    }

    private void Step_63()
    {
        _job.SetPlayerAttackInfo("14M-RFT02", 30, isKill: true);
        SetTargetFocusUI(Ingame_Panel<Ingame_Basic>.inst.FirstAttackBtn, delegate
        {
            _job.ShowPlayerAttack();
            Ingame.inst.player.UpdateLevelAndExp(6, 0.6f);
            Ingame.inst.player.UpdateFamiliarity(AcE_WEAPON_TYPE.PUNCH, 73f);
            // The alive count drops from the 4 set in Step_SetGameSetting to 3 after the kill.
            Ingame_Panel<Ingame_Basic>.inst.SetAliveCount(3);
            NextStep(Step_64, null, 2f);
        }, string.Empty);
    }

    private void Step_64()
    {
        SetProfileMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_036"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_037"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_038")
        }, delegate
        {
            NextStep(Step_65, null);
        }, touchPanelEndActive: true);
    }

    private void Step_65()
    {
        // The corpse slot is hidden before it is focused and shown again in the click callback.
        // The focused object returned has its local scale reset to one.
        GameObject inven = FindUI(Ingame_Panel<Ingame_Corpse>.inst.gameObject, "Inven_04");
        inven.SetActive(false);
        SetTargetFocusUI(inven, delegate
        {
            inven.SetActive(true);
            NextStep(Step_66, null);
        }, "ingame_guide_023", touchPanelEndActive: true).transform.localScale = Vector3.one;
    }

    private void Step_66()
    {
        SetTargetFocusUI(FindUI(Ingame_Panel<Ingame_Corpse>.inst.gameObject, "btn_Get"), delegate
        {
            NextStep(Step_67, null, 0.3f);
        }, "ingame_guide_023");
    }

    private void Step_67()
    {
        SetInvenTargetFocusUI(5, delegate
        {
            NextStep(Step_68, null, 0.3f);
        }, "ingame_guide_023");
    }

    private void Step_68()
    {
        Ingame_Panel<Ingame_Basic>.inst.OnClickHaveItem(FindUI(MonoBehaviourInstance<InventoryRotate>.inst.gameObject, "Inven_05"));
        WaitActiveGameObject(p_goItemInfo, active: true, delegate
        {
            SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_01"), delegate
            {
                // Defence rises from 82 to 94, and offence stays at 36.
                Ingame.inst.player.UpdateOffenceAndDeffence(36f, 94f);
                Ingame_Panel<Ingame_Basic>.inst.UpdateBattleAbility(36f, 94f);
                NextStep(Step_69, null);
            }, "ingame_guide_023");
        });
    }

    private void Step_69()
    {
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_039")
        }, delegate
        {
            NextStep(Step_70, null);
        });
    }

    private void Step_70()
    {
        // The gunshot loop runs during this dialogue and is stopped by StopAllCoroutines when the
        // last message closes.
        StartCoroutine(StartGunShotUI());
        SetMessageBoxUI(new List<AcTutorialUI.MessageInfo>
        {
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_040"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_041"),
            new AcTutorialUI.MessageInfo("speechbubble_char_hyunwoo_042")
        }, delegate
        {
            StopAllCoroutines();
            NextStep(Step_71, null);
        });
    }

    private IEnumerator StartGunShotUI()
    {
        // Same loop shape as StartNoisyUI, with field type 7 and the gunshot log and effect.
        WaitForSeconds f = new WaitForSeconds(4f);
        while (true)
        {
            FieldTypeData fieldTypeData = GameDB.fieldType.Find(7);
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.StringFormat("actionlog/notice/gunshot", fieldTypeData.Name));
            if (Ingame_Panel<EventEffect>.inst != null)
            {
                Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.GUN_SHOT_SOUND);
            }
            yield return f;
        }
    }

    private void Step_71()
    {
        p_fadeInOut.FadeIn(0f, 0.5f, delegate
        {
            StartStory("E01S11", delegate
            {
                // Last step: after the closing story, the scene changes to the lobby.
                AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
            }, false);
        });
    }

    private void WaitActiveGameObject(GameObject taget, bool active, Callback activeCall)
    {
        // Runs on this component, so the StopAllCoroutines calls in Step_56 and Step_70 would also
        // stop a wait that is still pending.
        StartCoroutine(WaitActive(taget, active, activeCall));
    }

    private IEnumerator WaitActive(GameObject taget, bool targetActive, Callback activeCall)
    {
        WaitForSeconds f = new WaitForSeconds(0.3f);
        // Waits until activeSelf matches targetActive, checking every 0.3 s. If the object never
        // reaches that state, activeCall is never called.
        while (taget.activeSelf != targetActive)
        {
            yield return f;
        }
        // For panels it also waits for alpha to reach 1, so callers go on only after a fade-in has
        // finished. Objects without a UIPanel skip this wait.
        UIPanel panel = taget.GetComponent<UIPanel>();
        if (panel != null)
        {
            while (panel.alpha < 1f)
            {
                yield return f;
            }
        }
        if (activeCall != null)
        {
            activeCall();
        }
    }

    /// <summary>
    /// Focuses the search collider, registers the click handler, and then places the cursor and
    /// message. The click costs stamina and hides both cursor and message before control goes to
    /// the caller's endCall.
    /// </summary>
    private void SetSearchUI(AcE_SEARCH_TYPE type, Callback endCall, string message = "")
    {
        GameObject gameObject = FocusUI(p_goSearchCollider, deleteCollider: true);
        // The collider on the returned object is turned on explicitly so it can take the click.
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        UIEventTrigger component = gameObject.GetComponent<UIEventTrigger>();
        if (type == AcE_SEARCH_TYPE.FristItem)
        {
            _goBlackScreen.SetActive(true);
        }
        // onClick.Add appends, so handlers from earlier SetSearchUI calls stay on the same
        // trigger. Each of them checks _isSearching.
        component.onClick.Add(new EventDelegate(delegate
        {
            if (!_isSearching)
            {
                _isSearching = true;
                // Each accepted search costs 3 stamina.
                SetStamina(-3f);
                _goCusor.SetActive(false);
                _goSystemMessage.SetActive(false);
                if (endCall != null)
                {
                    switch (type)
                    {
                        case AcE_SEARCH_TYPE.FristItem:
                        case AcE_SEARCH_TYPE.Item:
                            if (type == AcE_SEARCH_TYPE.FristItem)
                            {
                                _goBlackScreen.SetActive(false);
                            }
                            // _isSearching is cleared only after the popup is open and endCall has
                            // run, so clicks in the meantime are ignored.
                            WaitActiveGameObject(p_goItemInfo, active: true, delegate
                            {
                                endCall();
                                _isSearching = false;
                            });
                            break;
                        case AcE_SEARCH_TYPE.Enemy:
                            endCall();
                            _isSearching = false;
                            break;
                    }
                }
            }
        }));
        SetCursor(gameObject);
        SetSystemMessage(message);
    }

    /// <summary>
    /// Returns the object from FocusUI so callers can adjust the highlighted copy further, as
    /// Step_41 and Step_65 do.
    /// </summary>
    private GameObject SetTargetFocusUI(GameObject target, Callback onClickCall, string message = "", bool touchPanelEndActive = false)
    {
        // Default alpha shows the dim layer while the target waits. After the click, the layer
        // goes back to 0.01 unless touchPanelEndActive is true.
        p_touchBG.SetDefaultAlpha();
        GameObject gameObject = FocusUI(target, delegate
        {
            _goSystemMessage.SetActive(false);
            if (!touchPanelEndActive)
            {
                p_touchBG.SetBackgroundAlpha(0.01f);
            }
            if (onClickCall != null)
            {
                onClickCall();
            }
        });
        SetCursor(gameObject);
        SetSystemMessage(message);
        return gameObject;
    }

    private void SetInvenTargetFocusUI(int index, Callback onClickCall, string message = "")
    {
        p_touchBG.SetDefaultAlpha();
        // The name is built by simple concatenation: index 5 gives "Inven_05". Only single-digit
        // indexes fit that pattern; 10 would give "Inven_010".
        string name = "Inven_0" + index;
        GameObject gameObject = FocusUI(FindUI(MonoBehaviourInstance<InventoryRotate>.inst.gameObject, name), delegate
        {
            p_touchBG.SetBackgroundAlpha(0.01f);
            if (onClickCall != null)
            {
                onClickCall();
            }
        });
        // The rotation is reset to identity so the focused slot does not appear tilted by the
        // inventory rotator.
        gameObject.transform.localRotation = Quaternion.identity;
        SetCursor(gameObject);
        SetSystemMessage(message);
    }

    private void SetItemPopupMakeButtonTarget(Callback onClickCall, string message = "", bool touchPanelEndActive = false)
    {
        FocusUI(FindUI(p_goItemInfo, "Label_MakeItemList"), deleteCollider: true);
        // The null check covers a MakeItemList object that has no UIPanel; the list label above is
        // focused without one.
        UIPanel component = FocusUI(FindUI(p_goItemInfo, "MakeItemList"), deleteCollider: true).GetComponent<UIPanel>();
        if (component != null)
        {
            component.sortingOrder = (int)component.depth;
        }
        SetTargetFocusUI(FindUI(p_goItemInfo, "Btn_02"), delegate
        {
            if (onClickCall != null)
            {
                onClickCall();
            }
        }, message, touchPanelEndActive);
    }

    private void SetItemMakePopupHighRankButtonTaget(int index, Callback onClickCall, string message = "", bool touchPanelEndActive = false)
    {
        // The displayed index is one-based and the child names are zero-based: index 1 gives
        // "HighRankItem_0".
        SetTargetFocusUI(FindUI(Ingame_Panel<Ingame_MakeItem>.inst.gameObject, "HighRankItem_" + (index - 1)), delegate
        {
            if (onClickCall != null)
            {
                onClickCall();
            }
        }, message, touchPanelEndActive);
        // Moves the cursor 25 units right of the slot's centre after SetCursor has zeroed it.
        SetCursorPosition(25f, 0f);
    }

    private void SetItemMakePopupMakeButtonTarget(Callback onClickCall, string message = "", bool touchPanelEndActive = false)
    {
        SetTargetFocusUI(FindUI(Ingame_Panel<Ingame_MakeItem>.inst.gameObject, "Btn_Make"), delegate
        {
            if (onClickCall != null)
            {
                onClickCall();
            }
        }, message, touchPanelEndActive);
    }

    private void SetMessageBoxUI(List<AcTutorialUI.MessageInfo> messages, Callback endCall)
    {
        AddMessage(messages, delegate
        {
            endCall();
        });
        if (!_setMessageBoxPos)
        {
            // SkinRenderer on the basic panel is the anchor for the box. Its BoxCollider2D size
            // sets the offset.
            GameObject gameObject = FindUI(Ingame_Panel<Ingame_Basic>.inst.gameObject, "SkinRenderer");
            p_messageBox.gameObject.transform.position = gameObject.transform.position;
            BoxCollider2D component = gameObject.GetComponent<BoxCollider2D>();
            Vector3 localPosition = p_messageBox.gameObject.transform.localPosition;
            // Moves the box right by half the collider width plus 100 and up by half the height
            // minus 50. For a 200×300 collider that is +200 in x and +100 in y from the anchor's
            // local position.
            _messageBoxPos = new Vector3(localPosition.x + (component.size.x / 2f + 100f), localPosition.y + (component.size.y / 2f - 50f), 0f);
            _setMessageBoxPos = true;
        }
        // Applied on every call, including the first one, after the offset has been computed.
        p_messageBox.gameObject.transform.localPosition = _messageBoxPos;
    }

    private void SetProfileMessageBoxUI(List<AcTutorialUI.MessageInfo> messages, Callback endCall, bool touchPanelEndActive = false)
    {
        // Unlike SetMessageBoxUI, this shows the dim layer while messages play. The character is
        // focused without a collider so the portrait stays visible above that layer.
        p_touchBG.SetDefaultAlpha();
        SetMessageBoxUI(messages, delegate
        {
            if (!touchPanelEndActive)
            {
                p_touchBG.SetBackgroundAlpha(0.01f);
            }
            if (endCall != null)
            {
                endCall();
            }
        });
        FocusUI(Ingame_Panel<Ingame_Basic>.inst.myCharacter.gameObject, deleteCollider: true);
    }

    private void ShowEnemyAttack(int damage)
    {
        // Plays the enemy's attack through _job with the fixed enemy name. 201 is passed on
        // unchanged.
        _job.EnemyAttack(201, "14M-RFT02", damage);
        SetHealth(-damage);
        // Uses NGUI-style [RRGGBB]text[-] colour tags. The arg string is put into the {0} slot of
        // the localized template on the next line.
        string arg = $"[FEE3AC]{"14M-RFT02"}[-]";
        string text = LocalizationDB.StringFormat("{0}의 [FF4500]공격![-]", arg);
        // The damage number goes into {0} and the colour code into {1} of the second template.
        // That part is added in parentheses after the attack text.
        Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, text + " (" + LocalizationDB.StringFormat("피해 [{1}]{0}[-]", damage.ToString(), "FF4500") + ")", "");
    }

    private void SetHealth(float value)
    {
        // Negative values lower health; ShowEnemyAttack passes -damage.
        Ingame.inst.player.AddHealth(value, 0);
    }

    private void SetStamina(float value)
    {
        // Negative values lower stamina: 3 per search and 5 per move or scene change.
        Ingame.inst.player.AddStamina(value, 0);
    }

    private IEnumerator WaitHeali(int completeHp, Callback end)
    {
        WaitForSeconds f = new WaitForSeconds(0.3f);
        // The target is an int, compared as float against the current health every 0.3 s.
        while (Ingame.inst.player.GetHealth() < (float)completeHp)
        {
            yield return f;
        }
        if (end != null)
        {
            end();
        }
    }

    private void SetCursor(GameObject target)
    {
        _goCusor.SetActive(true);
        // Reparenting makes the cursor follow the target, and the zero position and unit scale
        // then centre it on that target.
        _goCusor.transform.parent = target.transform;
        _goCusor.transform.localPosition = Vector3.zero;
        _goCusor.transform.localScale = Vector3.one;
        // The target's panel depth is set after the cursor is placed on it.
        SetPanelDepth(target);
    }

    private void SetCursorPosition(float x = 0f, float y = 0f)
    {
        _goCusor.transform.localPosition = new Vector3(x, y, 0f);
    }

    private void SetSystemMessage(string message)
    {
        // An empty key hides the message. Callers pass string.Empty instead of null, since Length
        // is read here.
        if (message.Length > 0)
        {
            _lblSystemMessage.text = LocalizationDB.Dynamic(message);
            _goSystemMessage.SetActive(true);
        }
        else
        {
            _goSystemMessage.SetActive(false);
        }
    }

    private GameObject p_goSearchCollider
    {
        // Looked up under the basic panel on first use and cached afterwards.
        get
        {
            if (_goSearchCollider == null)
            {
                _goSearchCollider = FindUI(Ingame_Panel<Ingame_Basic>.inst.gameObject, "SearchCollider");
            }
            return _goSearchCollider;
        }
    }

    private GameObject p_goItemInfo
    {
        // Cached on first use. Every FindUI(p_goItemInfo, ...) in the steps searches inside this
        // popup.
        get
        {
            if (_goItemInfo == null)
            {
                _goItemInfo = Ingame_Panel<Ingame_ItemPopup>.inst.gameObject;
            }
            return _goItemInfo;
        }
    }

    protected AcTutorialOpening p_tutorialOpening
    {
        get
        {
            // The opening UI is created under this object on first access and reused afterwards.
            if (_tutorialOpening == null)
            {
                _tutorialOpening = AcSingleton<AcUIManager>.Instance.CreateUI<AcTutorialOpening>(base.gameObject.transform, "Tutorial_OP", true);
            }
            return _tutorialOpening;
        }
    }

    private void Step_StartPrologueOpening()
    {
        // Paired with the zero-time FadeIn in _Awake. Step_1 starts 0.3 s after the opening's
        // callback hides it.
        p_fadeInOut.FadeOut(0.5f, 0f, null);
        p_tutorialOpening.StartOpening(delegate
        {
            p_tutorialOpening.SetActive(active: false);
            NextStep(Step_1, null, 0.3f);
        });
    }

    private void Step_SetCharacterSetting()
    {
        // Looks up the cursor, system message, black screen and label under this object. Every
        // focus helper depends on these fields.
        _goCusor = AcGameObject.FindChild(base.gameObject, "CursorUI");
        _goSystemMessage = AcGameObject.FindChild(base.gameObject, "SystemMessageUI");
        _goBlackScreen = AcGameObject.FindChild(base.gameObject, "BlackScreenUI");
        AcGameObject.FindComponent<UILabel>(base.gameObject, "Label_SystemMessage", ref _lblSystemMessage);
        MyInfoData myInfoData = new MyInfoData();
        Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
        myInfoData.allInformations = new List<EnemyInfomation>();
        FieldCharacter fieldCharacter = new FieldCharacter();
        fieldCharacter.characterAbility = new CharacterAbility();
        // Character class 4's first ability entry is the base. The fields after it are overwritten
        // with fixed tutorial values: 110 of 139 health and full 104 stamina.
        CharacterClassData characterClassData = GameDB.character.Find(4);
        CharacterStat characterStat = characterClassData.ability[0];
        fieldCharacter.characterAbility = characterStat.CreateCharacterAbility();
        fieldCharacter.characterAbility.maxHealth = 139f;
        fieldCharacter.characterAbility.health = 110f;
        fieldCharacter.characterAbility.maxStamina = 104f;
        fieldCharacter.characterAbility.stamina = 104f;
        fieldCharacter.characterAbility.offence = 14f;
        fieldCharacter.characterAbility.defence = 19f;
        fieldCharacter.potentialSkillId = 6001;
        fieldCharacter.characterAbility.level = 6;
        fieldCharacter.CharacterOffence = 19f;
        fieldCharacter.CharacterDefence = 82f;
        fieldCharacter.activeCharacterSkinType = characterClassData.defaultSkinCode;
        fieldCharacter.characterClass = 4;
        fieldCharacter.userNickname = MY_NAME;
        fieldCharacter.characterGrade = CharacterGrade.ONE_STAR;
        fieldCharacter.characterStance = CharacterStance.BATTLE;
        fieldCharacter.characterHealthStatus = HealthStatus.NORMAL;
        // Capacity 6 also sets how many slots initInventoryItems builds below. Two items start in
        // the inventory.
        fieldCharacter.inventory = new Inventory();
        fieldCharacter.inventory.capacity = 6;
        fieldCharacter.inventory.AddInventoryItem(32004);
        fieldCharacter.inventory.AddInventoryItem(31007);
        fieldCharacter.myWeaponType = AcE_WEAPON_TYPE.PUNCH;
        fieldCharacter.woundTypes = new List<WoundType>();
        fieldCharacter.equipments = new Equipments();
        // A fresh dictionary is created before AddEquipItem fills the six slots, from the weapon
        // to the trinket.
        fieldCharacter.equipments.equips = new Dictionary<int, FieldItem>();
        fieldCharacter.equipments.AddEquipItem(ItemType.WEAPON, 11001);
        fieldCharacter.equipments.AddEquipItem(ItemType.HEAD_PROTECTOR, 21008);
        fieldCharacter.equipments.AddEquipItem(ItemType.CHEST_PROTECTOR, 22017);
        fieldCharacter.equipments.AddEquipItem(ItemType.ARM_PROTECTOR, 23006);
        fieldCharacter.equipments.AddEquipItem(ItemType.LEG_PROTECTOR, 24009);
        fieldCharacter.equipments.AddEquipItem(ItemType.TRINKET, 25008);
        fieldCharacter.weaponVeteranGrades = new List<FamiliarityStatus>();
        // Every weapon type starts with its base familiarity from the class stats and no added
        // value. Punch is then set to 70, matching the weapon type chosen above.
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.GUN,
            baseFamiliarity = characterStat.gunFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.BLADE,
            baseFamiliarity = characterStat.bladeFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.THROW,
            baseFamiliarity = characterStat.throwFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.PUNCH,
            baseFamiliarity = characterStat.punchFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.BOW,
            baseFamiliarity = characterStat.bowFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.BLUNT,
            baseFamiliarity = characterStat.bluntFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.weaponVeteranGrades.Add(new FamiliarityStatus
        {
            weaponType = AcE_WEAPON_TYPE.STAB,
            baseFamiliarity = characterStat.stabFamiliarity,
            addFamiliarity = 0f
        });
        fieldCharacter.SetFamilarityValue(AcE_WEAPON_TYPE.PUNCH, 70f);
        fieldCharacter.perkIdList = new List<int>();
        fieldCharacter.perkIdList.Add(10001);
        fieldCharacter.perkIdList.Add(10101);
        fieldCharacter.perkIdList.Add(10201);
        // The next line casts the player to ScenarioPlayerContext. If the player is another type,
        // the as cast gives null and the call throws.
        myInfoData.fieldCharacter = fieldCharacter;
        (Ingame.inst.player as ScenarioPlayerContext).SetFieldCharacter(myInfoData.fieldCharacter);
        // The game starts at place 18. Step_57 later moves it to 4.
        MonoBehaviourInstance<BackGroundMapEffect>.Instance.ChangeBackGround(18, is_animate: false);
        Ingame_Panel<Ingame_Basic>.inst.SetCurMapPlace(18);
        Ingame_Panel<Ingame_Basic>.inst.initInventoryItems(myInfoData.fieldCharacter.inventory.capacity);
        // Update and Init run before InitFieldCharacter and _job.Init, so both read the character
        // that was just assigned.
        Ingame.inst.Update(myInfoData);
        Ingame.inst.Init();
        Ingame_Panel<Ingame_Basic>.inst.InitFieldCharacter(Ingame.inst.player.fieldCharacter);
        _job.Init();
    }

    private void Step_SetGameSetting()
    {
        // First field info for the opening area. Step_46 replaces it.
        Ingame.inst.game.SetFieldInfo(new List<int>
        {
            8,
            9,
            11,
            13
        }, new List<int>
        {
            16,
            18,
            20
        }, null, 2);
        // Four alive at the start; Step_63 lowers it to 3.
        Ingame_Panel<Ingame_Basic>.inst.SetAliveCount(4);
        AcSingleton<IngamePanelManager>.Instance.closeAllPopupPanel();
        Ingame_Panel<BloodEffect>.inst.open();
        Ingame_Panel<EffectManager>.inst.open();
        Ingame_Panel<Ingame_EnemyInfo>.inst.open();
        Ingame_Panel<Ingame_MakeItem>.inst.ScrollActive(isActiveOn: true);
        Ingame_Panel<Ingame_Basic>.inst.SetAlphaNavigator(1f);
        Ingame_Panel<Ingame_Basic>.inst.SetAlphaInfoCommandPanel(1f);
        Ingame_Panel<Ingame_Basic>.inst.StopFakeTimer();
        Ingame_Panel<Ingame_Basic>.inst.StartGame(false);
        AcSingleton<IngamePanelManager>.Instance.openAllStaticPanel();
        MonoBehaviourInstance<PanelStatusIcon>.inst.InitSkillContext();
        // Runs after Step_SetCharacterSetting, so this loop sees the skill contexts of the
        // scripted character.
        foreach (CharacterSkillContext characterSkillContext in Ingame.inst.player.characterSkillContextList)
        {
            characterSkillContext.UpdateStatus();
        }
        Ingame_Panel<Ingame_Basic>.inst.InitCharacterSpecialty();
        // The rotator's collider is turned off. The steps reach slots through focused slot objects
        // or through OnClickHaveItem.
        MonoBehaviourInstance<InventoryRotate>.inst.ActiveCollider(blCollider: false);
        // The timer is a fixed infinity label, and StopFakeTimer above stops any countdown.
        Ingame_Panel<Ingame_Basic>.inst.SetTimer("∞");
        Ingame_Panel<Ingame_Basic>.inst.potentialButton.SetButttonOpen();
    }
}
