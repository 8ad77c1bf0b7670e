/*
 * Singleton that reports and changes the loaded scene, quits the app, and opens external pages
 * such as the store, community and support links. Scenes are addressed by casting
 * AcE_GAMESCENE_TYPE to and from the build index. The link fields are public strings with
 * defaults; the community pages are chosen by language, and the support page gets the user's
 * nickname and number as query parameters. requestOpencommunity is set when the game quits through
 * the community route and cleared when the community page is opened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 게임 씬 전환과 게임 진행 상태, 외부 링크
/// </summary>
public class AcGameManager : AcSingleton<AcGameManager>
{
	public string storeAndroid = string.Empty;
	public string storeIOS = string.Empty;
	public string storeChaina = string.Empty;
	// 고객 문의 페이지: 게임 서버가 내어 준다 (버전 정보의 help_shift가 있으면 그것).
	public string helpShift = ApiConstants.Url("/support");
	public string cafeQQ = string.Empty;
	// 커뮤니티 페이지: 게임 서버가 내어 준다 (버전 정보의 cafe_japan, cafe_default가 있으면 그것).
	public string cafeJapan = ApiConstants.Url("/community");
	public string cafeDefault = ApiConstants.Url("/community");
	public string dmmTermPage = string.Empty;

	// 종료할 때 커뮤니티를 연다.
	public bool requestOpencommunity = false;

	/// <summary>
	/// Read from BsConstants on every access; nothing is stored here.
	/// </summary>
	public string p_gameVersion { get { return BsConstants.appVersion; } }

	public AcE_GAME_MODE p_modeStatus { get; set; } = AcE_GAME_MODE.NONE;

	public AcE_GAMESCENE_TYPE p_currnetGameScene
	{
		// The enum value equals the scene's build index, so AcE_GAMESCENE_TYPE must follow the
		// build settings order.
		get { return (AcE_GAMESCENE_TYPE)SceneManager.GetActiveScene().buildIndex; }
	}

	public bool IsLoadedScene(AcE_GAMESCENE_TYPE type)
	{
		return p_currnetGameScene == type;
	}

	public bool IsLoadedBattleScene()
	{
		// Both the Ingame and the Observer scene count as battle scenes.
		return IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) || IsLoadedScene(AcE_GAMESCENE_TYPE.Observer);
	}

	public void ChangeScene(AcE_GAMESCENE_TYPE type)
	{
		AcLogger.Log("[AcGameManager.ChangeScene] {0} -> {1}", p_currnetGameScene, type);
		// The synchronous change closes the UI before loading; ChangeSceneAsync leaves the UI
		// open.
		AcSingleton<AcUIManager>.Instance.CloseUI();
		SceneManager.LoadScene((int)type);
	}

	public AsyncOperation ChangeSceneAsync(AcE_GAMESCENE_TYPE type)
	{
		AcLogger.Log("[AcGameManager.ChangeSceneAsync] {0} -> {1}", p_currnetGameScene, type);
		return SceneManager.LoadSceneAsync((int)type);
	}

	public void QuitApplication()
	{
		AcLogger.Log("[AcGameManager.QuitApplication]");
		Application.Quit();
	}

	public void OpenStore()
	{
		// Opens the storeAndroid link; the iOS and China store fields are not used by this method.
		Application.OpenURL(storeAndroid);
	}

	public void GoToCafe()
	{
		requestOpencommunity = false;
		// Opening the community clears the quit flag. Japanese players get cafeJapan, and every
		// other language gets cafeDefault.
		Application.OpenURL(LocalizationDB.language == SupportLanguage.Japanese ? cafeJapan : cafeDefault);
	}

	public void GoToQQ(bool isQQ)
	{
		// When isQQ is false, this falls back to the default community page.
		Application.OpenURL(isQQ ? cafeQQ : cafeDefault);
	}

	public void GotoCummunityAndQuit()
	{
		// The flag is set before quitting so that it is already on when the application shuts
		// down.
		requestOpencommunity = true;
		QuitApplication();
	}

	public void GoToWebHelpShift(string nickname, string userNum)
	{
		// Both values are URL-escaped, and null becomes an empty string; for example, nickname "a
		// b" is sent as "a%20b".
		Application.OpenURL(string.Format("{0}?nickname={1}&userNum={2}", helpShift,
			System.Uri.EscapeDataString(nickname ?? string.Empty), System.Uri.EscapeDataString(userNum ?? string.Empty)));
	}
}
