/*
 * Turns named child objects into tab buttons that share a static registry by group. Clicking one
 * shows its "Selected" child and hides the "Selected" child on every other enabled button in that
 * group. An EventClick overload stores the group, callback and sound and registers the button, and
 * OnEnable and OnDisable keep the registry in step with the button's active state.
 * ActiveTabButtonUI selects a tab by name from code without running any callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AcUITabButton : MonoBehaviour
{
    public GameObject p_selectUI { get; private set; }

    /// <summary>
    /// Shared by every instance, with one list per group type. A list holds only buttons that are
    /// enabled and configured with a group other than NONE.
    /// </summary>
    static Dictionary<AcE_TOOGLE_GROUP, List<AcUITabButton>> _dicGroup = new Dictionary<AcE_TOOGLE_GROUP, List<AcUITabButton>>();
    AcE_TOOGLE_GROUP _groupType;

    AcE_SOUND_FX_TYPE _sound = AcE_SOUND_FX_TYPE.UI_BTN;
    Callback _onClick;

    // 최초 클릭 씹힘현상 버그발생하여 딜레이 시간 추가
    // FindChild로 확인해본 결과 해당버튼이 연속으로 클릭이벤트가 발생하는 부분 발견하여 추가
    [SerializeField] float _delayTime = 0.5f;
    /// <summary>
    /// Time of the last accepted click. Its default value lies far in the past, so the first click
    /// always passes the delay check.
    /// </summary>
    DateTime _time;

    #region tab button
    private void SetTabButtonUI(AcE_TOOGLE_GROUP groupType, Callback onClick, AcE_SOUND_FX_TYPE sound)
    {
        _groupType = groupType;
        _onClick   = onClick;
        _sound     = sound;

        p_selectUI = AcGameObject.FindChild(transform, "Selected");
        // Registers here as well as in OnEnable, because a component enabled before its group was
        // set would otherwise stay out of the registry. AddGroupDic skips duplicates.
        AddGroupDic();
    }
    public void OnClick()
    {
        if (_onClick == null)
        {
            return;
        }
        // Clicks closer than _delayTime to the last accepted one are dropped without updating
        // _time. With 0.5 s, a click 0.3 s after the previous one is ignored.
        if ((DateTime.Now - _time).TotalSeconds < _delayTime)
        {
            return;
        }
        _time = DateTime.Now;

        AcSingleton<AcSoundManager>.Instance.PlayFx(_sound);
        if (_dicGroup.ContainsKey(_groupType))
        {
            _dicGroup[_groupType].ForEach(btn =>
            {
                if (btn.p_selectUI != null)
                {
                    // Buttons are matched by GameObject name, so any group member that shares the
                    // clicked button's name is also shown as selected.
                    btn.p_selectUI.SetActive((gameObject.name == btn.gameObject.name));
                }
            });
        }

        if (_onClick != null)
        {
            _onClick();
        }
    }
    private void OnEnable()
    {
        AddGroupDic();
    }
    private void OnDisable()
    {
        RemoveGroupDic();
    }
    private void AddGroupDic()
    {
        if (_groupType == AcE_TOOGLE_GROUP.NONE)
        {
            return;
        }

        if (_dicGroup.ContainsKey(_groupType) == false)
        {
            _dicGroup.Add(_groupType, new List<AcUITabButton>());
        }

        if (_dicGroup[_groupType].Contains(this) == false)
        {
            _dicGroup[_groupType].Add(this);
        }
    }
    private void RemoveGroupDic()
    {
        if (_groupType == AcE_TOOGLE_GROUP.NONE)
        {
            return;
        }
        if (_dicGroup.ContainsKey(_groupType) == false)
        {
            return;
        }

        _dicGroup[_groupType].Remove(this);
    }

    #region static function
    public static GameObject EventClick(AcE_TOOGLE_GROUP type, GameObject go, string objectName, Callback onClick, AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN)
    {
        AcUITabButton btn = AddComponent(go, objectName);
        return EventClick(type, btn, onClick, soundType);
    }
    public static GameObject EventClick(AcE_TOOGLE_GROUP type, AcUITabButton uiButton, Callback onClick, AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN)
    {
        if (uiButton == null)
        {
            return null;
        }

        uiButton.SetTabButtonUI(type, onClick, soundType);

        return uiButton.gameObject;
    }
    public GameObject EventClick(AcE_TOOGLE_GROUP type, Callback onClick, AcE_SOUND_FX_TYPE soundType = AcE_SOUND_FX_TYPE.UI_BTN)
    {
        SetTabButtonUI(type, onClick, soundType);
        return gameObject;
    }

    /// <summary>
    /// Empties the group's list but keeps its key. Buttons that are still enabled are not added
    /// again until they are re-enabled or reconfigured.
    /// </summary>
    public static void ClearTab(AcE_TOOGLE_GROUP type)
    {
        if (_dicGroup.ContainsKey(type) == false)
        {
            return;
        }

        _dicGroup[type].Clear();
    }

    /// <summary>
    /// The group must already have a list in the registry. Every member's selection is hidden
    /// first, then the member whose name equals targetTab is shown and returned. Returns null if no
    /// name matches.
    /// </summary>
    public static AcUITabButton ActiveTabButtonUI(AcE_TOOGLE_GROUP type, string targetTab)
    {
        AcUITabButton tab = null;

        _dicGroup[type].ForEach(btn =>
        {
            if (btn.p_selectUI != null)
            {
                btn.p_selectUI.SetActive(false);

                if (targetTab == btn.gameObject.name)
                {
                    btn.p_selectUI.SetActive(true);
                    tab = btn;
                }
            }
        });

        return tab;
    }
    /// <summary>
    /// Reuses an existing tab component on the named child or adds one. When the child is missing
    /// it logs and returns null, so the static EventClick also returns null.
    /// </summary>
    private static AcUITabButton AddComponent(GameObject go, string strObjectName)
    {
        GameObject nameObj = AcGameObject.FindChild(go, strObjectName);
        if (nameObj == null)
        {
            AcLogger.LogError("Not found child in " + go.name + " : " + strObjectName);
            return null;
        }

        AcUITabButton uiButton = nameObj.GetComponent<AcUITabButton>();

        if (uiButton == null)
        {
            uiButton = nameObj.AddComponent<AcUITabButton>();
        }

        return uiButton;
    }
    #endregion
    #endregion
}
