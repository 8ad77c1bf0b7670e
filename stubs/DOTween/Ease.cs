// Stand-in for DG.Tweening.Ease (DOTween): the easing curves the game's tweens use; OutQuad is DOTween's default.
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutQuad,
		OutSine,
		InExpo,
		OutExpo,
		OutBack
	}
}
