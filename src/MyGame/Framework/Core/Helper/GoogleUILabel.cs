/*
 * On enable, text beginning with '#' becomes the localized string for the rest, literal \n becomes
 * a line break, and the localized font is applied.
 */
using System;
using UnityEngine;

/// <summary>
/// type #은 구글언어에서 가져옴
/// </summary>
public class GoogleUILabel : UILabel
{
	protected override void OnEnable()
	{
		base.OnEnable();

		if (mText.IndexOf('#') == 0)
		{
			mText = LocalizationDB.Label(mText.Substring(1));
			mText = mText.Replace("\\n", "\n");
		}

		// 구글폰트 넣어주기
		trueTypeFont = LocalizationDB.googleFont;

		if (!UILabel.mTexRebuildAdded)
		{
			UILabel.mTexRebuildAdded = true;
			Font.textureRebuilt += OnFontChanged;
		}
	}
}
