/*
 * Shows one BigPopUpView child at a time inside a lobby panel, keyed by category. Awake registers
 * the option and calls Init, which collects the direct children that carry a BigPopUpView and
 * finds the close button. open hides any open view before opening the panel and the requested
 * view. OnClickClose and OnClose hide whatever views are open.
 */
using System.Collections.Generic;
using UnityEngine;

public class BigPopupControl : Lobby_Panel <BigPopupControl>
{
    private List<BigPopUpView> popupView;
    private Transform closeButton;

    protected override void _Awake()
    {
        SetOption(Options.BigPopup);
        Init();
    }

    public override void ReturnBack()
    {
        if (isOpened == true)
        {
            OnClickClose();
        }
    }
    
    public void Init()
    {
        popupView = new List<BigPopUpView>();
        for(int i = 0 ; i < transform.childCount; i++)
        {
            var view = transform.GetChild(i).GetComponent<BigPopUpView>();
            // Only the first child of each category is kept; later children with the same category
            // are ignored.
            if(view != null && !popupView.Exists(x=>x.category == view.category))
            {
                popupView.Add(view);
            }
        }
        closeButton = AcGameObject.FindComponent<Transform>(transform, "Default/CloseButton");
    }

    public void SetActiveCloseButton(bool active)
    {
        closeButton.gameObject.SetActive(active);
    }

    public T GetBigPopupInst<T>() where T : BigPopUpView
    {
        // Returns the first view whose type is T or derives from it. When none matches, it logs
        // and returns null.
        var view = popupView.Find(x => x is T) as T;
        if (view == null)
        {
            AcLogger.LogError("[BigPopupControl.GetBigPopupInst<{0}>] View instance is null", typeof(T));
            return default(T);
        }
        return view;
    }

    public BigPopUpView GetBigPopupInst(BigPopupCategory category)
    {
        var view = popupView.Find(x=>x.category== category);
        if (view == null)
        {
            AcLogger.LogError("[BigPopupControl.GetBigPopupInst] View instance is null");
            return null;
        }

        return view;
    }

    public void open(BigPopupCategory category)
    {
        ResetView();

        var view = popupView.Find(x => x.category == category);
        // An unknown category logs an error and leaves the panel closed. Any views that were open
        // have already been hidden by ResetView.
        if (view == null)
        {
            AcLogger.LogError("[BigPopUpControl.open] view is null / {0}", category);
            return;
        }

        open();
        AcLogger.DebugHighlight("[open view] " + view.name);
        view.Open();
    }

    public void OnClickClose()
    {
        AcLogger.DebugHighlight("[OnClickClose] ");
        // FindAll returns an empty list when no view is open, and the loop then does nothing.
        List<BigPopUpView> unOpenedViews = popupView.FindAll(x => x.isOpend == true);
        if (unOpenedViews != null)
        {
            foreach (var v in unOpenedViews)
            {
                AcLogger.DebugHighlight("[close view] " + v.name);
                v.gameObject.SetActive(false);
            }
        }

        close();
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE);
    }

    private void ResetView()
    {
        foreach (var v in popupView)
        {
            if (v.isOpend == true)
            {
                v.gameObject.SetActive(false);
            }
        }
    }

    protected override void OnClose()
    {
        ResetView();
    }

    public override bool IsOpened(bool includeFading = false)
    {
        // includeFading is ignored; the result is the plain isOpened flag.
        return isOpened;
    }
}
