/*
 * Popup base that fades itself in and out and takes a block of panel depths from a shared counter
 * on the popup manager. SetData numbers each child UIPanel upward from the manager's current depth
 * and advances that counter. Close, after fading out, and OnDestroy give the depths back by
 * subtracting the count this popup took. Initialize must run first, because it finds the fade
 * control that SetData and Close use without a null check.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public abstract class AcUIPopup : MonoBehaviour
{
	public void Initialize()
	{
        AcGameObject.FindComponent<AcFadeControl>(gameObject, ref _fade);

        // Either named child may be missing, and SetCloseButton then wires nothing for it.
        SetCloseButton("Sprite_Black");
        SetCloseButton("Button_Close");
        _Awake();
    }


    public void SetData(object data = null)
	{
        SetPanelDepth();
		gameObject.SetActive(true);
		AcSingleton<AcUIPopupManager>.Instance.ActivePopup(this, true);
		AcSingleton<AcSoundManager>.Instance.PlayFx (AcE_SOUND_FX_TYPE.UI_POPUP_OPEN);

        _SetData(data);

		_fade.FadeIn(null, 0.3f);
	}

	public bool OnBack()
	{
        // A subclass override that returns true consumes the back press before the popup would
        // close itself.
        if( _OnBack() == true )
            return true;

		if(gameObject.activeSelf)
		{
			Close();
			return true;
		}

		return false;
	}

    void OnDestroy()
    {
        ReturnPopupDepth();
    }

	public virtual void Close()
	{
		AcSingleton<AcUIPopupManager>.Instance.ActivePopup(this, false);
		AcSingleton<AcSoundManager>.Instance.PlayFx (AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE);

		_fade.FadeOut(
			delegate
			{
                _Close();
                // Depths are returned only after the fade-out, so they stay reserved while the
                // popup is still visible; ReturnPopupDepth zeroes _depthCount, so the later return
                // in OnDestroy subtracts nothing.
                ReturnPopupDepth();
                gameObject.SetActive(false);
			},
		0.3f);
	}
	
    /// <summary>
    /// 팝업의 UIPanel의 Depth를 셋팅하는 함수
    /// </summary>
    void SetPanelDepth()
    {
        // Releasing first means a repeated SetData on an open popup does not take a second block
        // of depths.
        ReturnPopupDepth();

        _topDepth = AcSingleton<AcUIPopupManager>.Instance.p_depth;

        RefreshPanelDepth();
    }

    protected T CreateUI<T>(Transform parent, string prefab, bool addComponent = true) where T : Component
    {
        T t = AcSingleton<AcUIManager>.Instance.CreateUI<T>(parent, prefab, addComponent);
        // All child panels are renumbered from _topDepth; after the example below, a fourth panel
        // gets depths 13 to 16, and manager depth and _depthCount both grow by 4, to 17 and 7, so
        // they stay in step.
        RefreshPanelDepth();
        return t;
    }

    void RefreshPanelDepth()
    {
        List<UIPanel> listPanel = new List<UIPanel>() ;
        AcGameObject.FindComponentsInchild<UIPanel>(gameObject, ref listPanel);

        // With no child panels, neither the counter nor _depthCount moves.
        if (listPanel.Count <= 0)
            return;

        // Example: with manager depth 10 and three panels, they get 10, 11 and 12, and the manager
        // depth becomes 13 with _depthCount 3.
        listPanel.ForEach((panel) =>
        {
            panel.depth = _topDepth;
            _topDepth++;
            _depthCount++;
        });

        AcSingleton<AcUIPopupManager>.Instance.p_depth = _topDepth;
    }

    void ReturnPopupDepth()
    {
        if(_depthCount <= 0)
            return;

        // Only this popup's own count is subtracted, so depths taken by popups opened later stay
        // counted.
        AcSingleton<AcUIPopupManager>.Instance.p_depth -= _depthCount;
        _depthCount = 0;
    }


    void SetCloseButton(string btnName)
    {
        GameObject btn = AcGameObject.FindChild(gameObject, btnName);
        if (btn == null)
            return;

        AcUIButton.EventClick(btn, Close, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected abstract void _SetData(object data);
    protected abstract void _Close();

    protected virtual void _Awake() { }
    protected virtual bool _OnBack() { return false; }

    AcFadeControl _fade;

    /// <summary>
    /// Number of depths this popup currently holds from the manager's counter; zero means nothing
    /// to return.
    /// </summary>
    int _depthCount = 0;
    /// <summary>
    /// The next depth to give a child panel, and the value written back to the manager.
    /// </summary>
    int _topDepth = 0;

}
