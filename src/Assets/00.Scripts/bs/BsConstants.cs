/// <summary>
/// Holds the application version as a const, which is copied into each use at compile time.
/// </summary>
public static class BsConstants
{
    public const string appVersion = "2.0.0";
}
