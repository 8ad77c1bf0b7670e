namespace BlackSurvival.Model
{
	public enum AcE_SOUND_BGM_TYPE
	{
		SPEC_NORMAL
	}
}
