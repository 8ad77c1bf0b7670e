/*
 * Runs the Naninovel engine for story playback. The first StartStory initializes the engine and
 * caches its services, then calls itself again to do the real work. That call checks its input,
 * stops the BGM, records the story type and bound story manager, and disables every other enabled
 * camera. It then resets engine state and plays the script. EndStory stops the BGM and calls the
 * bound manager's FinishStory. If the story asked for teardown, EndStory also re-enables the
 * cached cameras and destroys the engine. p_isInitialized is read from outside, for example by
 * ReturnPreviousTask, to decide whether the engine needs destroying.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using AglaiaPass.Story;
using BlackSurvival.Model;
using DG.Tweening;
using Naninovel;
using static AcConstants;

public class AcNaninovelManager : AcSingleton<AcNaninovelManager>
{
    /// <summary>
    /// Kept so DestroyNaninovelEngine can remove the root object after Engine.Destroy.
    /// </summary>
    private GameObject _engineRootObject;

    private StateManager _stateManager;
    private ScriptPlayer _scriptPlayer;
    private CameraManager _cameraManager;

    private AcE_StoryType _currentStoryType;
    public AcE_StoryType p_currentStoryType => _currentStoryType;

    public bool p_isInitialized = false;

    /// <summary>
    /// Cameras switched off by SetEngineCamera(true); only these are re-enabled later.
    /// </summary>
    private List<Camera> _cacheCameraList = new List<Camera>();

    private Action _endStoryCallback;

    private AcStoryManagerInterface _bindStoryManager;

    private NaniCustomUIController _customUIController;

    /// <summary>
    /// Chosen per story by StartStory; EndStory reads it to decide whether to tear down.
    /// </summary>
    private bool _isEndDestroy = false;

    /// <summary>
    /// 나니노벨 엔진 초기화
    /// </summary>
    private async Task InitNaninovelEngine()
    {
        AcLogger.DebugBlue("[AcTutorialCutSceneManager.InitNaniNovelEngine] NaninovelEngine Init");

        await RuntimeInitializer.InitializeAsync();

        _engineRootObject = Engine.RootObject;
        p_isInitialized = true;
        _stateManager = Engine.GetService<StateManager>();
        _scriptPlayer = Engine.GetService<ScriptPlayer>();
        _cameraManager = Engine.GetService<CameraManager>();

        UIManager uiManager = Engine.GetService<UIManager>();
        NaniCustomDialogue naniCustomDialogue = uiManager?.GetUI<NaniCustomDialogue>();

        if (naniCustomDialogue != null)
        {
            _customUIController = AcGameObject.FindComponent<NaniCustomUIController>(
                naniCustomDialogue.gameObject, "UIContent", false);
        }
    }

    /// <summary>
    /// 스토리를 시작한다.  
    /// </summary>
    /// <param name="storyType">AcE_StoryType</param>
    /// <param name="script">cut scene script</param>
    public async void StartStory(Script script, AcE_StoryType storyType, AcStoryManagerInterface storyManager,
        Action endStoryCallback = null, bool isEndDestroy = true)
    {
        if (p_isInitialized == false)
        {
            AcLogger.Debug("[AcTutorialCutSceneManager.InitNaniNovelEngine] isInitialized is false. Init Engine begore Restart Story");
            await InitNaninovelEngine();
            // Re-entering runs the checks below with the engine ready. InitNaninovelEngine sets
            // the flag, so the second call does not loop.
            StartStory(script, storyType, storyManager, endStoryCallback, isEndDestroy);
            return;
        }

        // These checks come after initialization, so a null script or NONE type still leaves the
        // engine initialized.
        if (script == null)
        {
            AcLogger.LogError("[AcTutorialCutSceneManager.InitNaniNovelEngine] scriptName is Null or Empty");
            return;
        }

        if (storyType == AcE_StoryType.NONE)
        {
            AcLogger.LogError("[AcTutorialCutSceneManager.InitNaniNovelEngine] storyType is NONE");
            return;
        }

        AcSingleton<AcSoundManager>.Instance.StopBgm();

        _currentStoryType = storyType;
        _endStoryCallback = endStoryCallback;
        _bindStoryManager = storyManager;

        // 엔진 카메라를 Main 으로 설정하고 활성화 한다.
        SetEngineCamera(true);

        // Culling mask 1 is the bit for layer 0 only, so the engine camera renders nothing on
        // other layers.
        _cameraManager.Camera.cullingMask = 1;

        PlayScript(script);
        // PlayScript is not awaited, so this is assigned just after playback starts. It still
        // applies to this story's EndStory.
        _isEndDestroy = isEndDestroy;
    }

    private async void PlayScript(Script script)
    {
       
        // Local custom variables are cleared first, so values from a previous script do not carry
        // over. The state reset then runs the preload-and-play task.
        CustomVariableManager customVariableManager = Engine.GetService<CustomVariableManager>();
        customVariableManager?.ResetLocalVariables();

        await _stateManager.ResetStateAsync(() => { return _scriptPlayer.PreloadAndPlayAsync(script); });
    }

    /// <summary>
    /// 엔진 씬에 카메라를 활성화 시키거나 다시 비활성화 시킨다. 
    /// </summary>
    /// <param name="isActive"></param>
    private void SetEngineCamera(bool isActive)
    {
        if (isActive)
        {
            _cacheCameraList.Clear();

            // Camera.allCameras lists only enabled cameras, so cameras that were already disabled
            // are not cached and stay off afterwards.
            foreach (var otherCamera in Camera.allCameras)
            {
                if (otherCamera != _cameraManager.Camera && otherCamera != _cameraManager.UICamera)
                {
                    _cacheCameraList.Add(otherCamera);
                    otherCamera.GetComponent<Camera>().enabled = false;
                }
            }

            // The MainCamera tag makes Camera.main resolve to the engine camera while the story
            // runs.
            _cameraManager.Camera.tag = "MainCamera";
        }
        else
        {
            _cacheCameraList.ForEach(camera => { camera.GetComponent<Camera>().enabled = true; });
            _cacheCameraList.Clear();
        }
    }

    /// <summary>
    /// 스토리가 종료되면 불려짐
    /// </summary>
    public void EndStory()
    {
        // The BGM stops before FinishStory, so a manager that plays music there, such as the
        // tutorial one, is not cut off.
        AcSingleton<AcSoundManager>.Instance.StopBgm();

        _bindStoryManager?.FinishStory();

        if (_isEndDestroy)
        {
            SetEngineCamera(false);
            DestroyNaninovelEngine();
        }
    }

    /// <summary>
    /// 나니노벨 엔진을 Destroy 시키는 메소드
    /// </summary>
    public void DestroyNaninovelEngine()
    {
        // Without an initialized engine this only logs and returns, so repeated calls do nothing.
        if (!p_isInitialized)
        {
            AcLogger.DebugRed("[AcNaninovelManager.DestroyEngine] NaninovleEngine is Already Initialized");
            return;
        }
        
        _stateManager = null;
        _scriptPlayer = null;
        Engine.Destroy();
        UnityEngine.Object.Destroy(_engineRootObject);

        AcLogger.DebugRed("[AcNaninovelManager.DestroyEngine] NaninovelEngine Destory");
        // Clearing the flag makes the next StartStory initialize the engine again.
        p_isInitialized = false;
    }

    public void ShowNickChangePopup(Action applyCallback = null, Action cancelCallback = null)
    {
       
    }

    public void ShowPopup(string message, Action applyCallback = null, Action cancelCallback = null)
    {
        
    }
}
