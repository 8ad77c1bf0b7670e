/*
 * Performs one-time app setup when the start scene wakes: landscape-only rotation, background
 * running, a 60 fps target and no screen sleep. It then initializes the UI, resource, download and
 * tutorial systems and logs a launch event. All of it is skipped while a sign-in session is
 * already active.
 */
using UnityEngine;

public class AcStartSceneObject : MonoBehaviour
{
	private void Awake()
	{
		if (AcSingleton<AcNetworkManager>.Instance.isSigninSession)
		{
			return;
		}
		this.ScreenRotation();
		Application.runInBackground = true;
		Application.targetFrameRate = 60;
		// -1 is Unity's never-sleep value, which keeps the display on.
		Screen.sleepTimeout = -1;
		AcSingleton<AcUIManager>.Instance.Initialize();
		AcSingleton<AcResourceManager>.Instance.Init();
		AcDownloadManager.Create();
		AcSingleton<AcTutorialManager>.Instance.Initialize();
		Cursor.lockState = CursorLockMode.Confined;

		AcSingleton<AcPluginLogManager>.Instance.TrackEvent(AcPluginLogManager.AcE_EVENT_LOG_TYPE.Launch);
	}

	private void Start()
	{
	}

	private void OnApplicationQuit()
	{
		if (AcSingleton<AcGameManager>.Instance.requestOpencommunity)
		{
			AcSingleton<AcGameManager>.Instance.GoToCafe();
		}
	}

	private void ScreenRotation()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
	}
}
