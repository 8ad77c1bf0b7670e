/// <summary>
/// Field sound kinds; NONE comes first, so it is the enum's default value.
/// </summary>
public enum FieldSoundType
{
	NONE,
	GUN,
	NOISY,
	SCREAM
}
