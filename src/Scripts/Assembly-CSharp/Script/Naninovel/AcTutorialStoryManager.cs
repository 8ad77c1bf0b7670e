/*
 * Plays a tutorial story named by a tutorial code. The script asset is loaded as it is, with no
 * localization merge, and the story type comes from the current game scene. On a load failure or
 * on finish it invokes the caller's end callback, so the tutorial continues either way; on finish
 * it first restores the music that fits the story type.
 */
using BlackSurvival.Model;
using Naninovel;
using static AcConstants;

public class AcTutorialStoryManager : AcStoryManager<AcTutorialStoryManager>, AcStoryManagerInterface
{
    private string _scriptName;

    public void StartTutorialStory(string tutorialCode, System.Action endCallback = null, bool isEndDestroy = true)
    {
        _scriptName = tutorialCode;
        // If the scene maps to NONE, AcNaninovelManager.StartStory logs an error and does not
        // play.
        AcE_StoryType storyType = AcGameSceneTypeExtension.GetStoryType(AcSingleton<AcGameManager>.Instance.p_currnetGameScene);
        StartStory(_scriptName, storyType, endCallback, isEndDestroy);
    }

    /// <summary>
    /// Replaces the base merge, so GetBodyText is never used here; the name gains ".nani" only for
    /// the resource lookup.
    /// </summary>
    protected override void LoadNaniScript()
    {
        ScriptAsset scriptAsset = AcSingleton<AcResourceManager>.Instance.Load(_bindScriptName + ".nani") as ScriptAsset;
        if (scriptAsset == null)
        {
            AcLogger.LogError("[AglaiaStorySceneManager.LoadNaniScript] scriptAsset is Null");
            // The end callback fires here, and the base StartStory still calls StartScript with a
            // null script.
            ReturnPreviousTask();
            return;
        }

        if (scriptAsset != null)
        {
            _script = new Script(scriptAsset.name, scriptAsset.ScriptText);
        }
    }

    protected override string GetBodyText()
    {
        return string.Empty;
    }

    /// <summary>
    /// Neither destroys the engine nor changes scene: it only fires the callback so the tutorial
    /// can move on.
    /// </summary>
    public void ReturnPreviousTask()
    {
        AcLogger.LogError("[AcTutorialManager.ReturnPreviousTask] Tutorial Story start Failed. Skip Story and Next Tutorial Step.");
        _endStoryCallback?.Invoke();
    }

    public void FinishStory()
    {
        // Only the two tutorial types restart music; any other type leaves the BGM that EndStory
        // stopped off.
        switch (_bindStoryType)
        {
            case AcE_StoryType.LOBBY_TUTORIAL_STORY:
            {
                AcSingleton<AcSoundManager>.Instance.PlayBgm(AcE_LOBBY_BGM_TYPE.LOBBY);
                break;
            }

            case AcE_StoryType.INGAME_TUTORIAL_STORY:
            {
                AcSingleton<AcSoundManager>.Instance.PlayBgm(Ingame.inst.player.currentFieldType);
                break;
            }
        }

        _endStoryCallback?.Invoke();
    }

    /// <summary>
    /// Returns the code without the ".nani" extension.
    /// </summary>
    public string GetScriptName()
    {
        return _scriptName;
    }
}
