/*
 * Lets any caller broadcast a background change to every subscriber of the static OnChange
 * delegate.
 */
using UnityEngine;

public class SpectatorBackgroundAnimation : MonoBehaviour
{
	public delegate void BackgroundChangeHandler();
	public static BackgroundChangeHandler OnChange;

    public void Change()
    {
        if (OnChange != null)
        {
            OnChange();
        }
    }

}
