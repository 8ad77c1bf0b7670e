namespace BlackSurvival.Model
{
	public enum VeteranGradedValue
	{
		F
	}
}
