/*
 * Shows the story text for the pair of ints it is given, and tells the story manager the story is
 * over when the popup closes.
 */
using System;

/// <summary>
/// 아글라이아 패스 스토리를 글로 보여주는 팝업. 닫으면 스토리를 끝낸다.
/// </summary>
public class AcUIL_AglaiaPassStoryPopup : AcUIPopup
{
    protected override void _SetData(object data)
    {
        // Data must be a Tuple<int, int>; any other type makes the cast throw.
        Tuple<int, int> story = (Tuple<int, int>)data;
        var (epTitle, scenarioTitle, scenarioText) = AcSingleton<AcAglaiaStoryManager>.Instance.GetAglaiaStory(story.Item1, story.Item2);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", epTitle, false);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_SubTitle", scenarioTitle, false);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Desc", scenarioText, false);
    }

    protected override void _Close()
    {
        AcSingleton<AcAglaiaStoryManager>.Instance.FinishStory();
    }
}
