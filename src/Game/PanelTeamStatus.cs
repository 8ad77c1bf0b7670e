/*
 * In team modes only, marks the panel static, initializes the TeamStatusSender, and builds a
 * TeamViewParent over the status entries, which the team context's all-players update event then
 * refreshes.
 */
using BlackSurvival.Model;

public class PanelTeamStatus : Ingame_Panel<PanelTeamStatus>
{

	protected override void _Awake()
	{
		// Outside team modes teamView stays null, so GetView returns null.
		if (Ingame.inst.game.PlayMode != PlayMode.TEAM && Ingame.inst.game.PlayMode != PlayMode.TEAM_PRIVATE)
		{
			base.gameObject.SetActive(false);
			return;
		}
		SetOption(Options.Static);
		MonoBehaviourInstance<TeamStatusSender>.inst.Init();
		var gameContext = Ingame.inst.game.Casting<TeamGameContext>();
		if (gameContext == null)
		{
			return;
		}
		this.teamView = new TeamViewParent(this.playerViewEntries, gameContext.GetTeamPlayers().ToArray());
		gameContext.eventManager.OnUpdateAllTeamPlayers += this.teamView.UpdateTeamPlayerStatus;
	}
	
	public TeamViewParent GetView()
	{
		return this.teamView;
	}
	
	public TeamPlayerStatusViewEntry[] playerViewEntries;
	
	private TeamViewParent teamView;
}
