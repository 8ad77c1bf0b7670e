/*
 * While active, animates a Loading label with trailing dots every second and cycles a message
 * label through numbered localization keys every five seconds. Both coroutines start on enable and
 * stop on disable.
 */
using System.Collections;
using UnityEngine;

public class AcUIS_ProgressMessage : MonoBehaviour
{
	private const string LOADING = "Loading";

	private const string MESSAGE_KEY = "Net_Title_Wv";

	private const int DOT_COUNT = 3;

	private UILabel _lblMessage;

	private UILabel _lblLoading;

	private int _keyCount;

	private int _loadingCount;

	private void Awake()
	{
		AcGameObject.FindComponent<UILabel>(base.gameObject, "ProgressMessage_Label", ref this._lblMessage, false);
		AcGameObject.FindComponent<UILabel>(base.gameObject, "ProgressLoading_Label", ref this._lblLoading, false);
		this._lblLoading.text = "Loading";
		// The object starts hidden; neither counter is reset on enable, so re-enabling resumes
		// both cycles where they stopped.
		base.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		base.StartCoroutine(this.UpdateLoadingUI());
		base.StartCoroutine(this.UpdateMessageUI());
	}

	private void OnDisable()
	{
		base.StopAllCoroutines();
	}

	private IEnumerator UpdateLoadingUI()
	{
		WaitForSeconds f = new WaitForSeconds(1f);
		for (;;)
		{
			if (this._lblLoading != null)
			{
				this._loadingCount++;
				// The cycle takes four ticks: one, two and three dots are appended, then the text
				// returns to plain Loading and the count to zero.
				if (this._loadingCount > 3)
				{
					this._lblLoading.text = "Loading";
					this._loadingCount = 0;
				}
				else
				{
					this._lblLoading.text += ".";
				}
			}
			yield return f;
		}
	}

	private IEnumerator UpdateMessageUI()
	{
		WaitForSeconds f = new WaitForSeconds(5f);
		for (;;)
		{
			if (this._lblMessage != null)
			{
				// Pre-increments the key number and falls back to 1 when no key with that suffix
				// exists; with keys 1 to 3 present and a start of 0, the shown key goes 1, 2, 3,
				// 1.
				this._keyCount = ((LocalizationDB.FindKey("Net_Title_Wv" + ++this._keyCount).Length <= 0) ? 1 : this._keyCount);
				this._lblMessage.text = LocalizationDB.Dynamic("Net_Title_Wv" + this._keyCount);
			}
			yield return f;
		}
	}
}
