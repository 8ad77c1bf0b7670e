// Stand-in for DG.Tweening.DOTween (DOTween): the running tweens, stepped each frame by a hidden [DOTween] object on
// the Unity stand-in's clock. A tween whose target object was destroyed is dropped, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		private static readonly List<Tweener> _tweens = new List<Tweener>();
		private static DOTweenComponent _driver;

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return new Tweener(null, duration, () =>
			{
				float from = getter();
				return t => setter(from + (endValue - from) * t);
			});
		}

		internal static void Add(Tweener tween)
		{
			if (_driver == null)
			{
				// The previous driver went with its scene objects (or none was made yet): its tweens went too.
				_tweens.Clear();
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_driver = go.AddComponent<DOTweenComponent>();
			}
			_tweens.Add(tween);
		}

		internal static void Step(float deltaTime)
		{
			foreach (var tween in _tweens.ToArray())
			{
				if (!_tweens.Contains(tween))
					continue;
				var targetObject = tween.target as UnityEngine.Object;
				if (tween.target != null && targetObject == null)
				{
					_tweens.Remove(tween);
					continue;
				}
				if (tween.Step(deltaTime))
				{
					_tweens.Remove(tween);
					tween.RunOnComplete();
				}
			}
		}

		// Stops the target's tweens; with complete, each first jumps to its end and runs OnComplete.
		internal static int Kill(object target, bool complete)
		{
			var killed = _tweens.FindAll(t => t.target == target);
			_tweens.RemoveAll(t => t.target == target);
			if (complete)
			{
				foreach (var tween in killed)
				{
					tween.GotoEnd();
					tween.RunOnComplete();
				}
			}
			return killed.Count;
		}
	}
}
