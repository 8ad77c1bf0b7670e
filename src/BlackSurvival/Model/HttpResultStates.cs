namespace BlackSurvival.Model
{
	public enum HttpResultStates
	{
		Aborted,
		ClientError,
		Exception,
		Redirected,
		ServerError,
		TimedOut
	}
}
