/// <summary>
/// Maps a game scene type to its tutorial story type: the ingame, lobby and prologue tutorial
/// scenes each get a matching story, and any other scene gets NONE.
/// </summary>
public static class AcGameSceneTypeExtension {
    public static AcE_StoryType GetStoryType(this AcE_GAMESCENE_TYPE gameSceneType) {
        switch (gameSceneType) {
            case AcE_GAMESCENE_TYPE.Ingame:
                return AcE_StoryType.INGAME_TUTORIAL_STORY;

            case AcE_GAMESCENE_TYPE.LobbyScene:
                return AcE_StoryType.LOBBY_TUTORIAL_STORY;

            case AcE_GAMESCENE_TYPE.PrologueTutorial:
                return AcE_StoryType.PROLOGUE_TUTORIAL_STORY;
        }

        return AcE_StoryType.NONE;
    }
}
