// Stand-in for DOTween's hidden [DOTween] object (DG.Tweening.Core.DOTweenComponent): steps every tween each frame.
using UnityEngine;

namespace DG.Tweening
{
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Step(Time.deltaTime);
		}
	}
}
