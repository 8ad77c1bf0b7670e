public class AcUIL_NoticePopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
