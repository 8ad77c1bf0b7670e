using System;
using System.Linq;

public static class ReadyRoomTypeExtension
{
    // 대기실 설정 목록: 값 순서대로의 표시 이름 (고른 순번이 곧 값)
    public static string[] GetRoomModList<T>() where T : Enum
    {
        return Enum.GetNames(typeof(T)).Select(LocalizationDB.Dynamic).ToArray();
    }
}
