using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// 실행 중인 프로세스(게임과 같은 로그인 세션)에서 알려진 핵 툴을 찾는다.
/// </summary>
public static class AcHackProcessDetector
{
    private static readonly string[] HACK_PROCESS_NAMES =
    {
        "cheatengine", "cheat engine", "artmoney", "gameguardian", "speedhack", "speedgear",
        "wpe pro", "wpepro", "tsearch", "gamehack", "ollydbg", "x64dbg", "x32dbg",
    };

    public static string popupMessage
    {
        get { return LocalizationDB.Dynamic("불법 프로그램이 감지되었습니다.\\n프로그램을 종료한 뒤 다시 실행해 주세요."); }
    }

    /// <summary>
    /// Scans every process in the game's own login session. It lowercases each name and tests
    /// whether any entry of HACK_PROCESS_NAMES occurs in it as a substring. It returns whether
    /// anything matched and gives the matching names joined by commas. popupMessage supplies the
    /// localized text for the warning.
    /// </summary>
    public static bool check(out string processString)
    {
        List<string> found = new List<string>();
        int session = Process.GetCurrentProcess().SessionId;
        foreach (Process process in Process.GetProcesses())
        {
            string name;
            try
            {
                // Restricts the scan to the login session of the current process.
                if (process.SessionId != session)
                    continue;
                name = process.ProcessName;
            }
            catch (System.InvalidOperationException)
            {
                // A process that exits during the scan throws InvalidOperationException when read,
                // and it is skipped.
                continue;
            }

            string lower = name.ToLowerInvariant();
            foreach (string hackName in HACK_PROCESS_NAMES)
            {
                // A substring match, so a longer name that contains an entry also matches. The
                // entries are lowercase, so the lowercased name makes the test case-insensitive.
                if (lower.Contains(hackName))
                {
                    found.Add(name);
                    // Stops after the first hit, so each process is listed once even if several
                    // entries match.
                    break;
                }
            }
        }

        // An empty string when nothing matched; names keep their original case.
        processString = string.Join(",", found);
        return found.Count > 0;
    }
}
