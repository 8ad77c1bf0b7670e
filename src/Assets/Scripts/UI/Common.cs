public static class Common
{
    // 고른 것이 없음 (아이템 코드 등)
    public const int NothingValue = 0;
}
