// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): the DO... shortcuts the game calls on Transform and Component.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		private static readonly System.Random _random = new System.Random();

		private static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
		}

		// A tween of a Vector3 read from and written to the target; `at` gives the value at eased time t.
		private static Tweener Vector3Tween(Transform target, float duration, Func<Vector3> get, Action<Vector3> set,
			Func<Vector3, float, Vector3> at, bool snapping)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = get();
				return t => set(Snap(at(from, t), snapping));
			});
		}

		private static Tweener LocalMove(Transform target, float duration, Func<Vector3, Vector3> end, bool snapping)
		{
			return Vector3Tween(target, duration, () => target.localPosition, v => target.localPosition = v,
				(from, t) => from + (end(from) - from) * t, snapping);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return LocalMove(target, duration, from => endValue, snapping);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return LocalMove(target, duration, from => new Vector3(endValue, from.y, from.z), snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return LocalMove(target, duration, from => new Vector3(from.x, endValue, from.z), snapping);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector3Tween(target, duration, () => target.position, v => target.position = v,
				(from, t) => from + (endValue - from) * t, snapping);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			Vector3 end = new Vector3(endValue, endValue, endValue);
			return Vector3Tween(target, duration, () => target.localScale, v => target.localScale = v,
				(from, t) => from + (end - from) * t, false);
		}

		private static float ShortestTurn(float from, float to)
		{
			float turn = (to - from) % 360f;
			return turn > 180f ? turn - 360f : turn < -180f ? turn + 360f : turn;
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Vector3Tween(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v,
				(from, t) =>
				{
					Vector3 delta = mode == RotateMode.LocalAxisAdd
						? endValue
						: new Vector3(ShortestTurn(from.x, endValue.x), ShortestTurn(from.y, endValue.y), ShortestTurn(from.z, endValue.z));
					return from + delta * t;
				}, false);
		}

		/// <summary>
		/// Builds a single Tweener that adds a sine arc of jumpPower height, numJumps bounces, to
		/// the straight move. DOTween's own DOLocalJump returns a Sequence instead.
		/// </summary>
		public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return Vector3Tween(target, duration, () => target.localPosition, v => target.localPosition = v,
				(from, t) => from + (endValue - from) * t + Vector3.up * (jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * numJumps * t))),
				snapping);
		}

		// Swings around the start value `vibrato` times, dying out and ending back at the start; the swings
		// against the punch's direction are scaled by elasticity.
		private static Vector3 Punch(Vector3 from, Vector3 punch, int vibrato, float elasticity, float t)
		{
			float swing = Mathf.Sin(Mathf.PI * vibrato * t) * (1f - t);
			return from + punch * (swing < 0f ? swing * elasticity : swing);
		}

		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return Vector3Tween(target, duration, () => target.localPosition, v => target.localPosition = v,
				(from, t) => Punch(from, punch, vibrato, elasticity, t), snapping);
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Vector3Tween(target, duration, () => target.localScale, v => target.localScale = v,
				(from, t) => Punch(from, punch, vibrato, elasticity, t), false);
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Vector3Tween(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v,
				(from, t) => Punch(from, punch, vibrato, elasticity, t), false);
		}

		// Jumps to random offsets within strength (and within `randomness` degrees of the last direction), fading
		// out if asked, and ends back at the start.
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
			float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			float angle = (float)_random.NextDouble() * 360f;
			int lastShake = -1;
			Vector3 offset = Vector3.zero;
			return Vector3Tween(target, duration, () => target.localPosition, v => target.localPosition = v,
				(from, t) =>
				{
					if (t >= 1f)
						return from;
					int shake = Mathf.FloorToInt(t * vibrato);
					if (shake != lastShake)
					{
						lastShake = shake;
						angle += ((float)_random.NextDouble() * 2f - 1f) * randomness + 180f;
						float size = strength * (fadeOut ? 1f - t : 1f);
						offset = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0f) * size;
					}
					return from + offset;
				}, snapping);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static int DOComplete(this Component target)
		{
			return DOTween.Kill(target, true);
		}
	}
}
