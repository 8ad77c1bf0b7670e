/*
 * Handles key input for the in-game field screen when no panel has taken over. The constructor
 * registers one handler per action code, each opening a panel, starting a search, moving the
 * inventory cursor or using a potential or field skill, and then binds the shared cursor
 * controller. Each handler returns false once it has acted on a key-down and true otherwise.
 * Buttons under the basic panel's FieldCommand node are looked up once at construction; their
 * actions are registered only if the button is found and act only while its collider is enabled.
 * CheckState picks the next state from whichever panel is open, and ResetCursor puts away a
 * visible inventory cursor before a panel opens.
 */
using UnityEngine;

/// <summary>
/// 机体安全空闲状态（基础）
/// </summary>
class IdleStateKeyController:BaseKeyController {
    ArchInput smartStick;
    ArchInput smartKeyboard;
    /// <summary>
    /// Set when the potential button is used and cleared by the next field-skill key-down, which
    /// then skips the skill; see BASIC_USE_FIELD_SKILL.
    /// </summary>
    bool IsUsedPotential;

    /// <summary>
    /// One cursor controller shared by the inventory slot actions, ResetCursor and ExitState, and
    /// bound to the base class at the end of the constructor.
    /// </summary>
    ICursorController cursorController = new IdleCursorController();

    public IdleStateKeyController():base() {
        // Returns false while a search is running or the main collider object is active, and true
        // otherwise; the key state itself is not checked here.
        DefAction(ArchActionCode.NONE, input => {
            if (MonoBehaviourInstance<SearchManager>.inst.currentSequence == SearchManager.SequenceSearch.Searching ||
                MonoBehaviourInstance<Ingame_MainCollider>.inst.gameObject.activeSelf)
                return false;
            return true;
        });

        //回忆匣取消选择
        DefAction(ArchActionCode.CASTRING_CANCLE, input => {
            // Acts only while the casting UI is open; in every other case the key is left alone
            // and the handler returns true.
            if (input.isKeyDown && MonoBehaviourInstance<CastingUI>.inst.IsOpened()) {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                return false;
            }

            return true;
        });

        //开始搜索
        DefAction(ArchActionCode.BASIC_SEARCH, input => {
            // The search starts only if the basic panel reports it is ready; a key-down that
            // arrives while not ready returns true.
            if (input.isKeyDown && Ingame_Panel<Ingame_Basic>.inst.IsReadySearch()) {
                ResetCursor();
                MonoBehaviourInstance<SearchManager>.inst.Search();
                return false;
            }
            return true;
        });

        //上移装备选择
        DefAction(ArchActionCode.BASIC_UP_ITEM_SLOT, input => {
            if (input.isKeyDown) {
                // The first press only places the cursor on the inventory node and later presses
                // move it, so coming from another node takes two presses to move one step.
                if (cursorController.CheckNode("inven"))
                    cursorController.Move(CursorMover.UP);
                else cursorController.SetNode("inven");
                return false;
            }
            return true;
        });
        //下移装备选择
        DefAction(ArchActionCode.BASIC_DOWN_ITEM_SLOT, input => {
            if (input.isKeyDown) {
                // Same two-step behaviour as the up action, moving down instead.
                if (cursorController.CheckNode("inven"))
                    cursorController.Move(CursorMover.DOWN);
                else cursorController.SetNode("inven");
                return false;
            }
            return true;
        });
        //打开回忆匣
        DefAction(ArchActionCode.BASIC_OPEN_MEMORY_BOX, input => {
            if (input.isKeyDown) {
                if (MonoBehaviourInstance<CastingUI>.inst.IsOpened()) //如果回忆匣准备发动点的时候
                    MonoBehaviourInstance<CastingUI>.inst.Close();  //直接关闭
                else {
                    // When the casting UI is closed, a visible cursor is cleared before the memory
                    // box panel opens.
                    ResetCursor();
                    Ingame_Panel<Ingame_Basic>.inst.OnClickRememberButton();
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

                }
                return false;
            }
            return true;
        });

        //打开阵容面板
        DefAction(ArchActionCode.BASIC_OPEN_ALIVELIST, input => {
            if (input.isKeyDown) {
                ResetCursor();
                Ingame_Panel<Ingame_AliveList>.inst.openPopup();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                return false;
            }
            return true;
        });

        //打开睡眠区面板
        var restbtnCollider = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_Basic>.inst.transform, "FieldCommand/Button_02");
        if (restbtnCollider != null) {
            DefAction(ArchActionCode.BASIC_OPEN_REST, input => {
                if (input.isKeyDown) {
                    // A disabled collider turns the key into a no-op, yet the key-down still
                    // returns false.
                    if (restbtnCollider.enabled) {
                        // An open casting UI is ended before the rest panel opens.
                        if (MonoBehaviourInstance<CastingUI>.inst.IsOpened()) {
                            MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                        }
                        ResetCursor();
                        Ingame_Panel<Ingame_Rest>.inst.openPopup();
                        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    }
                    return false;
                }
                return true;
            });
        }

