/// <summary>
/// Placeholder popup with empty data and close handlers.
/// </summary>
public class AcUIL_AglaiaPassStoryArchivePopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
