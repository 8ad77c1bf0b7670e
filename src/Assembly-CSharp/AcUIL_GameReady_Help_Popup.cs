public class AcUIL_GameReady_Help_Popup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
