/// <summary>
/// Sign-in providers; NONE is the guest path in AuthTokenAcquirer.
/// </summary>
public enum AuthProvider
{
	NONE,
	GOOGLE
}
