
/// <summary>
/// Handles input while the skill-casting panel is open. A cancel key plays a click, hides that
/// panel and consumes the input. CheckState stays in CASTRING until the panel is no longer open.
/// </summary>
internal class CastingStateKeyController : BaseKeyController
{
    public CastingStateKeyController()
    {
        DefAction(ArchActionCode.CASTRING_CANCLE, (input) =>
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<PanelSkillCasting>.inst.Hide();

                return false;
            }
            return true;
        });
    }
    
    public override IngameState CheckState()
    {
        if (Ingame_Panel<PanelSkillCasting>.inst.IsOpened())
        {
            return IngameState.CASTRING;
        }

        return IngameState.BASIC;
    }
}
