/*
 * Starts one numbered story episode and step. It builds the script name, asks the player to
 * confirm in a message box, loads the story scene asynchronously, and then passes the name to the
 * shared base StartStory after a short pause. When the story ends, FinishStory loads the lobby and
 * opens the pass detail screen for the same episode. A flag keeps FinishStory from doing this more
 * than once until the next story's Init. If the script resource is missing, a popup gets the
 * episode and step instead. The remaining methods build localization keys from episode and step
 * numbers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;
using DG.Tweening;
using Naninovel;
using UnityEngine.Networking;
using static AcConstants;

public class AcAglaiaStoryManager : AcStoryManager<AcAglaiaStoryManager>, AcStoryManagerInterface
{
    private string _scriptName;
    private int _episode;
    private int _step;

    /// <summary>
    /// Keeps FinishStory from starting the lobby coroutine twice; base StartStory calls Init before
    /// each story, and Init clears it.
    /// </summary>
    private bool _isReturnBack;

    /// <summary>
    /// Seconds both coroutines wait after the scene load reports done, before they continue.
    /// </summary>
    private const float SCENE_CHANGE_INTERVAL_TIME = 0.5f;

    protected override void Init()
    {
        base.Init();

        _isReturnBack = false;
    }

    public void StartAglaiaStory(int episode, int step)
    {
        // Pads each number to at least two digits: episode 3, step 12 gives "E03S12.nani". Values
        // of 100 or more keep all their digits.
        _scriptName = string.Format("E{0:00}S{1:00}.nani", episode, step);
        _episode = episode;
        _step = step;

        // 시나리오가 존재 할 경우 시나리오 화면 이동
        if (AcSingleton<AcResourceManager>.Instance.IsExistResource(_scriptName))
        {
            AcLogger.DebugBlue("[AglaiaStoryManager.StartScript] Aglaia Story Script Found in AssetBundle");

            // The text is key SB_APS_1 formatted with the step's title. Only OK continues; Cancel
            // closes the box and nothing else happens.
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                LocalizationDB.StringFormat("SB_APS_1", LocalizationDB.Dynamic(
                        string.Format("Apass/Title/{0}/{1}", episode, step))),
                AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
                (type) =>
                {
                    if (AcE_MESSAGE_BOX_CONFIRM_TYPE.OK == type)
                    {
                        // Hides the lobby navigation bar before the scene switch, then waits for
                        // the scene through the coroutine below.
                        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.UIActive(false);

                        // 알라이아씬으로 전환한다.
                        AcGlobalObject.Instance.StartCoroutine(LoadAglaiaStoryScene(AcSingleton<AcGameManager>.Instance
                            .ChangeSceneAsync(AcE_GAMESCENE_TYPE.AglaiaStory)));
                    }
                }
            );
        }
        else
        {
            AcLogger.DebugRed("[AglaiaStoryManager.StartScript] Aglaia Story Script Not Found in AssetBundle");
            // No scene change on this path; the popup receives the episode and step as a tuple.
            AcSingleton<AcUIPopupManager>.Instance.p_aglaiaPassStory.SetData(new System.Tuple<int, int>(_episode, _step));
        }
    }

    /// <summary>
    /// The base LoadNaniScript merges this localized body into the script asset. It uses the stored
    /// episode and step, so StartAglaiaStory must run first.
    /// </summary>
    protected override string GetBodyText()
    {
        return GetAglaiaPassBody(_episode, _step);
    }

    /// <summary>
    /// Polls the async scene load once per frame, waits the interval, then starts the story under
    /// the stored name. A null operation falls back to the lobby instead.
    /// </summary>
    IEnumerator LoadAglaiaStoryScene(AsyncOperation operation)
    {
        if (operation == null)
        {
            AcLogger.LogError("[AglaiaStoryManager.StartScript] operation is Null. Async Load Failed");
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
            // ReturnPreviousTask also destroys an initialized engine and requests the lobby scene
            // a second time.
            ReturnPreviousTask();
            yield break;
        }

        // 로딩이 완료되면 시나리오를 진행한다.
        while (!operation.isDone)
        {
            yield return null;
        }

        yield return new WaitForSeconds(SCENE_CHANGE_INTERVAL_TIME);

        StartStory(_scriptName, AcE_StoryType.AGLAIA_STORY);
    }

    /// <summary>
    /// Runs after a finished story: it waits for the lobby load, then switches the UI to the pass
    /// detail view for the stored episode.
    /// </summary>
    IEnumerator LoadAglaiaPassScene(AsyncOperation operation)
    {
        if (operation == null)
        {
            AcLogger.LogError("[AglaiaStoryManager.StartScript] operation is Null. Async Load Failed");
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
            yield break;
        }

        while (!operation.isDone)
        {
            yield return null;
        }

        yield return new WaitForSeconds(SCENE_CHANGE_INTERVAL_TIME);

        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Detail);
        AcSingleton<AcUIManager>.Instance.p_aglaiaPassDetail.SetData(_episode, AcE_AGLAIA_PASS_STATUS.NONE, false, false, true);
    }

    /// <summary>
    /// Called by the base class when a script fails to load, and by the coroutine above. It
    /// destroys the engine only if it was initialized.
    /// </summary>
    public void ReturnPreviousTask()
    {
        if (AcSingleton<AcNaninovelManager>.Instance.p_isInitialized == true)
        {
            AcSingleton<AcNaninovelManager>.Instance.DestroyNaninovelEngine();
        }

        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
    }

    /// <summary>
    /// Reached through AcStoryManagerInterface when AcNaninovelManager.EndStory runs.
    /// </summary>
    public void FinishStory()
    {
        if (_isReturnBack == false)
        {
            AcGlobalObject.Instance.StartCoroutine(LoadAglaiaPassScene(AcSingleton<AcGameManager>.Instance.ChangeSceneAsync(AcE_GAMESCENE_TYPE.LobbyScene)));
            _isReturnBack = true;
        }
    }

    /// <summary>
    /// Returns the base field that StartStory set, so it is empty or unset until a story has
    /// started.
    /// </summary>
    public string GetScriptName()
    {
        return _bindScriptName;
    }

    public string GetAglaiaStoryTitle(int episode)
    {
        return LocalizationDB.Dynamic(string.Format("Apass/Episode{0}/Title", episode));
    }

    public string GetAglaiaPassScenarioTitle(int episode, int step)
    {
        return LocalizationDB.Dynamic(
            string.Format("Apass/Title/{0}/{1}", episode, step));
    }

    public string GetAglaiaPassBody(int episode, int step)
    {
        return LocalizationDB.Dynamic(string.Format("Apass/Desc/{0}/{1}", episode, step));
    }

    /// <summary>
    /// Bundles the episode title, step title and body text into one tuple, looking each up through
    /// the methods above.
    /// </summary>
    public (string epTitle, string scenarioTitle, string scenarioText) GetAglaiaStory(int episode, int step)
    {
        return (GetAglaiaStoryTitle(episode), GetAglaiaPassScenarioTitle(episode, step),
            GetAglaiaPassBody(episode, step));
    }

    public (string scriptName, int episode, int step) GetAglaiaStoryScriptName()
    {
        return (_scriptName, _episode, _step);
    }
    
}
