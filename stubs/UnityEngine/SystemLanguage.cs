// Stand-in for UnityEngine.SystemLanguage (Unity engine): the languages the game checks.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		ChineseSimplified,
		ChineseTraditional,
		English,
		French,
		German,
		Indonesian,
		Italian,
		Japanese,
		Korean,
		Polish,
		Portuguese,
		Russian,
		Spanish,
		Thai,
		Vietnamese
	}
}
