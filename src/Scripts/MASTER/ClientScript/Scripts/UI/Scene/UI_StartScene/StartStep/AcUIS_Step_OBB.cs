/*
 * Start-up step that waits for the main Android expansion file. If the file is already present it
 * ends at once; otherwise it starts a fetch, and Update checks for the file about once per second,
 * calling End when it appears. On a non-Android device, or when the expansion path is null, it
 * logs an error and returns without calling End.
 */
using UnityEngine;

public class AcUIS_Step_OBB : AcUIS_StepBase
{
    private bool _startOBB = false;
    /// <summary>
    /// Seconds left until the next file check; set back to 1 after each check.
    /// </summary>
    private float _downTimeCheck = 1f;

    protected override void _Excute()
    {
        AcLogger.Log("<===========================> OBB Step 1");
        _startOBB = false;

        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            AcLogger.LogError("Use GooglePlayDownloader only on Android device!");
            return;
        }

        AcLogger.Log("<===========================> OBB Step 2");

        string destPath = GooglePlayDownloader.GetExpansionFilePath();
        if (destPath == null)
        {
            AcLogger.LogError("External storage is not available!");
            return;
        }

        string mainPath = GooglePlayDownloader.GetMainOBBPath(destPath);
        AcLogger.Log("<===========================> OBB Step 2 : " + destPath);

        if (mainPath == null)
        {
            AcLogger.Log("<===========================> OBB Step 3-1");
            GooglePlayDownloader.FetchOBB();
            _startOBB = true;
        }
        else
        {
            AcLogger.Log("<===========================> OBB Step 3-2");
            End();
        }
    }

    void Update()
    {
        if (_startOBB == true)
        {
            // A check happens on the first frame where the counter drops below zero, so checks are
            // roughly one second apart whatever the frame rate.
            _downTimeCheck -= Time.deltaTime;
            if (_downTimeCheck < 0)
            {
                _downTimeCheck = 1;
                string destPath = GooglePlayDownloader.GetExpansionFilePath();
                string mainPath = GooglePlayDownloader.GetMainOBBPath(destPath);
                if (mainPath != null)
                {
                    End();
                }
            }
        }
    }

}
