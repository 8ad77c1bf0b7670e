/// <summary>
/// Second path segment of LocalizationControl text keys, written as the enum name.
/// </summary>
public enum eTextPath_02
{
	Char_Upgrade,
	Character,
	Interaction,
	Logue_Search,
	Map_Mono,
	Setting_Info,
	Status_Desc,
	Status_Name
}
