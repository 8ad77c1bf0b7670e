// Stand-in for NGUI's UIPlayTween: plays the tweens of a target object (and its children) when its own object is
// clicked or pressed.
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool includeChildren;

	void OnClick()
	{
		if (trigger == Trigger.OnClick) Play(true);
	}

	void OnPress(bool isPressed)
	{
		if (trigger == Trigger.OnPress) Play(isPressed);
	}

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
		{
			tw.Play(forward == (playDirection == Direction.Forward));
		}
	}
}
