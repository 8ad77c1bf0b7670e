// Stand-in for NGUI's UISpriteAnimation: steps its sprite through the atlas sprites named namePrefix* at
// framesPerSecond; when a one-shot run ends it can go back to the first sprite (isReturnAfterSprite) and switch its
// object off (EndActive).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	public bool EndActive;
	public bool isReturnAfterSprite;

	string mPrefix = "";
	UISprite mSprite;
	readonly List<string> mNames = new List<string>();
	float mDelta;
	int mIndex;
	bool mActive = true;

	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			mPrefix = value;
			RebuildSpriteList();
		}
	}

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mNames.Count < 2 || framesPerSecond <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && rate <= mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mNames.Count)
			{
				if (loop) mIndex = 0;
				else
				{
					mIndex = isReturnAfterSprite ? 0 : mNames.Count - 1;
					mActive = false;
				}
			}
			mSprite.spriteName = mNames[mIndex];
		}
		if (!mActive && EndActive) gameObject.SetActive(false);
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		mNames.AddRange(mSprite.atlas.GetListOfSprites(mPrefix));
		mNames.Sort(string.CompareOrdinal);
	}

	public void Play() { mActive = true; }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mNames.Count > 0) mSprite.spriteName = mNames[0];
	}
}
