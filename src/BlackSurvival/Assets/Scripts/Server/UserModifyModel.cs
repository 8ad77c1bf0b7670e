/*
 * The constructor copies the user's number, watchword and last word. SetProperty then overwrites a
 * single field chosen by setting type. The two language fields stay null unless they are set.
 */
using BlackSurvival.Model;

// The body of a user modify request: the user's current settings with the changed ones set.
public class UserModifyModel
{
    public long userNum;
    public string watchword;
    public string lastword;
    public object appLanguage;
    public object voiceLanguage;

    public UserModifyModel(User user)
    {
        userNum = user.userNum;
        watchword = user.watchword;
        lastword = user.lastword;
    }

    /// <summary>
    /// WatchWord and LastWord cast the value to string, so a non-string throws
    /// InvalidCastException; a setting type not listed changes nothing.
    /// </summary>
    public void SetProperty(UserSettingType settingType, object value)
    {
        switch (settingType)
        {
            case UserSettingType.WatchWord: watchword = (string)value; break;
            case UserSettingType.LastWord: lastword = (string)value; break;
            case UserSettingType.AppLanguage: appLanguage = value; break;
            case UserSettingType.VoiceLanguage: voiceLanguage = value; break;
        }
    }
}
