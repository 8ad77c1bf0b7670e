/*
 * Scene-level UI container that keeps its parts in a dictionary keyed by an integer part id and
 * shows one part at a time. FindPart and AddPart register parts and point each part back at this
 * scene. ChangeScene closes the previous part, hides all parts and shows the requested one. The
 * notch update, the _ChangeScene hook and the fade-in run only when this scene's type differs from
 * the UI manager's current scene, so SetData should set the type before then. A back press goes
 * first to the scene's hook and then to the current part.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcUIScene : MonoBehaviour
{
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each part id can be registered only once.
	/// </summary>
	public Dictionary<int, AcUIPart> UIPartList = new Dictionary<int, AcUIPart>();
    protected AcE_UI_SCENE sceneType;
    protected AcE_UI_PART curPart;
    public AcE_UI_PART p_curPart {  get { return curPart; } }


	AcFadeControl _fade;
    AcNotchAnchor _notch;

    // ===========================================================
    // External methods
    // ===========================================================
	void Awake()
	{
        // Either component may be absent; ChangeScene null-checks both before use.
        AcGameObject.FindComponent<AcFadeControl>(gameObject, ref _fade);
        AcGameObject.FindComponent<AcNotchAnchor>(gameObject, ref _notch);
        
        // _Awake and _Start both run inside Unity's Awake, before any SetData call has set
        // sceneType.
        _Awake();
		_Start();
	}

    public void SetData(AcE_UI_SCENE type)
    {
        this.sceneType = type;
    }

	public void ChangeScene(int iPrevPartType, int iPartType)
	{
        // Selecting the same part again skips _ClosePart, but the part is still hidden and shown
        // again, so its _ChangePart runs again.
        if (iPrevPartType != iPartType)
        {
            if (UIPartList.ContainsKey(iPrevPartType))
                UIPartList[iPrevPartType]._ClosePart();
        }


		AllHide();

        curPart = (AcE_UI_PART)iPartType;

		ShowPart(iPartType);

		// When the manager already reports this scene type, only the part switch happens, with no
		// notch refresh, hook or fade.
		if(sceneType != AcSingleton<AcUIManager>.Instance.p_curUIScene)
		{
			if(_notch != null)
			{
				_notch.UpdateAnchor();
			}

			_ChangeScene(curPart);

			if(_fade != null)
				_fade.FadeIn(null);
		}
	}
    

    public void CloseScene()
    {
        AllHide();
        // Parts are hidden first, so each part's _ClosePart runs while it is already inactive.
        AllClose();

        _CloseScene();
    }


    public void FindPart<T>(AcE_UI_PART ePart, string strUIName, ref T uiPart) where T : Component
	{
		uiPart = FindPart<T>(ePart, strUIName);
    }

    public T FindPart<T>(AcE_UI_PART ePart, string strUIName) where T : Component
    {
        T t = null;

        AcGameObject.FindComponent<T>(gameObject, strUIName, ref t);

        // If no component was found or it is not an AcUIPart, part is null and setting p_scene
        // throws, so T must be an AcUIPart type.
        AcUIPart part = t as AcUIPart;
        part.p_scene = this;

        UIPartList.Add((int)ePart, part);

        return t;
    }

    public T AddPart<T>(int iPart, string prefab) where T : Component
    {
        T t = AcSingleton<AcUIManager>.Instance.CreateUI<T>(gameObject.transform, prefab);

        AcUIPart part = t as AcUIPart;
        part.p_scene = this;

        UIPartList.Add(iPart, part);

        return t;
    }


    public void AllHide()
	{
        foreach (AcUIPart part in UIPartList.Values)
        {
            part.Show(false);
        }
    }

    void AllClose()
    {
        foreach (AcUIPart part in UIPartList.Values)
        {
            part._ClosePart();
        }
    }

    public void ShowPart(int iPart)
	{
        AcUIPart part = null;

        // An unregistered id is ignored, which leaves every part hidden after ChangeScene.
        if (UIPartList.TryGetValue(iPart, out part) == false)
            return;

        part.Show(true);
        part._ChangePart();
	}
    

    // ===========================================================
    // 각 씬마다 재정의 할 함수
    // ===========================================================
    public bool OnBack()
    {
        if(_OnBack() == true)
            return true;

        // 파트 로직 false 체크
        if (UIPartList.ContainsKey((int)curPart) && UIPartList[(int)curPart]._OnBack() == true)
            return true;

        return false;
    }

    /// <summary>
    /// Clearing _fade after Awake's lookup, for example from _Awake, makes ChangeScene skip the
    /// fade-in.
    /// </summary>
    protected void WillNotPlayFade()
    {
        _fade = null;
    }

    protected void WillNotPlayNotch()
    {
        _notch = null;
    }

    public virtual void _Awake()
	{

	}

	public virtual void _Start()
	{
		
	}

	public virtual void _ChangeScene(AcE_UI_PART partType) 
	{
		
	}

    public virtual void _CloseScene()
    {

    }

    public virtual bool _OnBack()
    {
        return false;
    }
}
