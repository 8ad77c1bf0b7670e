/*
 * Plays a Naninovel script for the story tool. PlayScript starts a coroutine that sets the
 * language and, when localization is on, merges a single L10n_ file from persistent storage into
 * LocalizationDB and waits for the merge to finish. It then starts engine initialization, waits
 * until the engine reports initialized, fetches the state and script-player services, and starts
 * the story. StartAglaiaStory resets local variables and plays through a state reset only when the
 * script field is set. ReformScriptLocalization builds a script by keeping the lines that start
 * with @ or ; from one text and filling the remaining lines, in order, from another.
 */
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Naninovel;
using System;
using System.Text.RegularExpressions;

public class AglaiaStoryPlayer : SingletonMonoBehaviour<AglaiaStoryPlayer>
{
    public static AglaiaStoryPlayer inst => Instance;

    [HideInInspector]
    public string scriptFileName = null;
    [HideInInspector]
    public string scriptFilePath = null;

    StateManager stateManager;
    ScriptPlayer scriptPlayer;

    int episode;
    int step;
    Script script;

    /// <summary>
    /// Matches lines whose first character is @ or ;, which ReformScriptLocalization keeps from the
    /// form script.
    /// </summary>
    const string REGULAR = @"^[@;]";

    public void PlayScript()
    {
        StartCoroutine(ScriptPlay());
    }

    IEnumerator ScriptPlay()
    {
        AcLogger.DebugBlue("[AglaiaStoryPlayer.PlayScript] NaniScript Play Start");

        LocalizationDB.SetLanguage(AglaiaStoryTool.inst.Language);

        if (AglaiaStoryTool.inst.useLocalization)
        {
            string l10nPath = Path.Combine(Application.persistentDataPath, "assetbundles");
            string line = string.Empty;

            if (Directory.Exists(l10nPath))
            {
                string[] paths = Directory.GetFiles(l10nPath, "L10n_*");

                // The file is read only when exactly one L10n_ file exists; with zero or several,
                // line stays empty and the merge is skipped.
                if (paths.Length == 1)
                {
                    try
                    {
                        line = ArchFileHandler.ReadFile(paths[0]);
                    }
                    catch (Exception e)
                    {                      
                        // A failed read is logged, line stays empty, and no merge happens.
                        AcLogger.LogError(e.Message);
                    }
                }

                if(line.Length > 0)
                {
                    // isMerging is set before Merge so the loop below waits until it becomes false
                    // again.
                    LocalizationDB.isMerging = true;
                    LocalizationDB.Merge(line);
                }

                while (LocalizationDB.isMerging)
                {
                    yield return null;
                }
            }

            var titleStr = new StringBuilder(LocalizationDB.Dynamic(string.Format(AglaiaStoryTool.inst.LOCALIZATION_FORMAT
                , AglaiaStoryTool.inst.EpisodeNumber, AglaiaStoryTool.inst.StageNumber)));
        }

        // InitNaniNovel is async void and not awaited, so the coroutine waits on
        // Engine.Initialized instead.
        InitNaniNovel();

        yield return new WaitUntil(() => Engine.Initialized);

        stateManager = Engine.GetService<StateManager>();
        scriptPlayer = Engine.GetService<ScriptPlayer>();

        AcLogger.DebugBlue("[AglaiaStoryPlayer.PlayScript] NaniScript Engine Init : " + scriptPlayer);

        StartAglaiaStory();
    }


    public async void StartAglaiaStory()
    {
        var s = Engine.GetService<CustomVariableManager>();
        s?.ResetLocalVariables();
        // 로컬 변수 초기화

        if (script != null)
        {
            // PreloadAndPlayAsync is passed to ResetStateAsync as a callback rather than called
            // directly, so playback starts from the reset state.
            await stateManager.ResetStateAsync(() =>
            {
                return scriptPlayer.PreloadAndPlayAsync(script);
            });
        }
    }

    void CloseScrpt()
    {
        scriptFileName = string.Empty;
    }

    private async void InitNaniNovel()
    {
        AcLogger.DebugBlue("[AglaiaStoryPlayer.InitNaniNovel] Init!!!");

        await RuntimeInitializer.InitializeAsync();
    }

    void Awake()
    {
    }

    public string ReformScriptLocalization(string origin, ScriptAsset form)
    {
        StringReader reformReader = new StringReader(form.ScriptText);
        StringReader originReader = new StringReader(origin);
        StringWriter writer = new StringWriter();

        var regular = new Regex(REGULAR);

        var deque = new Queue<string>();

        var line = string.Empty;

        while ((line = reformReader.ReadLine()) != null)
        {
            if (regular.IsMatch(line))
            {
                deque.Enqueue(line);
            }
            else
            {
                AllFormDeququ(deque, writer);
                string originLine = originReader.ReadLine();
                // Null is returned only when origin runs out while the form still has a non-empty
                // plain line; an empty form line at that point writes an empty line.
                if (originLine == null && !string.IsNullOrEmpty(line))
                {
                    AcLogger.LogError("[AglaiaStoryManager.ReformScriptLocalization] formScript and reformScript is Not Matched Line. Start Engine Destroy and Return Lobby Scene");

                    return null;
                }
                writer.WriteLine(originLine);
            }
        }

        // Writes any @ or ; lines that follow the last plain line; origin lines beyond the form's
        // plain lines are not written.
        AllFormDeququ(deque, writer);

        return writer.ToString();
    }

    public void AllFormDeququ(Queue<string> queue, StringWriter writer)
    {
        // Count is read once, before the loop, and dequeuing empties the queue in first-in,
        // first-out order.
        int size = queue.Count;

        for (int i = size; i > 0; --i)
        {
            writer.WriteLine(queue.Dequeue());
        }
    }
}
