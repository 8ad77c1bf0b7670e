/// <summary>
/// UIL_MailBox 화면.
/// </summary>
public class AcUIL_MailBox : AcUIScene
{
}
