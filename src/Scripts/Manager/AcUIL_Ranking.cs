/// <summary>
/// UIL_Ranking 화면.
/// </summary>
public class AcUIL_Ranking : AcUIScene
{
}
