/*
 * Shows queued text strings on a fixed pool of label objects, each of which floats upward through
 * LabelEffectorEntry and hides itself when its tween ends. ShowText pushes a string and its
 * optional callback into two queues that are dequeued together. The isDone flag marks a running
 * ShowLabel pass, and calls that arrive during a pass wait in WaitingUsableLabel. A pass fills
 * free labels 0.2 seconds apart and starts itself again while strings remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LabelEffector : MonoBehaviour
{
	private void Awake()
	{
		// The queues are created here, so ShowText needs Awake to have run first; labels start
		// hidden so that every one is free.
		contents = new Queue<string>();
		callbacks = new Queue<Action>();
		foreach (var label in labels)
		{
			label.SetActive(false);
		}
	}
	
	private void OnDisable()
	{
		// Resets the flag so that a pass cut off by deactivation does not leave later ShowText
		// calls waiting forever.
		isDone = true;
	}

	public void ShowText(string damage, Action callback = null)
	{
		if (!isActiveAndEnabled)
		{
			return;
		}
		// Text and callback go in as a pair, and ShowLabel dequeues both at the same step so they
		// stay matched.
		contents.Enqueue(damage);
		callbacks.Enqueue(callback);
		if (!isDone)
		{
			StartCoroutine(WaitingUsableLabel());
			return;
		}
		StartCoroutine(ShowLabel());
	}
	
	private IEnumerator WaitingUsableLabel()
	{
		while (!isDone)
		{
			yield return null;
		}
		StartCoroutine(ShowLabel());
	}
	
	private IEnumerator ShowLabel()
	{
		if (!isDone)
		{
			yield break;
		}
		if (contents.Count < 1)
		{
			yield break;
		}
		isDone = false;
		while (!IsExistUsableLabel())
		{
			yield return null;
		}
		// Example: with three labels and three queued strings, label 0 shows at once, label 1
		// after 0.2 s and label 2 after 0.4 s; a label that is still active is skipped for this
		// pass.
		for (int i = 0; i < labels.Length; i++)
		{
			if (i != 0)
			{
				yield return new WaitForSeconds(showInterval);
			}
			if (labels[i] == null)
			{
				AcLogger.LogError("[BossLabelEffector.ShowLabel] label{0} is null", i);
			}
			else if (labels[i].activeSelf)
			{
				AcLogger.LogError("[BossLabelEffector.ShowLabel] label{0} is moving", i);
			}
			else if (contents.Count > 0)
			{
				var label = labels[i];
				label.GetComponent<UILabel>().text = contents.Dequeue();
				label.GetComponent<UILabel>().depth = 50;
				label.transform.localPosition = new Vector2(0f, 0f);
				label.SetActive(true);
				if (!label.GetComponent<LabelEffectorEntry>())
				{
					label.AddComponent<LabelEffectorEntry>();
				}
				label.GetComponent<LabelEffectorEntry>().MoveY(moveDuration, movePostionY, true, callbacks.Dequeue());
			}
		}
		isDone = true;
		// Strings left over start a fresh pass after one more interval.
		if (contents.Count > 0)
		{
			yield return new WaitForSeconds(showInterval);
			StartCoroutine(ShowLabel());
		}
		yield break;
	}
	
	private bool IsExistUsableLabel()
	{
		for (int i = 0; i < labels.Length; i++)
		{
			if (!labels[i].activeSelf)
			{
				return true;
			}
		}
		return false;
	}
	
	private bool isDone = true;
	public GameObject[] labels;
	private float showInterval = 0.2f;
	private Queue<string> contents;
	private Queue<Action> callbacks;
	private Action callbackMoveEnd;
	private float movePostionY = 40f;
	private float moveDuration = 2f;
}
