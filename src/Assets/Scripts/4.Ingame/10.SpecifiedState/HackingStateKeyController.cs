
/// <summary>
/// Handles the choices panel: one key runs choice 1 and another runs choice 2, both on key-down and
/// both consuming the input. CheckState reports HACKING while that panel is open, GAME_OVER when
/// the game mode is PASSCODE, and BASIC otherwise.
/// </summary>
public class HackingStateKeyController : BaseKeyController
{
    public HackingStateKeyController()
    {
        DefAction(ArchActionCode.HACKING_USE_CODE, (input) =>
        {
            if (input.isKeyDown)
            {
                Ingame_Panel<Ingame_Choices>.inst.ExcuteSelect(1);
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.HACKING_CLOSE, (input) =>
        {
            if (input.isKeyDown)
            {
                Ingame_Panel<Ingame_Choices>.inst.ExcuteSelect(2);
                return false;
            }
            return true;
        });
    }

    public override void EnterState()
    {
    }

    public override void ExitState()
    {
    }

    public override IngameState CheckState()
    {
        if (Ingame_Panel<Ingame_Choices>.inst.IsOpened()) 
        {
            return IngameState.HACKING;
        }

        if(AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PASSCODE)
        {
            return IngameState.GAME_OVER;
        }
        
        return IngameState.BASIC;
    }
}
