/*
 * Base class for story singletons. StartStory resets the fields, stores the name, type, callback
 * and teardown choice, and then loads and starts the script. Loading merges localized body text
 * into a script asset that acts as a form. Form lines starting with '@' or ';' are kept, and every
 * other form line is replaced by the next line of text. The result goes to AcNaninovelManager.
 * Derived classes supply GetBodyText and implement AcStoryManagerInterface, and the derived
 * instance receives the ReturnPreviousTask and FinishStory calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BlackSurvival.Model;
using DG.Tweening;
using Naninovel;
using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;
using static AcConstants;

public class AcStoryManager<T> : AcSingleton<T> where T : class, new()
{
    private const string FORM_PATTERN = "@";
    /// <summary>
    /// Matches lines whose first character is '@' or ';'; only these form lines survive the merge.
    /// </summary>
    private const string REGULAR = "^[@;]";
    protected Script _script;
    protected string _bindScriptName;
    protected AcE_StoryType _bindStoryType;
    protected Action _endStoryCallback;

    protected bool _isEndDestroy = true;

    /// <summary>
    /// Set by StartStory from `this as AcStoryManagerInterface`. It is null when the derived type
    /// does not implement the interface, and the `?.` calls then skip silently.
    /// </summary>
    private AcStoryManagerInterface _bindStoryManager;

    protected virtual void Init()
    {
        _bindScriptName = string.Empty;
        _bindStoryType = AcE_StoryType.NONE;
        _script = null;
        _endStoryCallback = null;
        _isEndDestroy = true;
    }

    protected void StartStory(string scriptName, AcE_StoryType storyType, Action endStoryCallback = null, bool isEndDestroy = true)
    {
        Init();
        _bindScriptName = scriptName;
        _bindStoryType = storyType;
        _endStoryCallback = endStoryCallback;
        _bindStoryManager = this as AcStoryManagerInterface;
        _isEndDestroy = isEndDestroy;

        // StartScript runs even after a load failure. In the first two failure paths _script is
        // still null from Init, so AcNaninovelManager logs an error and stops.
        LoadNaniScript();
        StartScript();
    }

    protected virtual void LoadNaniScript()
    {
        ScriptAsset scriptAsset = AcSingleton<AcResourceManager>.Instance.Load(_bindScriptName) as ScriptAsset;
        if (scriptAsset == null)
        {
            AcLogger.LogError("[AcStoryManager.LoadNaniScript] NaniScript is Null");
            _bindStoryManager?.ReturnPreviousTask();
            return;
        }

        // An empty body counts as a failure, and the base GetBodyText returns empty, so a derived
        // class must override it to use this path.
        StringBuilder text = new StringBuilder(GetBodyText());
        if (text.Length <= 0)
        {
            AcLogger.LogError("[AcStoryManager.LoadNaniScript] Locailzation Text is Null");
            _bindStoryManager?.ReturnPreviousTask();
            return;
        }

        // Turns the two-character sequences backslash-r and backslash-n into real CR and LF, so
        // single-line localized text splits into script lines.
        text.Replace("\\r", "\r").Replace("\\n", "\n");

        _script = new Script(scriptAsset.name, ReformScriptLocalization(text.ToString(), scriptAsset));
        if (_script.Lines.Count <= 0)
        {
            AcLogger.LogError("[AcStoryManager.LoadNaniScript] Locailzation Text is Null || Script = " + _script.Name);
            _bindStoryManager?.ReturnPreviousTask();
            return;
        }

        AcLogger.DebugBlue("[AglaiaStorySceneManager.LoadNaniScript] NaniScript Load Success");
    }

    protected virtual void StartScript()
    {
        AcSingleton<AcNaninovelManager>.Instance.StartStory(_script, _bindStoryType, _bindStoryManager, _endStoryCallback, _isEndDestroy);
    }

    protected virtual string GetBodyText()
    {
        AcLogger.LogError("[AglaiaStorySceneManager.GetBodyText] Please Override this Method");
        return string.Empty;
    }

    protected string ReformScriptLocalization(string origin, ScriptAsset form)
    {
        StringReader formReader = new StringReader(form.ScriptText);
        StringReader textReader = new StringReader(origin);
        StringWriter sWriter = new StringWriter();
        Queue<string> formQueue = new Queue<string>();


        string formLine = string.Empty;

        Regex regular = new Regex(REGULAR);

        while ((formLine = formReader.ReadLine()) != null)
        {
            // 폼으로 만들어주어야 하는 문자 일경우 Queue 입력
            if (regular.IsMatch(formLine))
            {
                formQueue.Enqueue(formLine);
                continue;
            }

            //폼이 들어가 있는지 검사하여 Queue 에 값이 있으면 넣어준다.
            AllFormDequeue(formQueue, sWriter);

            // 폼을 만들어주는 문자가 아니면 
            // Queue 에 빌때까지 넣어주고 써본다.
            string reformScript = textReader.ReadLine();
            // An empty form line also consumes a text line. If the text has run out there,
            // WriteLine(null) writes an empty line instead of failing.
            if (reformScript == null && !string.IsNullOrEmpty(formLine))
            {
                AcLogger.LogError("[AglaiaStoryManager.ReformScriptLocalization] formScript and reformScript is Not Matched Line. Start Engine Destroy and Return Lobby Scene");
                return null;
            }
            sWriter.WriteLine(reformScript);
        }

        //폼이 들어가 있는지 검사하여 Queue 에 값이 있으면 넣어준다.
        AllFormDequeue(formQueue, sWriter);

        return sWriter.ToString();
    }

    private void AllFormDequeue(Queue<string> queue, StringWriter writer)
    {
        while (queue.Count > 0)
        {
            writer.WriteLine(queue.Dequeue());
        }
    }
}
