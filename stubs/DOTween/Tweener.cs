// Stand-in for DG.Tweening.Tweener (DOTween): one tween on the Unity stand-in's clock. After its delay it goes from
// the value read when it starts to its end value over its duration along its ease, then runs OnComplete.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener
	{
		internal object target;
		private readonly float _duration;
		private readonly Func<Action<float>> _begin;
		private Action<float> _apply;
		private float _delay;
		private float _elapsed;
		private Ease _ease = Ease.OutQuad;
		private Action _onComplete;

		internal Tweener(object target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			_duration = duration;
			_begin = begin;
			DOTween.Add(this);
		}

		public Tweener SetEase(Ease ease)
		{
			_ease = ease;
			return this;
		}

		public Tweener SetTarget(object target)
		{
			this.target = target;
			return this;
		}

		public Tweener SetDelay(float delay)
		{
			_delay = delay;
			return this;
		}

		public Tweener OnComplete(Action action)
		{
			_onComplete = action;
			return this;
		}

		// Advances the tween; true once it has reached its end.
		internal bool Step(float deltaTime)
		{
			_elapsed += deltaTime;
			if (_elapsed < _delay)
				return false;
			float t = _duration > 0f ? Mathf.Clamp01((_elapsed - _delay) / _duration) : 1f;
			Goto(t);
			return t >= 1f;
		}

		internal void GotoEnd()
		{
			Goto(1f);
		}

		internal void RunOnComplete()
		{
			if (_onComplete != null)
				_onComplete();
		}

		private void Goto(float t)
		{
			if (_apply == null)
				_apply = _begin();
			_apply(Evaluate(_ease, t));
		}

		private static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.OutSine:
					return Mathf.Sin(t * Mathf.PI / 2f);
				case Ease.InExpo:
					return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
				case Ease.OutExpo:
					return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
				case Ease.OutBack:
					const float c1 = 1.70158f;
					return 1f + (c1 + 1f) * Mathf.Pow(t - 1f, 3f) + c1 * Mathf.Pow(t - 1f, 2f);
				default:
					return 1f - (1f - t) * (1f - t);
			}
		}
	}
}
