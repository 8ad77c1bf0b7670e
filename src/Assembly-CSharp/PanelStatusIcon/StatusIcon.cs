/*
 * Drives one status icon. Init finds the child widgets and wires a click that shows the name and
 * description in a shared tooltip. SetData fills the icon, and StartCooltime or StartDuration then
 * animates the mask fill from Update. The label shows the whole seconds left while a timer runs;
 * otherwise it shows stack text. Init must run before any other call, and SetData must supply the
 * tooltip before the icon is clicked.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 상태 아이콘 하나(스킬, 부상, 상태 이상, 필드 상태). 쿨타임/지속 시간을 마스크와 숫자로 보여주고, 누르면 툴팁을 띄운다.
/// </summary>
public class StatusIcon : MonoBehaviour
{
    /// <summary>
    /// StatusIconGrid orders icons by this field first and by iconIndex second.
    /// </summary>
    public int sortingGroup;
    public int iconIndex;

    private UISprite _iconSprite;
    private UISprite _frameSprite;
    private UISprite _maskSprite;
    private UILabel _label;
    private GameObject _effectObj;
    private StatusIconTooltip _tooltip;
    private string _name;
    private string _desc;

    private bool _isShowStack;
    private int _maxStack;
    private bool _isProgress;
    private float _progressTick;
    private float _progressTime;
    private float _progressStart;
    private float _progressTarget;
    private Action _progressCallback;

    public int Stack { get; private set; }

    public void Init()
    {
        _iconSprite = AcGameObject.FindComponent<UISprite>(transform, "icon");
        _frameSprite = AcGameObject.FindComponent<UISprite>(transform, "frame");
        _maskSprite = AcGameObject.FindComponent<UISprite>(transform, "mask");
        _label = AcGameObject.FindComponent<UILabel>(transform, "label");
        _effectObj = AcGameObject.FindChild(gameObject, "effect");
        // The lambda reads _tooltip, _name and _desc when clicked, so later SetData calls apply
        // without wiring the click again.
        AcUIButton.EventClick(gameObject, () => _tooltip.Show(_name, _desc), AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public void InitAtlas(AcE_ATLAS_TYPE atlasType)
    {
        _iconSprite.atlas = AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(atlasType);
    }

    public void SetData(string iconSpriteName, int sortingGroup, Color frameColor, string name, int cooltime, string desc, string descAffect, StatusIconTooltip tooltip, int iconIndex, RenewType renewType)
    {
        _iconSprite.spriteName = iconSpriteName;
        this.sortingGroup = sortingGroup;
        this.iconIndex = iconIndex;
        _frameSprite.color = frameColor;
        _name = name;
        // When affect text is present, it is appended after a blank line.
        _desc = string.IsNullOrEmpty(descAffect) ? desc : desc + "\n\n" + descAffect;
        _tooltip = tooltip;
        // Only resets the fill. A timer that is still running is not stopped, and the next Update
        // sets the fill again.
        _maskSprite.fillAmount = 0f;
        UpdateLabel();
        if (renewType == RenewType.NewIcon)
            ShowEffect();
    }

    public void Enable()
    {
        _iconSprite.color = Color.white;
    }

    public void Disable()
    {
        _iconSprite.color = Color.gray;
    }

    public void ShowEffect()
    {
        // Turning the object off and then on again re-enables it, so its enable logic runs even if
        // it was already active.
        _effectObj.SetActive(false);
        _effectObj.SetActive(true);
    }

    public void ShowStack()
    {
        _isShowStack = true;
        UpdateLabel();
    }

    public void SetStack(int stack, int maxStack)
    {
        Stack = stack;
        _maxStack = maxStack;
        UpdateLabel();
    }

    public void StartCooltime(float time, float maxTime, Action callback)
    {
        StartProgress(true, time, maxTime, callback);
    }

    public void StartDuration(float time, float maxTime, Action callback)
    {
        StartProgress(false, time, maxTime, callback);
    }

    /// <summary>
    /// A cooltime moves the mask from 1 down to 0. A duration moves it from 0 up to 1 with the mask
    /// inverted. time is the seconds left out of maxTime, so a time of 3 with a maxTime of 10
    /// starts the tick at 7 and ends 3 seconds later.
    /// </summary>
    private void StartProgress(bool toEnable, float time, float maxTime, Action callback)
    {
        _progressCallback = callback;
        _progressTick = maxTime - time;
        _progressTime = maxTime;
        _progressStart = toEnable ? 1f : 0f;
        _progressTarget = toEnable ? 0f : 1f;
        _maskSprite.invert = !toEnable;
        _maskSprite.fillAmount = _progressStart;
        // With no time left the timer ends at once: the target fill is set and the callback fires
        // before the label is updated.
        _isProgress = time > 0f;
        if (!_isProgress)
            EndProgress();
        UpdateLabel();
    }

    private void Update()
    {
        if (!_isProgress)
            return;
        _progressTick += Time.deltaTime;
        // Mathf.Lerp clamps its fraction, so the fill stays in range if the tick overshoots. A
        // tick of 7.5 out of 10 gives a cooltime fill of 0.25.
        _maskSprite.fillAmount = Mathf.Lerp(_progressStart, _progressTarget, _progressTick / _progressTime);
        if (_progressTick >= _progressTime)
            EndProgress();
        UpdateLabel();
    }

    private void EndProgress()
    {
        // The callback is cleared before it is invoked, so it fires once. A callback that starts a
        // new timer keeps its own new callback.
        _isProgress = false;
        _maskSprite.fillAmount = _progressTarget;
        Action callback = _progressCallback;
        _progressCallback = null;
        if (callback != null)
            callback();
    }

    /// <summary>
    /// While a timer runs and stacks are not shown, the label shows the seconds left rounded up:
    /// 2.1 shows 3. Otherwise a _maxStack of 99999 or more shows the bare count, a positive
    /// _maxStack shows a pair such as 2/5, and anything else leaves the label empty.
    /// </summary>
    private void UpdateLabel()
    {
        if (_isProgress && !_isShowStack)
            _label.text = Mathf.CeilToInt(_progressTime - _progressTick).ToString();
        else if (_maxStack >= 99999)
            _label.text = Stack.ToString();
        else if (_maxStack > 0)
            _label.text = string.Format("{0}/{1}", Stack, _maxStack);
        else
            _label.text = string.Empty;
    }
}
