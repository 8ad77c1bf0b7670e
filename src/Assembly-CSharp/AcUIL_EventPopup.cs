public class AcUIL_EventPopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
