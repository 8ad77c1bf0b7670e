/*
 * Tweens the object's local Y to a target over the given duration, then runs the optional callback
 * and hides the object.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class LabelEffectorEntry : MonoBehaviour
{
	public void MoveY(float duration, float movePosY, bool isDeactive, Action callback = null)
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		transform.DOLocalMoveY(movePosY, duration, true).OnComplete(delegate()
		{
			if (callback != null)
			{
				callback();
			}
			gameObject.SetActive(false);
		});
	}
}
