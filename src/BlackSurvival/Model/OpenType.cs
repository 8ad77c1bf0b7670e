namespace BlackSurvival.Model
{
	public enum OpenType
	{
		Private
	}
}
