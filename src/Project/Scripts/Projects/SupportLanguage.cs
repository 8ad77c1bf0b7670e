/// <summary>
/// Supported languages numbered from 1, Korean 1 through Turkish 18.
/// </summary>
public enum SupportLanguage
{
	Korean = 1,
	English,
	Japanese,
	ChineseSimplified,
	ChineseTraditional,
	Thai,
	Spanish,
	Vietnamese,
	Russian,
	Indonesian,
	French,
	Italian,
	Portuguese,
	German,
	Polish,
	Arabic,
	Hindi,
	Turkish
}
