/// <summary>
/// A story manager's contract: return to the previous task, finish the story, and give the script
/// name.
/// </summary>
public interface AcStoryManagerInterface
{
    void ReturnPreviousTask();
    void FinishStory();
    string GetScriptName();
}
