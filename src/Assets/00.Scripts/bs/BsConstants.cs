public static class BsConstants
{
    public const string appVersion = "1.0.0";
}
