/*
 * Shows the goal score and both teams' scores, with each team's mark tinted with its team number's
 * color.
 */
using UnityEngine;
using BlackSurvival.Model;

public class TeamScore : MonoBehaviour
{
	public UILabel goalScore;
	public UILabel myTeamScore;
	public UILabel otherTeamScore;

	public UISprite myTeamMark;
	public UISprite otherTeamMark;

    TeamNumber myTeamNumber;

	void Awake()
	{
	}

	void OnEnable()
	{
		// Subscribing on enable and unsubscribing on disable keeps score events away from an
		// inactive view; without Ingame.inst neither happens.
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnUpdateTeamScore += UpdateScore;
		}
	}

	void OnDisable()
	{
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnUpdateTeamScore -= UpdateScore;
		}
	}

	public void Init(TeamNumber myTeamNumber, TeamNumber otherTeamNumber, int goalScore, int myTeamScore, int otherTeamScore)
	{
        myTeamMark.color = myTeamNumber.GetColorMark();
        otherTeamMark.color = otherTeamNumber.GetColorMark();
		this.goalScore.text = goalScore.ToString();
		// Init sets the starting numbers; later changes arrive through the UpdateScore event
		// handler.
		UpdateScore(myTeamScore, otherTeamScore);
	}

	void UpdateScore(int myTeamScore, int otherTeamScore)
	{
		this.myTeamScore.text = myTeamScore.ToString();
		this.otherTeamScore.text = otherTeamScore.ToString();
	}
}
