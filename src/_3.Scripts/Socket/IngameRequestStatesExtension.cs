/// <summary>
/// IsDone is true only for Done; Waiting and Failed both give false.
/// </summary>
public static class IngameRequestStatesExtension
{
    public static bool IsDone(this IngameRequest.States state)
    {
        return state == IngameRequest.States.Done;
    }
}
