/// <summary>
/// Names four kinds of user setting, valued 0 to 3 in declaration order.
/// </summary>
public enum UserSettingType
{
	AppLanguage,
	LastWord,
	VoiceLanguage,
	WatchWord
}
