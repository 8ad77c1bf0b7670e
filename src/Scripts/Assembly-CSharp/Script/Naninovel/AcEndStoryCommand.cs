using System.Threading.Tasks;
using Naninovel;

/// <summary>
/// 스크립트 마지막의 @endStory : 스토리를 종료하고 게임으로 돌아간다.
/// </summary>
[CommandAlias("endStory")]
public class AcEndStoryCommand : Command
{
    public override Task ExecuteAsync()
    {
        AcSingleton<AcNaninovelManager>.Instance.EndStory();
        return Task.CompletedTask;
    }
}
