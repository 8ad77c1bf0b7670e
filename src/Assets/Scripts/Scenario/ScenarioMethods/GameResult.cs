/*
 * Blocking result command. It switches the game mode to PLAYEND, closes all in-game panels, then
 * shows the result panel with the win or lose effect. Any other "result" logs an error, but the
 * mode change and panel closing have already happened.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class GameResult : ScenarioMethod
    {
        public override string GetID()
        {
            return "gameResult";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public override void Start(JobContext context)
        {
            AcSingleton<AcGameManager>.Instance.p_modeStatus = AcE_GAME_MODE.PLAYEND;
            AcSingleton<IngamePanelManager>.Instance.closeAll();

            switch (context.GetValue("result"))
            {
                case "win":
                    Ingame_Panel<Ingame_Result>.inst.SetResultSenario(true, false, null);
                    Ingame_Panel<GameWinEffect>.inst.GameWin(null, 1);
                    break;
                case "lose":
                    Ingame_Panel<Ingame_Result>.inst.SetResultSenario(false, false, null);
                    Ingame_Panel<GameOverEffect>.inst.GameLose();
                    break;
                default:
                    AcLogger.LogError("[GameResult] 적합하지 않은 result");
                    break;
            }

        }
    }
}
