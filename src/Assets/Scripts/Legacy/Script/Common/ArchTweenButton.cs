/*
 * NGUI button that shrinks to 95% while pressed, swaps its target widget to the hover colour, and
 * plays a sound effect on click. _isBlock and _isColliderEnabled each stop press feedback and
 * clicks. isEnable can also turn the widgets grey. Every accepted click first runs the handlers of
 * the static ClickHandler shared by all buttons, and then the base UIButton click with its onClick
 * delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 누르면 살짝 줄어들고 효과음을 내는 버튼. 막거나 끄면 클릭을 받지 않고, 회색으로 바꿀 수 있다.
/// </summary>
public class ArchTweenButton : UIButton
{
	private const float PRESSED_SCALE = 0.95f;

	// 버튼이 눌릴 때마다 불린다 (튜토리얼 안내 등).
	public class ClickHandler
	{
		private List<Action<ArchTweenButton>> _actions = new List<Action<ArchTweenButton>>();

		public void Add(Action<ArchTweenButton> action) { _actions.Add(action); }

		public void Remove(Action<ArchTweenButton> action) { _actions.Remove(action); }

		public void Excute(UIButton button)
		{
			// Loops over a copy, so an action may add or remove handlers while the list is
			// running.
			foreach (Action<ArchTweenButton> action in _actions.ToArray())
				action(button as ArchTweenButton);
		}
	}

	/// <summary>
	/// Static, so one handler list serves every ArchTweenButton.
	/// </summary>
	public static ClickHandler handler = new ClickHandler();

	// 클릭 효과음
	public bool enabledFx = true;
	public AcE_SOUND_FX_TYPE onclickFXType = AcE_SOUND_FX_TYPE.UI_BTN;

	// 꺼질 때 스프라이트를 회색으로 바꾼다.
	public bool spriteGrayScale = false;

	// 누르는 동안 색을 바꾸지 않는다 (탭 버튼들).
	public bool disableColorTween = false;
	/// <summary>
	/// Holds the widget colour from the start of a press so it can be restored on release.
	/// </summary>
	private Color _normalColor = Color.white;

	private bool _isBlock = false;
	private bool _isColliderEnabled = true;
	private Vector3 _baseScale = Vector3.one;

	public bool isColliderEnabled { get { return _isColliderEnabled; } }

	// 버튼 그림(대상 위젯)의 색
	public Color color
	{
		get
		{
			UIWidget widget = GetTargetWidget();
			return widget != null ? widget.color : Color.white;
		}
		set
		{
			UIWidget widget = GetTargetWidget();
			if (widget != null)
				widget.color = value;
		}
	}

	private UIWidget GetTargetWidget()
	{
		// Uses the widget on tweenTarget if one is set, otherwise the one on this object; either
		// may be absent.
		return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>();
	}

	protected virtual void Awake()
	{
		// The scale is captured once here, and pressing always scales from this base, so presses
		// cannot compound.
		_baseScale = transform.localScale;
	}

	protected virtual void OnEnable()
	{
		// Restores the base scale so a button turned off mid-press does not come back shrunk.
		transform.localScale = _baseScale;
	}

	public void SetClickCallback(EventDelegate callback)
	{
		onClick.Clear();
		onClick.Add(callback);
	}

	public void AddClickCallback(EventDelegate callback)
	{
		onClick.Add(callback);
	}

	public void IsBlock(bool isBlock)
	{
		_isBlock = isBlock;
	}

	public void isEnable(bool enable, bool grayScale = true)
	{
		_isColliderEnabled = enable;
		// Grey follows the enabled state when grayScale or spriteGrayScale is true; otherwise only
		// the click flag changes.
		if (grayScale || spriteGrayScale)
			GrayScale(!enable);
	}

	// includeChildren: 버튼 아래의 위젯까지 회색으로
	public void GrayScale(bool grayScale, bool includeChildren = true)
	{
		if (includeChildren)
		{
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
				widget.GrayScale(grayScale);
		}
		else
		{
			UIWidget widget = GetTargetWidget();
			if (widget != null)
				widget.GrayScale(grayScale);
		}
	}

	void OnPress(bool isPressed)
	{
		if (!_isColliderEnabled || _isBlock)
			return;
		// A base scale of 1 becomes 0.95 while pressed.
		transform.localScale = isPressed ? _baseScale * PRESSED_SCALE : _baseScale;
		if (disableColorTween)
			return;
		if (isPressed)
			_normalColor = color;
		// The hover colour is shown while pressed, and the saved colour comes back on release.
		color = isPressed ? hover : _normalColor;
	}

	protected override void OnClick()
	{
		// A blocked, disabled or component-disabled button plays no sound, runs no handlers and
		// skips the base click.
		if (_isBlock || !_isColliderEnabled || !enabled)
			return;

		if (enabledFx)
			AcSingleton<AcSoundManager>.Instance.PlayFx(onclickFXType);
		// Global handlers run before the button's own onClick delegates, which base.OnClick
		// triggers.
		handler.Excute(this);
		base.OnClick();
	}
}
