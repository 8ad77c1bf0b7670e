/*
 * A popup where a streamer sets a broadcast room's title, platform, web address, language and up
 * to four concept tags, then registers or releases that room through AcBroadcastManager.
 * RequestData loads the user's saved room before the popup opens. OnOpen then resets every field
 * to defaults: a localized title guide with the nickname, and the current app language. UpdateUI
 * runs last, so a saved room's values overwrite those defaults, and it enables the release button
 * only while the manager reports an existing room. Concepts travel as a comma-separated list of
 * ConceptType names, built from checked toggles by MakeConceptList and parsed back by
 * SetPreviousRoomSetting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BlackSurvival.Model;
using UnityEngine;


public class BroadcastSettingView : BigPopUpView
{
	// -------
	// MEMBER
	// -------
	// SUBOBJECT
	public UIInput titleInput;
	public UILabel titleCountLable;
	public UIInput platformInput;
	public UILabel platformCountLabel;
	public UIInput addressInput;
	public ArchComboBox languageComboBox;
	public GameObject closeDeco;
	public GameObject openDeco;
	public ArchTweenButton registButton;
	public ArchTweenButton releaseButton;
	public List<UIToggle> conceptToggleList = new List<UIToggle>();

	/// <summary>
	/// Language codes offered in the combo box, in display order; each item's callback stores its
	/// code in languageCode, which OnClickRegistRoomButton converts when building the room.
	/// </summary>
	private int[] broadcastLangaugeList = new int[] {
		1,
		3,
		10,
		9,
		2,
		4,
		6,
		99
	};

	// MANAGED
	private string title;
	private string platform;
	private string address;
	private int languageCode;
	private string concept;

	// CONST
	private const string titleCountingFormat = "{0}/{1} byte";
	private const int TITLE_MAX_COUNT = 50;
	private const int PLATFORM_MAX_COUNT = 14;
	/// <summary>
	/// Cap enforced by OnChangeConceptToggle: once more than this many toggles are checked, the
	/// toggle just changed is unchecked again.
	/// </summary>
	private const int CONCEPT_MAX_COUNT = 4;

	// -------
	// METHOD
	// -------
	#region UNITY
	private void Awake()
	{
		languageComboBox.Init();
		languageComboBox.SetMaxRow(5);
		languageComboBox.SetFontSize(20);
		languageComboBox.SetFontColor(new Color32(227, 227, 227, 255));
		// The foreach variable is scoped to each iteration, so each item's lambda stores its own
		// code rather than the last one in the list.
		foreach (var language in broadcastLangaugeList)
		{
			languageComboBox.tool.AddItem(
				language.ConvertLanguageDesc(),
				() => { languageCode = language; },
				NGUIText.Alignment.Center);
		}

		closeDeco.SetActive(true);
		openDeco.SetActive(false);
		// The first callback shows openDeco and hides closeDeco; the second restores the initial
		// closed look set just above.
		languageComboBox.SetSubEvent(() =>
		{
			closeDeco.SetActive(false);
			openDeco.SetActive(true);
		}, () =>
		{
			closeDeco.SetActive(true);
			openDeco.SetActive(false);
		});

		// Ordering toggles by optionNumber makes MakeConceptList emit concept names in ascending
		// option order, whatever order the list was filled in.
		conceptToggleList.Sort(delegate (UIToggle x, UIToggle y)
		{
			return x.GetComponent<ButtonProperty>().optionNumber.CompareTo(y.GetComponent<ButtonProperty>().optionNumber);
		});
	}
	#endregion

	#region OVERRIDE
	/// <summary>
	/// Request server data for popup
	/// </summary>
	public override void RequestData(Action<Boolean> responsedCallback)
	{
		// Reports success once the manager's load completes; the loaded room is not passed here
		// but read later by UpdateUI through p_savedMyRoom.
		AcSingleton<AcBroadcastManager>.Instance.LoadMyBroadcastRoom(delegate
		{
			responsedCallback(true);
		});
	}

	protected override void OnOpen()
	{
		titleInput.value = string.Empty;
		titleInput.value = LocalizationDB.StringFormat("BSBC_BSLive_BCSetting_Title_Guide", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
		platformInput.value = string.Empty;
		addressInput.value = string.Empty;
		concept = string.Empty;

		// languageCode is assigned directly as well, so registering without touching the combo box
		// still sends the preselected language.
		languageComboBox.tool.SelectItem(((int)LocalizationDB.language).ConvertLanguageDesc());
		languageCode = (int)LocalizationDB.language;

		// Every concept toggle is unchecked first, so only concepts from a saved room, applied
		// later by UpdateUI, end up checked.
		for (int i = 0; i < conceptToggleList.Count; i++)
		{
			conceptToggleList[i].Set(false, true);
		}

		// Must run after the resets above; otherwise the defaults would overwrite the saved room's
		// values.
		UpdateUI();
	}
	#endregion

	#region METHOD
	/// <summary>
	/// Refresh Setting Value as Previous Opened Broadcast Room
	/// </summary>
	private void SetPreviousRoomSetting(BroadcastRoom broadcastRoom)
	{
		titleInput.value = broadcastRoom.title;
		platformInput.value = broadcastRoom.platformType;
		addressInput.value = broadcastRoom.webAddress;
		languageComboBox.tool.SelectItem(broadcastRoom.langCode.ConvertLanguageDesc());
		 
		if (!broadcastRoom.concept.Equals(string.Empty))
		{
			// For example "A,B" yields two names, each parsed to ConceptType and compared with
			// every toggle's optionNumber, and matching toggles are checked; a name that is not a
			// ConceptType member makes Enum.Parse throw.
			string[] conceptList = broadcastRoom.concept.Split(new[] { ',' });
			conceptToggleList.ForEach(x => {
				for (int i = 0; i < conceptList.Length; i++)
				{
					if (x.GetComponent<ButtonProperty>().optionNumber == (int)Enum.Parse(typeof(ConceptType), conceptList[i]))
					{
						x.Set(true, true);
					}
				}
			});
		}
	}

	/// <summary>
	/// Regist Broadcast Room
	/// Check All Value & Regist
	/// </summary>
	public void OnClickRegistRoomButton()
	{
		// Values are read straight from the inputs here, replacing anything InputSubmit stored
		// earlier.
		title = titleInput.value;
		platform = platformInput.value;
		address = addressInput.value;

		concept = MakeConceptList();

		// A non-streamer gets only a log entry; no message box is shown and nothing is sent.
		if (!AcSingleton<AcBroadcastManager>.Instance.IsStreamer)
		{
			AcLogger.LogError("[BroadcastSettingView.OnClickRegistRoomButton] User is Not Streamer");
			return;
		}

		// 제목 체크
		if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordChat(title)
			|| title.Equals(string.Empty))
		{
			AcLogger.Log("[BroadcastSettingView.OnClickRegistRoomButton] Title Check Failed");
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_BSLive_BCSetting_Popup_Rejected_Title", AcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}

		// 방송 플랫폼 체크
		if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordChat(platform)
			|| platform.Equals(string.Empty))
		{
			AcLogger.Log("[BroadcastSettingView.OnClickRegistRoomButton] Platform Check Failed");
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_BSLive_BCSetting_Popup_Rejected_Platform", AcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}

		// URL 체크
		Uri uri = null;
		// Only absolute addresses with an http or https scheme pass; text without a scheme fails
		// TryCreate, and other schemes fail the scheme test, both ending in the URL rejection
		// message.
		if (Uri.TryCreate(address, UriKind.Absolute, out uri)
			&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
			&& !address.Equals(string.Empty))
		{
			if (uri != null) AcLogger.Log("[BroadcastSettingView.OnClickRegistRoomButton] Check URL : " + uri.Scheme);
		}
		else
		{
			AcLogger.LogError("[BroadcastSettingView.OnClickRegistRoomButton] URL Check Failed");
			AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_BSLive_BCSetting_Popup_Rejected_URL1", AcE_MESSAGE_BOX_TYPE.OK, null);
			return;
		}

		// The room starts at the current local time and ends two hours later, and also carries the
		// user's number and league point.
		BroadcastRoom newRoom = new BroadcastRoom(
			AcSingleton<AcPlayerInfo>.Instance.p_user.nickname,
			BroadcastTypeExtension.ConvertAppLanguage(languageCode),
			platform,
			title,
			address,
			System.DateTime.Now,
			System.DateTime.Now.AddHours(2),
			false,
			AcSingleton<AcPlayerInfo>.Instance.p_user.userNum,
			AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint,
			concept);

		// After creation the broadcast alarm flag is cleared; releasing a room sets it again.
		AcSingleton<AcBroadcastManager>.Instance.CreateRoom(newRoom, () => { AcSingleton<AcPlayerInfo>.Instance.broadcastAlarmOff = false; });
	}

	/// <summary>
	/// Release Broadcast Room
	/// </summary>
	public void OnClickReleseRoomButton()
	{
		AcSingleton<AcBroadcastManager>.Instance.ReleaseRoom(() => {AcSingleton<AcPlayerInfo>.Instance.broadcastAlarmOff = true;});
	}

	/// <summary>
	/// Refresh Available to Input or Button Active State
	/// </summary>
	private void UpdateUI()
	{
		// Skipped while the popup is not open, so saved-room values are applied only to a visible
		// popup.
		if (!isOpend) return;

		BroadcastRoom previousRoom = AcSingleton<AcBroadcastManager>.Instance.p_savedMyRoom;
		if (previousRoom != null)
		{
			SetPreviousRoomSetting(previousRoom);
		}

		SetEnable(releaseButton, AcSingleton<AcBroadcastManager>.Instance.IsExistMyRoom);
	}

	public void OnChangeConceptToggle(UIToggle selectToggle)
	{
		if (selectToggle == null)
		{
			AcLogger.LogError("[BroadcastSettingView.OnChangeConceptToggle] selectToggle is Null");
			return;
		}
		else if (conceptToggleList == null || conceptToggleList.Count <= 0)
		{
			AcLogger.LogError("[BroadcastSettingView.OnChangeConceptToggle] conceptToggleList is Null or Empty");
			return;
		}

		// Counting stops at the first toggle that pushes the total past the cap: with five
		// checked, the fifth found triggers it, and selectToggle, the one just changed, is
		// unchecked.
		int checkCount = 0;
		for (int i = 0; i < conceptToggleList.Count; i++)
		{
			if (conceptToggleList[i].value == true)
			{
				checkCount += 1;
			}

			if (checkCount > CONCEPT_MAX_COUNT)
			{
				AcLogger.Log("[BroadcastSettingView.OnChangeConceptToggle] Check Over ==> Max 5");
				selectToggle.Set(false, true);
				return;
			}
		}
	}

	/// <summary>
	/// InputObject Input Event (SubmitEvent)
	/// </summary>
	public void InputSubmit(UIInput textInput, int inputType)
	{
		// inputType is compared against BroadcastSettingInput values; any other value leaves all
		// stored fields unchanged.
		switch (inputType)
		{
			case (int)BroadcastSettingInput.TITLE:
				title = textInput.value;
				break;
			case (int)BroadcastSettingInput.PLATFORM:
				platform = textInput.value;
				break;
			case (int)BroadcastSettingInput.ADDRESS:
				address = textInput.value;
				break;
		}
	}

	/// <summary>
	/// Make BroadcastRoom Concept as String
	/// </summary>
	private string MakeConceptList()
	{
		// An empty toggle list yields an empty concept string, which SetPreviousRoomSetting treats
		// as no concepts.
		if (conceptToggleList.Count <= 0)
		{
			AcLogger.Log("[BroadcastSettingView.MakeConceptList] conceptToggleList is Empty");
			return string.Empty;
		}

		StringBuilder concept = new StringBuilder();
		int checkCount = 0;
		for (int i = 0; i < conceptToggleList.Count; i++)
		{
			var toggle = conceptToggleList[i];
			if (toggle.value)
			{
				// A comma goes before every name except the first, so two checked toggles give
				// "X,Y", where X and Y are their ConceptType names.
				if (++checkCount > 1)
				{
					concept.Append(",");
				}
				concept.Append(((ConceptType)toggle.GetComponent<ButtonProperty>().optionNumber).ToString());
			}
		}
		return concept.ToString();
	}

	/// <summary>
	/// Enabling and graying are kept opposite, so a disabled button always appears grayed out.
	/// </summary>
	private void SetEnable(ArchTweenButton button, bool active)
	{
		button.isEnable(active);
		button.GrayScale(!active);
	}
	#endregion
}
