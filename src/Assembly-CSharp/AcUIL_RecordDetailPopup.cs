/// <summary>
/// A popup that takes no data and does nothing when it closes.
/// </summary>
public class AcUIL_RecordDetailPopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
