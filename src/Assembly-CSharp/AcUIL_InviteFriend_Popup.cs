public class AcUIL_InviteFriend_Popup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
