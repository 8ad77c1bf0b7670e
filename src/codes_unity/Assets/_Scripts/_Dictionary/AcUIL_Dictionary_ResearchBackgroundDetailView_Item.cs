/*
 * Shows one story page as text or an image: SetData runs SetUI as a coroutine, which sets the
 * label and hides it when empty, loads the named texture or clears it, then waits one frame before
 * repositioning its own table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AcUIL_Dictionary_ResearchBackgroundDetailView_Item : MonoBehaviour {
	private UILabel _lblContents;
	private UITexture _texImage;
	private UITable _tb;

	public void Init() {
		AcGameObject.FindComponent(gameObject, "Label_Content", ref _lblContents);
		AcGameObject.FindComponent(gameObject, "Texture", ref _texImage);
		_tb = gameObject.GetComponent<UITable>();
	}

	public void SetData(string contents = "", string iconName = "") {
		StartCoroutine(SetUI(contents, iconName));
	}

	IEnumerator SetUI(string contents, string iconName) {
		_lblContents.text = contents;
		_lblContents.gameObject.SetActive(contents.Length > 0);

		if (iconName.Length > 0) {
			AcSingleton<AcUIManager>.Instance.CreateTexture(_texImage, iconName);
		} else {
			_texImage.mainTexture = null;
		}
		yield return null;

		_tb.Reposition();
		yield break;
	}
}
