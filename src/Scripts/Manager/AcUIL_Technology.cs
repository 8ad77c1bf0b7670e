/// <summary>
/// UIL_Technology 화면.
/// </summary>
public class AcUIL_Technology : AcUIScene
{
}
