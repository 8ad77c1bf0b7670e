/// <summary>
/// Response payload with a flag for whether a new community request arrived.
/// </summary>
public class CommunityRequsetResult
{
    public bool newRequestArrived;
}
