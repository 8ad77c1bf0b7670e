/*
 * Routes battle input. A guard handler swallows everything for 0.12 seconds after the state is
 * entered; after that the shared cursor handlers run, then the attack, run-away and combat-skill
 * keys, which trigger the matching buttons on the basic panel. The three battle actions pass
 * through while the battle mode is SurpriseAttack or CounterAttack. CheckState prefers the
 * minimap, then skill casting, then the battle status, and falls back to BASIC.
 */
using UnityEngine;

internal class BattleStateKeyController : BaseKeyController
{
    private ICursorController cursorController = new BattleCursorContorller();

    private Transform combatCommand;
    private BoxCollider2D combatSkillCol;

    private ArchTweenButton attackBtn;
    private ArchTweenButton runaway;

    private float enterTime;

    public BattleStateKeyController()
    {
        // Registered first so it can block every later handler. For example, after entering at
        // Time.time 10.0, every call before 10.12 returns false and nothing else runs.
        DefAction(ArchActionCode.NONE, (input) =>
        {
            if (this.enterTime + 0.12f > Time.time)
            {
                return false;
            }

            return true;
        }
        );
        // The cursor handlers sit ahead of the battle actions, so a cursor key-down that they
        // consume stops the battle keys for that call.
        BindCursor(this.cursorController);
        this.combatCommand = AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_Basic>.inst.transform, "CombatCommand");
        DefAction(ArchActionCode.BATTLE_ATTACK, delegate(ArchInput input)
        {
            bool result;
            if (input.isKeyDown && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() != BattleMode.SurpriseAttack && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() != BattleMode.CounterAttack)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Basic>.inst.OnClickAttack1();
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
        );
        DefAction(ArchActionCode.BATTLE_RUNAWAY, delegate(ArchInput input)
        {
            bool result;
            if (input.isKeyDown && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() != BattleMode.SurpriseAttack && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() != BattleMode.CounterAttack)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Basic>.inst.OnClickRunAway();
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
        );
        // Looked up once at construction. If it is missing, the combat-skill action always passes
        // the input on.
        this.combatSkillCol = AcGameObject.FindComponent<BoxCollider2D>(this.combatCommand, "Skill/SkillBtn");
        DefAction(ArchActionCode.BATTLE_COMBAT_ATTACK, delegate(ArchInput input)
        {
            bool result;
            // Besides the mode check, the skill button must exist, be active in itself and have
            // its collider enabled.
            if (input.isKeyDown && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() != BattleMode.SurpriseAttack && SingletonMonoBehaviour<BattleManager>.Instance.GetBattleMode() != BattleMode.CounterAttack && !(this.combatSkillCol == null) && this.combatSkillCol.gameObject.activeSelf && this.combatSkillCol.enabled)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Basic>.inst.OnUseCombatSkill();
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
        );
    }

    public override IngameState CheckState()
    {
        // Checked in priority order, so an open minimap wins even during a battle.
        if (Ingame_Panel<Ingame_MiniMap>.inst.IsOpened())
        {
            return IngameState.MINI_MAP;
        }

        if (Ingame_Panel<PanelSkillCasting>.inst.IsOpened())
        {
            return IngameState.CASTRING;
        }

        if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.Battle)
        {
            return IngameState.BATTLE;
        }

        return IngameState.BASIC;
    }

    public override void EnterState()
    {
        // Starts the 0.12-second input guard checked by the first handler.
        enterTime = Time.time;
    }

    public override void ExitState()
    {
    }
}
