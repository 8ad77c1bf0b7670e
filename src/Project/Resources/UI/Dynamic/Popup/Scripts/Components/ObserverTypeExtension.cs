/*
 * Converts between the stored observer int and a bool. Only ObserverType.On maps to true, and
 * false maps to Off, so any other int reads as false.
 */
using BlackSurvival.Model;

/// <summary>
/// 대기실 설정의 관전(ObserverType) 순번.
/// </summary>
public static class ObserverTypeExtension
{
    public static bool ConvertObserver(this int observerType)
    {
        return (ObserverType)observerType == ObserverType.On;
    }

    public static int ConvertObserver(this bool hostObserver)
    {
        return (int)(hostObserver ? ObserverType.On : ObserverType.Off);
    }
}
