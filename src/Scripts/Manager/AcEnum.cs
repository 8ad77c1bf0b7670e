/*
 * Small generic helpers over System.Enum for parsing names, converting ints, checking whether a
 * value is defined and listing all values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 열거형 변환: 문자열/정수에서 값으로, 정의된 값 확인, 모든 값.
/// </summary>
public static class AcEnum
{
    public static T Convert<T>(string name) where T : Enum
    {
        // Matches names case-insensitively; an unknown name throws ArgumentException.
        return (T)Enum.Parse(typeof(T), name, true);
    }

    public static T ConvertInt<T>(this int value) where T : Enum
    {
        // Performs no check, so for example 99 yields an undefined value of T.
        return (T)Enum.ToObject(typeof(T), value);
    }

    public static bool IsDefined<T>(object value) where T : Enum
    {
        return Enum.IsDefined(typeof(T), value);
    }

    public static bool IsDefinedInt<T>(int value) where T : Enum
    {
        // Enum.IsDefined throws if T's underlying type is not int.
        return Enum.IsDefined(typeof(T), value);
    }

    public static List<T> GetValues<T>() where T : Enum
    {
        // Returns a new list in the enum's value order.
        return new List<T>((T[])Enum.GetValues(typeof(T)));
    }
}
