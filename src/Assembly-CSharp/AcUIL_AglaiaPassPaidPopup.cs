public class AcUIL_AglaiaPassPaidPopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
