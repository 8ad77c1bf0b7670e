/// <summary>
/// A popup with empty data and close steps, adding nothing to AcUIPopup.
/// </summary>
public class AcUIL_RewardPopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
