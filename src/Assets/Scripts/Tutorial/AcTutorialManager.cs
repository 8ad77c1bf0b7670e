/*
 * Singleton that drives all tutorials. Initialize rebuilds the list from hard-coded definitions
 * and skips keys already saved as complete. Update runs only when no tutorial is current and
 * nothing blocks it: no message box or popup, and in the lobby the login event must have finished.
 * It then walks the Ready tutorials in key order and starts the first whose conditions hold and
 * whose UI agrees to run. EndTutorial marks a tutorial Success, saves it, clears the current slot
 * and calls Update again so the next can start at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcTutorialManager : AcSingleton<AcTutorialManager>
{
	private List<AcTutorial> _tutorialList = new List<AcTutorial>();
	private AcTutorial _curTutorial;
	private System.Action _endCallBack;
    private AcNextStepInfo _nextStepInfo;

    /// <summary>
    /// Gates Update. Turning it off through ActiveTutorial also tears down the current tutorial.
    /// </summary>
    private bool _activeTutorial = false;
	/// <summary>
	/// While the lobby scene is loaded, nothing starts until this flag is set from outside.
	/// </summary>
	private bool _finishLoginOpenEvent = false;

    public bool isTutorial;
    public bool isTestTutorial;
    public bool ingameTutorialClear;

	/// <summary>
	/// Bundles a start action, an update action and a delay in the form AcTutorialUI.ChangeStep
	/// takes them.
	/// </summary>
	private class AcNextStepInfo
    {
        private System.Action _start;
        private System.Action _update;
        private float _delatTime;

        //======================= property =======================//
        public System.Action p_start
        {
            get { return _start; }
        }
        public System.Action p_update
        {
            get { return _update; }
        }
        public float p_delatTime
        {
            get { return _delatTime; }
        }

        //======================= method =======================//
        public AcNextStepInfo(System.Action s, System.Action u, float t)
        {
            _start = s;
            _update = u;
            _delatTime = t;
        }
    }

    //======================= property =======================//
    public AcTutorial p_curTutorial
    {
        get { return _curTutorial; }
    }
    public bool p_isRunning
    {
        // A tutorial just picked but put back to Ready by ResetTutorial does not count as running.
        get { return _curTutorial != null && _curTutorial.p_state != AcE_TUTORIAL_STATE.Ready; }
    }
	public System.Action p_endCallBack
	{
		get{ return _endCallBack; }
		set{ _endCallBack = value; }
	}
	public bool p_finishLoginOpenEvent
	{
		get{ return _finishLoginOpenEvent; }
		set{ _finishLoginOpenEvent = value; }
	}

    //======================= method =======================//

    // Use this for initialization
    public void Initialize()
    {
        // Destroys old UI objects and empties the list so it is rebuilt from scratch.
        AllClear();
        GetTutorialData().ForEach(data =>
        {
			// LoadDB returns true for keys saved as complete, and those are left out of the list
			// entirely.
			if (!LoadDB(data.p_key))
			{
				AddTutorial(data);
			}
        });

        ActiveTutorial(true);
    }

    public void ActiveTutorial(bool active)
    {
        _activeTutorial = active;
        if (active == false)
        {
            ResetTutorial();
        }
    }

    public void AllClear()
    {
        foreach (AcTutorial item in _tutorialList)
        {
            if (item != null)
            {
                if (item.p_tutorialUI != null)
                    GameObject.Destroy(item.p_tutorialUI.gameObject);
            }
        }
        _tutorialList.Clear();

        if (_curTutorial != null)
            _curTutorial = null;
    }

    //튜토리얼 리셋
    public void ResetData(int complete)
    {
        Initialize();
        EndTutorial(complete);
    }

	public AcTutorial AddTutorial(AcTutorialData data)
	{
		// A duplicate key is ignored. The method returns the existing tutorial when the key was
		// already present, and null when a new one was added.
		AcTutorial temp = _tutorialList.Find(item => item.p_key == data.p_key);

        if (temp == null)
        {
            _tutorialList.Add(new AcTutorial(data));
        }
		return temp;
	}

    public void Update()
    {
		// Checks run in this order and any one of them skips the whole frame.
		if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene) && !_finishLoginOpenEvent)
			return;

        if (AcSingleton<AcUIManager>.Instance.p_messageBox != null &&
            AcSingleton<AcUIManager>.Instance.p_messageBox.isActiveAndEnabled)
            return;

		if (AcSingleton<AcUIPopupManager>.Instance.GetActivePopup())
			return;
		
        // Only one tutorial runs at a time.
        if (false == _activeTutorial || null != _curTutorial)
            return;

        foreach (AcTutorial item in _tutorialList)
        {
            if (item.p_state != AcE_TUTORIAL_STATE.Ready)
                continue;
            if (item.Update())
            {
                // Run can end a tutorial through its skip path, which calls EndTutorial and so
                // re-enters Update. That nested call may start another tutorial, and the null
                // check then stops this outer loop.
                if (Run(item) || null != _curTutorial)
                    break;
            }
        }
    }
    
    public bool Run(AcTutorial tutorial)
    {
		if (tutorial.p_tutorialUI == null)
        {
            // The UI is instantiated once per tutorial and reused on later runs until it is
            // destroyed.
            GameObject tempPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab(tutorial.p_data.p_preName);
            GameObject temp = GameObject.Instantiate(tempPrefab);

            if (temp == null)
			{
				return false;
			}

			tutorial.p_tutorialUI = temp.GetComponent<AcTutorialUI>();
			// Parents the UI under the UI root if there is one, otherwise under the main camera.
			tutorial.p_tutorialUI.transform.parent = AcSingleton<AcUIManager>.Instance.p_goUIRoot != null ? AcSingleton<AcUIManager>.Instance.p_goUIRoot.transform : Camera.main.gameObject.transform;
			tutorial.p_tutorialUI.transform.localScale = Vector3.one;
			tutorial.p_tutorialUI.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (tutorial.p_tutorialUI == null)
            return false;

        // ResetTutorial finds the live UI by this name in order to destroy it.
        tutorial.p_tutorialUI.gameObject.name = "Tutorial";
        tutorial.p_tutorialUI.gameObject.SetActive(true);// UI를 Active한다.

        tutorial.p_tutorialUI.p_key = tutorial.p_key;
        // The UI can veto the start. It is hidden again and the tutorial stays Ready, so a later
        // Update retries it.
        if (!tutorial.p_tutorialUI._IsRun(tutorial.p_key))
        {
            tutorial.p_tutorialUI.gameObject.SetActive(false);
            return false;
        }

        // 완료 조건이 충족되면 스킵한다.
        if (tutorial.p_tutorialUI._SkipCondition())
        {
			// A met skip condition counts as completion: the tutorial is marked Success and saved
			// without being shown.
			EndTutorial(tutorial.p_key);
            return false;
        }
		else
        {
            tutorial.p_state = AcE_TUTORIAL_STATE.Running;

            _curTutorial = tutorial;
            _curTutorial.p_tutorialUI.StartTutorial();
            
            Debug.LogFormat("<color=red>Dev Log ------  Tutorial Start : Key - {0} </color>", _curTutorial.p_key.ToString());

            return true;
        }
    }
	
    public void ResetTutorial()
    {
        // GameObject.Find returns only an active object with this name. The tutorial's own UI
        // reference is cleared by Reset, so the next Run instantiates a fresh one.
        GameObject temp = GameObject.Find("Tutorial");
        if (temp != null)
            GameObject.Destroy(temp);

        if (_curTutorial != null)
        {
            _curTutorial.Reset();
            _curTutorial = null;
        }
    }
    public AcTutorial GetTutorial(int key)
    {
        return _tutorialList.Find(item => item.p_key == key);
    }
    public bool IsComplete(int key)
    {
        AcTutorial item = GetTutorial(key);
        // Any key not in the list counts as complete, including keys left out at Initialize
        // because they were saved.
        if (item != null && item.p_state != AcE_TUTORIAL_STATE.Success)
            return false;

        return true;
    }
    
    public void NextStep(System.Action start, System.Action update, float delay = 0.5f)
    {
        if (_curTutorial == null)
            return;

		// Forwards straight to the current UI. The delay defaults to half a second.
		_curTutorial.p_tutorialUI.ChangeStep(start, update, delay);
    }
    private void NextStep_Callback()
    {
        if (_nextStepInfo == null || _curTutorial == null)
            return;

        _curTutorial.p_tutorialUI.ChangeStep(_nextStepInfo.p_start, _nextStepInfo.p_update, _nextStepInfo.p_delatTime);
        _nextStepInfo = null;
    }

    public void EndTutorial()
    {
        if (_curTutorial == null)
            return;
        EndTutorial(_curTutorial.p_key);
    }
    public void EndTutorial(int key)
    {
        AcTutorial tutorial = _tutorialList.Find(item => item.p_key == key);
        if (tutorial == null)
            return;

        // The end callback fires at most once, on whichever tutorial ends next, before its UI
        // closes.
        if (_endCallBack != null)
        {
            _endCallBack();
            _endCallBack = null;
        }

        if (tutorial.p_tutorialUI != null)
        {
            tutorial.p_tutorialUI.CloseTutorial();
        }

        // The tutorial stays in the list, but Update skips it because it is no longer Ready.
        tutorial.p_state = AcE_TUTORIAL_STATE.Success;
        if (_curTutorial == tutorial)
        {
            Debug.LogFormat("<color=red>Dev Log ------  Tutorial End : Key - {0} </color>", _curTutorial.p_key.ToString());
            _curTutorial = null;
        }

        // Saving the key makes the next Initialize leave this tutorial out.
        SaveDB(tutorial.p_key);

        // All of Update's guards apply here, so the next tutorial may still wait.
        Update(); // 다음 튜토리얼을 시작한다.
    }
	/// <summary>
	/// Drops the tutorial and destroys its UI; its saved completion is left unchanged.
	/// </summary>
	public void Remove(int key)
	{
		AcTutorial tutorial = _tutorialList.Find(item => item.p_key == key);
		if (tutorial == null)
			return;

		if (tutorial.p_tutorialUI != null)
			GameObject.Destroy(tutorial.p_tutorialUI.gameObject);

		_tutorialList.Remove(tutorial);
	}


	// 해당 오브젝트가 있으면 튜토리얼을 실행하고 있는지 판단한다.
	public bool ActiveObject(string preName)
	{
		GameObject temp = GameObject.Find(preName);
		if (temp == null)
			return false;
		return temp.activeSelf;
	}

    //-------------- Save & Load --------------//
	public bool LoadDB(int key)
	{
        // True means the key is saved as complete.
        return AcSingleton<AcUserConfig>.Instance.GetTutorialList(key);
    }

    public void SaveDB(int key, bool complete = true)
    {
        AcSingleton<AcUserConfig>.Instance.SetTutorialList(key, complete);
	}
    public void ResetDB(int key)
    {
        // Clears the saved completion and rebuilds, so this tutorial becomes eligible again.
        SaveDB(key, false);
        Initialize();
    }
	// 모든 튜토리얼 리셋 용도
	public void ResetDB()
	{
		// Clears the saved completion of every defined key before rebuilding.
		GetTutorialData().ForEach(data =>
		{
            SaveDB(data.p_key, false);
		});

		Initialize();
	}


	//-------------- Data --------------//
	private List<AcTutorialData> GetTutorialData()
    {
        List<AcTutorialData> datas = new List<AcTutorialData>()
        {
            new AcTutorialData( 1, "TutorialUI_CombatTrainingGuide", new List<TutorialConditionData>(){new TutorialConditionData(E_TUTORIAL_CONDITION_TYPE.Scene, AcE_GAMESCENE_TYPE.LobbyScene.ToString()), new TutorialConditionData(E_TUTORIAL_CONDITION_TYPE.NewUser)}),
            new AcTutorialData( 2, "TutorialUI_Research", new List<TutorialConditionData>(){new TutorialConditionData(E_TUTORIAL_CONDITION_TYPE.Scene, AcE_GAMESCENE_TYPE.LobbyScene.ToString()), new TutorialConditionData(E_TUTORIAL_CONDITION_TYPE.PlayerGrade, 6)}),
            new AcTutorialData( 3, "TutorialUI_Prologue", new List<TutorialConditionData>(){new TutorialConditionData(E_TUTORIAL_CONDITION_TYPE.Scene, AcE_GAMESCENE_TYPE.PrologueTutorial.ToString())}),
        };
        // The comparer returns -1 when x's key is smaller, 0 when equal and 1 otherwise, sorting
        // ascending. For keys 2 and 1 it returns 1, so key 1 comes first and gets priority in
        // Update.
        datas.Sort((x, y) => x.p_key <= y.p_key ? x.p_key >= y.p_key ? 0 : -1 : 1);

        return datas;
    }
}
