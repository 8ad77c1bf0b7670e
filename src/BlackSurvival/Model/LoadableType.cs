namespace BlackSurvival.Model
{
	public enum LoadableType
	{
		ARROW,
		BULLET
	}
}
