/*
 * Holds the current match in the static inst and builds its event manager, player context and game
 * context. Scenario play uses scenario contexts, while server play picks team or regular contexts
 * from myInfoData.mode. Static Init assigns inst before calling player.Init, and Destroy clears
 * inst before stopping the progress singleton and sound, so code reached from those teardown calls
 * finds no match.
 */
using BlackSurvival.Model;
using UnityEngine;

public class Ingame
{
    public enum IngameStatus
    {
        None,
        Idle,       // 이동 또는 대기
        Searching,  // 필드 조사중
        Battle,     // 전투
        FieldCasting, // 자기장 경사시작
    }

    public static Ingame inst;
    public Ingame.IngameStatus gameStatus;

    public readonly IngameEventManager eventManager;
    public readonly PlayerContext player;
    public readonly GameContext game;

    public Ingame()
    {
        eventManager = new IngameEventManager();
        // Scenario contexts take only the event manager, with no server data.
        player = new ScenarioPlayerContext(eventManager);
        game = new ScenarioGameContext(eventManager);
        game.gameStatus = GameContext.IngameStatus.None;
    }

    public Ingame(MyInfoData myInfoData)
    {
        eventManager = new IngameEventManager();
        if (((PlayMode)myInfoData.mode).IsTeamMode())
        {
            game = new TeamGameContext(eventManager, myInfoData);
            player = new TeamPlayerContext(eventManager, myInfoData);
        }
        else
        {
            game = new GameContext(eventManager, myInfoData);
            player = new PlayerContext(eventManager, myInfoData);
        }
        game.gameStatus = GameContext.IngameStatus.None;
    }

    public void Init()
    {
        player.Init();
    }

    public static void Init(MyInfoData myInfoData)
    {
        inst = new Ingame(myInfoData);
        inst.Init();
    }

    // 서버의 업데이트를 받을 때
    public void Update(MyInfoData myInfoData)
    {
        // Player state is updated before game state on each server update.
        player.Update(myInfoData);
        game.Update(myInfoData);
    }

    // 시나리오에서 전투 시작할 때
    public static void InitScenario()
    {
        inst = new Ingame();
    }

    public void Destroy()
    {
        // Cleared first, so anything reading Ingame.inst during teardown finds null.
        inst = null;
        if (SingletonMonoBehaviour<IngameProgress>.Instance != null)
        {
            SingletonMonoBehaviour<IngameProgress>.Instance.Destroy();
        }
        AcSingleton<AcSoundManager>.Instance.StopAllSound();
    }


}