        //打开小地图
        var minimapbtnCollider = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_Basic>.inst.transform, "FieldCommand/Button_01");
        if (minimapbtnCollider != null) {
            DefAction(ArchActionCode.BASIC_OPEN_MINIMAP, input => {
                if (input.isKeyDown) {
                    if (minimapbtnCollider.enabled) {
                        ResetCursor();
                        Ingame_Panel<Ingame_Basic>.inst.OnClickMoveBtn();
                        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    }
                    return false;
                }
                return true;
            });
        }

        //打开姿态面板
        var stancebtnCollider = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_Basic>.inst.transform, "FieldCommand/Button_03");
        if (stancebtnCollider != null) {
            DefAction(ArchActionCode.BASIC_OPEN_STANCE, input => {
                if (input.isKeyDown) {
                    if (stancebtnCollider.enabled) {
                        ResetCursor();
                        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                        Ingame_Panel<Ingame_Basic>.inst.OnClickChangeStanceBtn();
                    }
                    return false;
                }
                return true;
            });
        }
        //打开角色面板
        DefAction(ArchActionCode.BASIC_OPEN_CHARACTER, input => {
            if (input.isKeyDown) {
                ResetCursor();
                Ingame_Panel<Ingame_CharInfo>.inst.openPopup();
                return false;
            }
            return true;
        });
        //打开导航面板
        DefAction(ArchActionCode.BASIC_OPEN_NAVIGATION, input => {
            if (input.isKeyDown) {
                ResetCursor();
                MonoBehaviourInstance<Ingame_TreeNavigator>.Instance.OnOpenSelectPanel();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                return false;
            }
            return true;
        });
        //发动潜能
        var potentialCollider = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_Basic>.inst.transform, "FieldCommand/Potential/PotentialBtn");
        if (potentialCollider != null) {
            DefAction(ArchActionCode.BASIC_USE_POTENTIAL, input => {

                if (input.isKeyDown) {
                    if (potentialCollider.enabled) {
                        ResetCursor();
                        // Inside this branch the collider is enabled, so the flag becomes true and
                        // the next field-skill key-down is taken up by clearing it.
                        IsUsedPotential = potentialCollider.enabled;
                        Ingame_Panel<Ingame_Basic>.inst.OnUsePotential();
                        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    }
                    return false;
                }
                return true;
            });
        }
        //发动技能
        var fieldSkillCollider = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_Basic>.inst.transform, "FieldCommand/Skill/SkillBtn");
        if (fieldSkillCollider != null) {
            DefAction(ArchActionCode.BASIC_USE_FIELD_SKILL, input => {
                if (input.isKeyDown) {
                    if (fieldSkillCollider.enabled) {
                        if (MonoBehaviourInstance<CastingUI>.inst.IsOpened()) { //回忆匣准备发动点的时候
                            MonoBehaviourInstance<CastingUI>.inst.OnEnd();  //进行回忆匣事件的回调方法
                        }
                        // Worked case: pressing potential and then skill sets and then clears
                        // IsUsedPotential, so that skill press fires no skill but still plays the
                        // sound; a second skill press, if search is ready, calls OnUseFieldSkill.
                        if (IsUsedPotential) {
                            IsUsedPotential = false;
                        } else if (Ingame_Panel<Ingame_Basic>.inst.IsReadySearch()) {
                            ResetCursor();
                            Ingame_Panel<Ingame_Basic>.inst.OnUseFieldSkill();
                        }
                        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    }
                    return false;
                }
                return true;
            });
        }
        BindCursor(cursorController);
    }

    /// <summary>
    /// Checks panels in a fixed priority order and returns the first match, falling back to BASIC.
    /// Example: with both the item popup and the rest panel open, ITEMPOPUP wins because it is
    /// checked earlier; game over or win comes before everything, and a battle comes before every
    /// panel checked after the minimap.
    /// </summary>
    override public IngameState CheckState() {
        if (Ingame_Panel<GameOverEffect>.inst.IsOpened() || Ingame_Panel<GameWinEffect>.inst.IsOpened())
            return IngameState.GAME_OVER;
        if (Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
            return IngameState.ITEMPOPUP;
        if (Ingame_Panel<Ingame_MiniMap>.inst.IsOpened())
            return IngameState.MINI_MAP;
        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
            return IngameState.BATTLE;
        if (Ingame_Panel<Ingame_RememberBox>.inst.IsOpened())
            return IngameState.REMAMBER_BOX;
        if (Ingame_Panel<Ingame_AliveList>.inst.IsOpened())
            return IngameState.ALIVE_LIST;
        if (Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
            return IngameState.CHARACTER;
        if (Ingame_Panel<Ingame_Rest>.inst.IsOpened())
            return IngameState.REST;
        if (Ingame_Panel<Ingame_MakeItem>.inst.IsOpened())
            return IngameState.MAKE_ITEM;
        if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst.targetSelectList.gameObject.activeSelf)
            return IngameState.NAVIGATOR;
        if (Ingame_Panel<Ingame_Corpse>.inst.IsOpened())
            return IngameState.CORPSE;
        if (Ingame_Panel<ChattingManager>.inst.IsOpened())
            return IngameState.CHAT;
        if (Ingame_Panel<PanelSkillCasting>.inst.IsOpened())
            return IngameState.CASTRING;
        if (Ingame_Panel<Ingame_Choices>.inst.IsOpened())
            return IngameState.HACKING;
        return IngameState.BASIC;
    }

    /// <summary>
    /// Cancels the shared cursor when the idle state is left.
    /// </summary>
    public override void ExitState() {
        cursorController.Cancel();
    }

    /// <summary>
    /// Acts only while the cursor is visible: it moves the cursor to the inventory node, cancels it
    /// there and sets the inventory frame to 0.3 alpha; with a hidden cursor nothing changes.
    /// </summary>
    void ResetCursor() {
        if (MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible) {
            cursorController.SetNode("inven");
            cursorController.Cancel();
            CommandOverlay.Instance.SetInvenFrameAlpha(0.3f);
        }
    }
}
