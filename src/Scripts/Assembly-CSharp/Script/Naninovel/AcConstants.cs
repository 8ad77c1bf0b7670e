/// <summary>
/// An empty static class that declares no members at all.
/// </summary>
public static class AcConstants
{
}
