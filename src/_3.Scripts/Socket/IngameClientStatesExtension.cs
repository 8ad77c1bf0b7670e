/// <summary>
/// Lets a client state answer IsClosed directly: true only for Closed, false for Connected.
/// </summary>
public static class IngameClientStatesExtension
{
    public static bool IsClosed(this IngameClientStates state)
    {
        return state == IngameClientStates.Closed;
    }
}
