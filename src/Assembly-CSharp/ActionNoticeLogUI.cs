/*
 * Shows incoming notice messages as a rising stack of labels, one every two seconds. While the
 * object is enabled it listens for notice events. ShowLog colors and queues each message and
 * starts the UpdateLog coroutine if none is running; moveEnd marks that a run is active. Each step
 * fills the next label from a fixed pool at the start height, restarts its alpha tween, then
 * shifts every visible label upward. The pool is reused round-robin, so once every label is in use
 * the oldest one is overwritten.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Console = ArchExtension.Console;
using UnityEngine;

public class ActionNoticeLogUI : MonoBehaviour
{
	private void Awake()
	{
		this.queLog = new Queue<string>();
		this.queOrder = new Queue<int>();
		this.posYList = new Dictionary<int, float>();
		this.readyPosY = this.initPosY;
		this.moveEnd = false;
		for (int i = 0; i < this.log.Length; i++)
		{
			if (this.log[i].gameObject.activeSelf)
			{
				this.log[i].gameObject.SetActive(false);
			}
		}
	}

	private void OnEnable()
	{
		Ingame.inst.eventManager.OnSendNotiMsg += this.ShowLog;
		// OnDisable clears moveEnd, so messages that were queued while disabled are picked up here
		// when the object is enabled again.
		if (!this.moveEnd && this.queLog.Count > 0)
		{
			this.moveEnd = true;
			base.StartCoroutine(this.UpdateLog());
		}
	}

	private void OnDisable()
	{
		this.moveEnd = false;
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnSendNotiMsg -= this.ShowLog;
		}
	}

	private void ShowLog(string message)
	{
		this.queLog.Enqueue(string.Format("[ffdf48]{0}[-]", message));
		if (!this.moveEnd)
		{
			this.moveEnd = true;
			base.StartCoroutine(this.UpdateLog());
		}
	}

	private IEnumerator UpdateLog()
	{
		while (this.moveEnd)
		{
			string message = this.queLog.Dequeue();
			this.setLog(message);
			this.moveUpAllLog();
			AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);
			yield return new WaitForSeconds(2f);
			// The flag is cleared only after the wait, so messages queued during those two seconds
			// are taken by the same loop instead of starting a second coroutine.
			if (this.queLog.Count <= 0)
			{
				this.moveEnd = false;
			}
		}
		yield break;
	}

	private void setLog(string message)
	{
		this.log[this._index].text = message;
		// The gap comes from the newest label, so moveUpAllLog shifts every visible label by that
		// label's height plus 20; e.g. a 40-high label moves all of them up 60.
		this.gapPosY = this.log[this._index].height + 20f;
		this.log[this._index].gameObject.SetActive(true);
		this.setPosY(this._index, this.readyPosY);
		this.log[this._index].GetComponent<TweenAlpha>().value = 1f;
		this.log[this._index].GetComponent<TweenAlpha>().ResetToBeginning();
		this.log[this._index].GetComponent<TweenAlpha>().enabled = true;
		this.InsertPosYList(this._index, this.gapPosY);
		this.log[this._index].transform.GetChild(0).localPosition = new Vector2(this.log[this._index].transform.GetChild(0).localPosition.x, -(this.log[this._index].GetComponent<UILabel>().height * 0.5f));
		this._index++;
		// Wraps to the first label once the end of the pool is reached.
		if (this._index >= this.log.Length)
		{
			this._index = 0;
		}
	}

	private void InsertPosYList(int index, float pos)
	{
		if (this.posYList.ContainsKey(index))
		{
			this.posYList[index] = pos;
		}
		else
		{
			this.posYList.Add(index, pos);
		}
	}

	private void setPosY(int _index, float posY)
	{
		this.log[_index].transform.localPosition = new Vector2(this.log[_index].transform.localPosition.x, posY);
	}

	private void moveUpAllLog()
	{
		for (int i = 0; i < this.log.Length; i++)
		{
			if (this.log[i].gameObject.activeSelf)
			{
				this.log[i].transform.DOLocalMoveY(this.log[i].transform.localPosition.y + this.gapPosY, 0.05f, true);
			}
		}
	}

	public UILabel[] log;

	private Queue<int> queOrder;

	private Queue<string> queLog;

	private float initPosY = -206f;

	private float gapPosY = 60f;

	private float readyPosY;

	private bool moveEnd;

	private const int widthSize = 440;

	private int _index;

	private Dictionary<int, float> posYList;
}
