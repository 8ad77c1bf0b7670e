/*
 * Keeps device-local settings and account data in PlayerPrefs, all stored as strings. Typed
 * getters parse the string and fall back to a default when the key is missing or cannot be parsed,
 * and setters write the string form. Restore-payment data is stored as JSON that includes
 * non-public fields, and IsExsitRestorePayments checks it against the stored encrypted user
 * number.
 */
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// 기기에 남는 사용자 설정과 계정 번호 (PlayerPrefs)
/// </summary>
public class AcUserConfig : AcSingleton<AcUserConfig>
{
	/// <summary>
	/// Each constant is a PlayerPrefs key. KEY_TUTORIAL is a prefix joined with a number, so
	/// tutorial 3 uses Tutorial_3.
	/// </summary>
	private const string KEY_VOLUME_FX = "VolumeFX";
	private const string KEY_VOLUME_BGM = "VolumeBGM";
	private const string KEY_NOTCH = "Notch";
	private const string KEY_LOBBY_BLUR = "LobbyBlur";
	private const string KEY_DISPLAY_CUTOUT = "DisplayCutout";
	private const string KEY_INGAME_EFFECT = "IngameEffect";
	private const string KEY_LIVE2D = "Live2D";
	private const string KEY_OVERLAY = "Overlay";
	private const string KEY_VETERAN_POPUP = "IngameVeteranPopup";
	private const string KEY_INVEN_AUTO_CHANGE = "IngameInvenTypeAutoChange";
	private const string KEY_MATCHING_VIBRATION = "MatchingVibration";
	private const string KEY_OLD_USER = "OldUser";
	private const string KEY_DORMANT_DAYS = "DormantAccountDays";
	private const string KEY_TUTORIAL = "Tutorial_";
	private const string KEY_USER_NUM = "UserNum";
	private const string KEY_ENCRYPTED_USER_NUM = "EncryptedUserNum";
	private const string KEY_AUTH_PROVIDER = "AuthProvider";
	private const string KEY_RESTORE_PAYMENTS = "RestorePayments";

	// AcRestorePayments는 영수증을 private 필드에 담는다.
#pragma warning disable CS0618
	private static readonly JsonSerializerSettings _fieldSettings = new JsonSerializerSettings
	{
		ContractResolver = new DefaultContractResolver { DefaultMembersSearchFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public }
	};
#pragma warning restore CS0618

	private string GetString(string key)
	{
		// A missing key yields the empty string, which every typed getter treats as a parse
		// failure and so returns its default.
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : string.Empty;
	}

	private void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	private bool GetBool(string key, bool defaultValue)
	{
		bool value;
		// bool.ToString writes True or False, and bool.TryParse reads those back ignoring case;
		// anything else gives defaultValue.
		return bool.TryParse(GetString(key), out value) ? value : defaultValue;
	}

	private void SetBool(string key, bool value)
	{
		SetString(key, value.ToString());
	}

