/*
 * Detects quick horizontal swipes with the mouse or primary touch in a coroutine that never ends
 * on its own. A press is recorded when no swipe is being tracked, gestureLock is off and the
 * pointer is over the optional target. On release, the horizontal distance and the elapsed time
 * decide whether the right or the left callback runs.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 좌우로 밀기(스와이프)를 알아챈다.
/// </summary>
public class TouchGesture : MonoBehaviour
{
	[Serializable]
	public struct GestureSettings
	{
		public float maxSwipeTime;
	}

	public const float CHECK_SWIPE_DIST = 50f;
	private const float DEFAULT_MAX_SWIPE_TIME = 0.5f;

	// 튜토리얼 중 화면 밀기를 막는다.
	public static bool gestureLock = false;

	public IEnumerator CheckHorizontalSwipes(Action onSwipeRight, Action onSwipeLeft)
	{
		// No target name, so a swipe may start anywhere.
		return CheckHorizontalSwipes(null, onSwipeRight, onSwipeLeft);
	}

	// targetName: 이 이름의 하위 오브젝트 위에서 시작한 밀기만 받는다 (없으면 어디서나).
	public IEnumerator CheckHorizontalSwipes(string targetName, Action onSwipeRight, Action onSwipeLeft)
	{
		Vector3 startPos = Vector3.zero;
		float startTime = 0f;
		bool isTouching = false;

		while (true)
		{
			// Only one press is tracked at a time, and only if gestureLock is off and the pointer
			// is over the target.
			if (!isTouching && Input.GetMouseButtonDown(0) && !gestureLock && IsOnTarget(targetName))
			{
				isTouching = true;
				startPos = Input.mousePosition;
				startTime = Time.time;
			}
			else if (isTouching && Input.GetMouseButtonUp(0))
			{
				isTouching = false;
				float deltaX = Input.mousePosition.x - startPos.x;
				// The lock is checked again on release. A swipe must take at most 0.5 s and move
				// more than 50 px; pressing at x=100 and releasing at x=180 after 0.3 s gives
				// deltaX 80, a right swipe.
				if (!gestureLock && Time.time - startTime <= DEFAULT_MAX_SWIPE_TIME && Mathf.Abs(deltaX) > CHECK_SWIPE_DIST)
				{
					if (deltaX > 0f)
						onSwipeRight?.Invoke();
					else
						onSwipeLeft?.Invoke();
				}
			}
			// Checks once per frame. The loop never exits, so the caller has to stop the
			// coroutine.
			yield return null;
		}
	}

	private bool IsOnTarget(string targetName)
	{
		if (string.IsNullOrEmpty(targetName))
			return true;
		GameObject hovered = UICamera.hoveredObject;
		// Matches when the hovered object has the target's name or is the named child of this
		// object.
		return hovered != null && (hovered.name == targetName || AcGameObject.FindChild(gameObject, targetName) == hovered);
	}
}
