// Stand-in for NGUI's AnimationOrTween.Trigger: which input starts a UIPlayTween/UIPlayAnimation.
namespace AnimationOrTween
{
	public enum Trigger { OnClick, OnPress }
}
