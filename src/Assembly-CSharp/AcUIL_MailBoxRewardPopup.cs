public class AcUIL_MailBoxRewardPopup : AcUIPopup
{
    protected override void _SetData(object data) { }

    protected override void _Close() { }
}
