/*
 * Thin wrapper over System.IO, with GetWritablePath returning Application.persistentDataPath. The
 * callback read passes null for a missing file, while the text read throws.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 기기에 쓰고 읽는 파일
/// </summary>
public static class ArchFileHandler
{
    public static string GetWritablePath()
    {
        return Application.persistentDataPath;
    }

    public static void ReadFile(string path, Action<byte[]> callback)
    {
        callback(File.Exists(path) ? File.ReadAllBytes(path) : null);
    }

    public static string ReadFile(string path)
    {
        return File.ReadAllText(path);
    }

    public static void WriteFile(string path, string text)
    {
        File.WriteAllText(path, text);
    }
}
