/*
 * Loading overlay whose shade and spinner can appear at once or after a delay. Awake sizes its
 * collider to the panel window.
 */
using UnityEngine;
using System.Collections;

public class Lobby_Loading : MonoBehaviour
{
    public UISprite sprShade;
    public UISprite sprSpinner;

    void Awake ()
    {
        this.GetComponent<BoxCollider2D>().size = this.GetComponent<UIPanel>().GetWindowSize();
    }

	public void ShowLoadingPanel(bool isShowImg)
	{
        if (isShowImg)
        {
	        sprShade.alpha = 0.65f;
	        sprSpinner.alpha = 0.67f;
        }
        else
        {
            sprShade.alpha = 0f;
            sprSpinner.alpha = 0f;
        }
	}

	public void ShowDelayLoadingImg(float _delayTime)
	{
		// StopCoroutine with a string only stops coroutines started by name, so starting this one
		// by name lets a repeat call restart the delay.
		StopCoroutine("DelayLoadingImg");
		StartCoroutine("DelayLoadingImg", _delayTime);
	}
	IEnumerator DelayLoadingImg(float _delayTime)
	{
		yield return new WaitForSeconds(_delayTime);
		ShowLoadingPanel(true);
	}
	public void CancelShowLoadingImg()
	{
		StopCoroutine("DelayLoadingImg");
		ShowLoadingPanel(false);
	}
}
