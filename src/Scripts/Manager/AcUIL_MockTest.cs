/// <summary>
/// UIL_MockTest 화면.
/// </summary>
public class AcUIL_MockTest : AcUIScene
{
}
