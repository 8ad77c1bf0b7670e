/// <summary>
/// Story sound kinds: NONE is the zero value, then EFFECT and TALK.
/// </summary>
public enum AcE_StorySoundType
{
	NONE,
	EFFECT,
	TALK
}
