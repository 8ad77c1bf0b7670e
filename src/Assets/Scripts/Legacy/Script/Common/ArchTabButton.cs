/*
 * Radio-style tab buttons. Buttons sharing a non-empty groupName are kept in a static map, and
 * pushing one pops every other member of its group before selecting itself. The internal push and
 * pop methods change the state and fire SelectEvent or DeselectEvent plus onSelect or onDeselect.
 * The public PushButton and PopButton also run onClick and the handler. A button registers on
 * enable, pushing itself if startSelection is set, and deselects and unregisters on disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArchTabButton : ArchTweenButton
{
    [SerializeField]
    string _groupName = string.Empty;

    public string groupName
    {
        get
        {
            return _groupName;
        }
        set
        {
            // Unregistering under the old name before renaming keeps a button from staying listed
            // in two groups.
            Unregister(this);
            _groupName = value;
            Register(this);
        }
    }

    /// <summary>
    /// Shared by all instances: maps a group name to its enabled buttons. Buttons with an empty
    /// name are never added.
    /// </summary>
    static Dictionary<string, List<ArchTabButton>> groupMap = new Dictionary<string, List<ArchTabButton>>();

    enum ButtonState { None, Deselected, Selected }

    ButtonState buttonState;

    [SerializeField]
    public bool startSelection;
    public List<EventDelegate> onSelect = new List<EventDelegate>();
    public List<EventDelegate> onDeselect = new List<EventDelegate>();

    [SerializeField]
    public bool buttonExcutePushOnly = true;

    protected override void OnEnable()
    {
        base.OnEnable();
        Register(this);

        if (startSelection)
        {
            PushButton();
        }
    }

    public bool IsPushed()
    {
        return buttonState == ButtonState.Selected;
    }

    public void PushButton()
    {
        // An already selected button returns without popping its siblings or firing onClick again.
        if (buttonState == ButtonState.Selected)
        {
            return;
        }

        if (groupMap.ContainsKey(groupName))
        {
            for (int i = 0; i < groupMap[groupName].Count; i++)
            {
                if (groupMap[groupName][i] != this)
                {
                    groupMap[groupName][i].PopButtonInternal();
                }
            }
        }
        // Siblings are popped before this button is pushed, so their onDeselect callbacks run
        // before this button's onSelect.
        PushButtonInternal();

        EventDelegate.Execute(onClick);

        handler.Excute(current);
    }

    public void PopButton()
    {
        if (buttonState == ButtonState.Deselected)
        {
            return;
        }

        // Unlike PushButton, the click callbacks here fire before the state changes to Deselected.
        EventDelegate.Execute(onClick);
        handler.Excute(current);

        PopButtonInternal();
    }

    void PushButtonInternal()
    {
        // None is accepted so that a fresh button can take either state the first time.
        if (buttonState == ButtonState.Deselected || buttonState == ButtonState.None)
        {
            buttonState = ButtonState.Selected;

            SelectEvent();
            EventDelegate.Execute(onSelect);
        }
    }

    void PopButtonInternal()
    {
        if (buttonState == ButtonState.Selected || buttonState == ButtonState.None)
        {
            buttonState = ButtonState.Deselected;

            DeselectEvent();
            EventDelegate.Execute(onDeselect);
        }
    }

    public void CallOnClick()
    {
        current = null;
        OnClick();
    }

    protected override void OnClick()
    {
        // Touch IDs -2 and -3 are ignored, and a click is handled only while no other click is in
        // progress.
        if (current == null && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
        {
            current = this;

            if (enabledFx)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(onclickFXType);
            }

            switch (buttonState)
            {
                case ButtonState.Deselected:
                case ButtonState.None:
                    PushButton();
                    break;
                case ButtonState.Selected:
                    // With buttonExcutePushOnly set, clicking the selected tab leaves it selected;
                    // otherwise the click toggles it off.
                    if (!buttonExcutePushOnly)
                    {
                        PopButton();
                    }
                    break;
            }
            current = null;
        }
    }

    protected void OnDisable()
    {
        // Deselecting first fires onDeselect now, and the button comes back Deselected when it is
        // re-enabled.
        PopButtonInternal();
        Unregister(this);
    }

    protected virtual void SelectEvent() { }

    protected virtual void DeselectEvent() { }

    static void Register(ArchTabButton tabButton)
    {
        if (!string.IsNullOrEmpty(tabButton.groupName))
        {
            if (groupMap.ContainsKey(tabButton.groupName))
            {
                if (!groupMap[tabButton.groupName].Contains(tabButton))
                {
                    groupMap[tabButton.groupName].Add(tabButton);
                }
            }
            else
            {
                groupMap.Add(tabButton.groupName, new List<ArchTabButton>());
                groupMap[tabButton.groupName].Add(tabButton);
            }
        }
    }

    static void Unregister(ArchTabButton tabButton)
    {
        if (!string.IsNullOrEmpty(tabButton.groupName))
        {
            if (groupMap.ContainsKey(tabButton.groupName))
            {
                if (groupMap[tabButton.groupName].Contains(tabButton))
                {
                    groupMap[tabButton.groupName].Remove(tabButton);
                }
            }
        }
    }
}
