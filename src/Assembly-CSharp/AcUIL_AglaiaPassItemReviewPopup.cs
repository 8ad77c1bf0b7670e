/// <summary>
/// Placeholder popup that sets nothing and does nothing on close.
/// </summary>
public class AcUIL_AglaiaPassItemReviewPopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
