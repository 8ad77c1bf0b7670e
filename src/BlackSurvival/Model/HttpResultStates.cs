namespace BlackSurvival.Model
{
	public enum HttpResultStates
	{
		Aborted,
		ClientError,
		Exception,
		OK,
		Redirected,
		ServerError,
		TimedOut
	}
}