	private float GetFloat(string key, float defaultValue)
	{
		float value;
		// Invariant culture on both read and write keeps 0.5 stored as 0.5, even on devices whose
		// culture uses a comma as the decimal mark.
		return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	private void SetFloat(string key, float value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	private int GetInt(string key)
	{
		int value;
		// Missing or non-numeric values read as 0, so a stored 0 looks the same as an absent key.
		return int.TryParse(GetString(key), out value) ? value : 0;
	}

	/// <summary>
	/// Defaults: both volumes and lobby blur are 1, and notch is 0.
	/// </summary>
	public float GetVolumeFX() { return GetFloat(KEY_VOLUME_FX, 1f); }
	public void SaveVolumeFX(float volume) { SetFloat(KEY_VOLUME_FX, volume); }
	public float GetVolumeBGM() { return GetFloat(KEY_VOLUME_BGM, 1f); }
	public void SaveVolumeBGM(float volume) { SetFloat(KEY_VOLUME_BGM, volume); }
	public float GetNotch() { return GetFloat(KEY_NOTCH, 0f); }
	public void SaveNotch(float value) { SetFloat(KEY_NOTCH, value); }
	public float GetLobbyBlur() { return GetFloat(KEY_LOBBY_BLUR, 1f); }
	public void SaveLobbyBlur(float value) { SetFloat(KEY_LOBBY_BLUR, value); }

	/// <summary>
	/// Cutout and old-user flags default to off; the other flags default to on.
	/// </summary>
	public bool GetDisplayCutout() { return GetBool(KEY_DISPLAY_CUTOUT, false); }
	public void SetDisplayCutout(bool isOn) { SetBool(KEY_DISPLAY_CUTOUT, isOn); }
	public bool GetIngameEffectOption() { return GetBool(KEY_INGAME_EFFECT, true); }
	public void SetIngameEffectOption(bool isOn) { SetBool(KEY_INGAME_EFFECT, isOn); }
	public bool GetLive2DOption() { return GetBool(KEY_LIVE2D, true); }
	public void SetLive2DOption(bool isOn) { SetBool(KEY_LIVE2D, isOn); }
	public bool GetOverlayOption() { return GetBool(KEY_OVERLAY, true); }
	public void SetOverlayOption(bool isOn) { SetBool(KEY_OVERLAY, isOn); }
	public bool GetIngameVeteranPopupOption() { return GetBool(KEY_VETERAN_POPUP, true); }
	public void SetIngameVeteranPopupOption(bool isOn) { SetBool(KEY_VETERAN_POPUP, isOn); }
	public bool GetIngameInvenTypeAutoChange() { return GetBool(KEY_INVEN_AUTO_CHANGE, true); }
	public void SetIngameInvenTypeAutoChange(bool isOn) { SetBool(KEY_INVEN_AUTO_CHANGE, isOn); }
	public bool GetMatchingVibration() { return GetBool(KEY_MATCHING_VIBRATION, true); }
	public void SetMatchingVibration(bool isOn) { SetBool(KEY_MATCHING_VIBRATION, isOn); }
	public bool GetOldUser() { return GetBool(KEY_OLD_USER, false); }
	public void SetOldUser(bool isOld) { SetBool(KEY_OLD_USER, isOld); }

	public int GetDormantAccountDays() { return GetInt(KEY_DORMANT_DAYS); }
	public void SetDormantAccountDays(int days) { SetString(KEY_DORMANT_DAYS, days.ToString()); }

	public bool GetTutorialList(int key) { return GetBool(KEY_TUTORIAL + key, false); }
	public void SetTutorialList(int key, bool complete) { SetBool(KEY_TUTORIAL + key, complete); }

	// 예전 게스트 계정 번호
	public int GetUserNum() { return GetInt(KEY_USER_NUM); }
	/// <summary>
	/// Removal writes an empty string instead of deleting the key, so GetUserNum then returns 0.
	/// </summary>
	public void RemoveUserNum() { SetString(KEY_USER_NUM, string.Empty); }

	// 마지막으로 로그인한 계정의 플랫폼
	public AuthProvider GetAuthProvider()
	{
		AuthProvider provider;
		// The stored text is the enum name written by SaveAuthProvider; a missing or unknown name
		// gives NONE.
		return System.Enum.TryParse(GetString(KEY_AUTH_PROVIDER), out provider) ? provider : AuthProvider.NONE;
	}
	public void SaveAuthProvider(AuthProvider provider) { SetString(KEY_AUTH_PROVIDER, provider.ToString()); }

	public string GetEncryptedUserNum() { return GetString(KEY_ENCRYPTED_USER_NUM); }
	/// <summary>
	/// A null value is stored as empty, so GetEncryptedUserNum returns empty after either a removal
	/// or a null save.
	/// </summary>
	public void SaveEncryptedUserNum(string encryptedUserNum) { SetString(KEY_ENCRYPTED_USER_NUM, encryptedUserNum ?? string.Empty); }
	public void RemoveEncryptedUserNum() { SetString(KEY_ENCRYPTED_USER_NUM, string.Empty); }

	public AcRestorePayments GetRestorePayments()
	{
		string json = GetString(KEY_RESTORE_PAYMENTS);
		// _fieldSettings includes non-public instance members, so private receipt fields
		// round-trip. When no JSON is stored, the result is null.
		return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<AcRestorePayments>(json, _fieldSettings);
	}

	public void UpdateRestorePayment(AcRestorePayments restorePayments)
	{
		// The whole object is written as one JSON string, replacing any earlier one.
		SetString(KEY_RESTORE_PAYMENTS, JsonConvert.SerializeObject(restorePayments, _fieldSettings));
	}

	public bool IsExsitRestorePayments()
	{
		AcRestorePayments restorePayments = GetRestorePayments();
		// The stored data is read and deserialized on each call. It is checked against the current
		// encrypted user number, which is empty if none was saved.
		return restorePayments != null && restorePayments.IsExists(GetEncryptedUserNum());
	}
}
