/// <summary>
/// UIL_TechnologyBearPoint 화면.
/// </summary>
public class AcUIL_TechnologyBearPoint : AcUIScene
{
}
