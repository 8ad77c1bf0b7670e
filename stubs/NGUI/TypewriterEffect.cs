// Stand-in for NGUI's TypewriterEffect: reveals its label's text a few characters at a time on the engine clock
// (colour and style tags whole), then runs onFinished; Finish shows it all at once.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset;
	float mNextChar;
	bool mReset = true;
	bool mActive;

	public bool isActive { get { return mActive; } }

	void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	public void ResetToBeginning()
	{
		mReset = true;
		mActive = true;
		Update();
	}

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (!mReset)
		{
			mCurrentOffset = mFullText.Length;
			mLabel.text = mFullText;
		}
		EventDelegate.Execute(onFinished);
	}

	void Update()
	{
		if (!mActive) return;
		if (mReset)
		{
			mReset = false;
			mCurrentOffset = 0;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel.text;
			mNextChar = Time.time;
		}
		while (mCurrentOffset < mFullText.Length && mNextChar <= Time.time)
		{
			int close = mFullText[mCurrentOffset] == '[' ? mFullText.IndexOf(']', mCurrentOffset) : -1;
			if (close > mCurrentOffset && NGUIText.IsSymbol(mFullText.Substring(mCurrentOffset + 1, close - mCurrentOffset - 1)))
				mCurrentOffset = close + 1;
			else
			{
				++mCurrentOffset;
				mNextChar += 1f / Mathf.Max(1, charsPerSecond);
			}
		}
		mLabel.text = mFullText.Substring(0, mCurrentOffset);
		if (mCurrentOffset < mFullText.Length) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}
