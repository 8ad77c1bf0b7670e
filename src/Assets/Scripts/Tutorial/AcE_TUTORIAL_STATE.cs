/// <summary>
/// Progress states of a tutorial: ready, running, succeeded.
/// </summary>
public enum AcE_TUTORIAL_STATE
{
	Ready,
	Running,
	Success
}
