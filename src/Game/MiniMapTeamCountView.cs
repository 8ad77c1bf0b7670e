/*
 * Sets a minimap marker to show nothing, one teammate's texture, or a headcount label for the team
 * players at a place, with isMyPlace adding the local player to the count.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniMapTeamCountView : MonoBehaviour
{
	private void Awake()
	{
	}
	
	public void SetTeamPlayers(List<TeamPlayer> teamPlayers, bool isMyPlace)
	{
		deadMark.SetActive(false);
		// For a null or empty list, the count shows 1 when isMyPlace is set; otherwise the group
		// marker is hidden as well.
		if (teamPlayers == null || teamPlayers.Count == 0)
		{
			teamPlayerAlone.SetActive(false);
			deadMark.SetActive(false);
			if (isMyPlace)
			{
				this.teamPlayers.SetActive(true);
				playersCount.text = 1.ToString();
				return;
			}
			this.teamPlayers.SetActive(false);
			return;
		}
		else
		{
			if (teamPlayers.Count == 1 && !isMyPlace)
			{
				TeamPlayer teamPlayer = teamPlayers[0];
				if (teamPlayer.eventTexture == null && aloneTexture.mainTexture != null)
				{
					aloneTexture.mainTexture = null;
				}
				aloneTexture.mainTexture = teamPlayer.eventTexture;
				teamPlayerAlone.SetActive(true);
				this.teamPlayers.SetActive(false);
				deadMark.SetActive(false);
				return;
			}

			teamPlayerAlone.SetActive(false);
			this.teamPlayers.SetActive(true);
			// Example: two listed teammates with isMyPlace set gives 3, and one teammate with
			// isMyPlace set skips the single view and shows 2.
			int num = isMyPlace ? (teamPlayers.Count + 1) : teamPlayers.Count;
			playersCount.text = LocalizationDB.StringFormat("팀{0}", num);
			return;
		}
	}
	
	public GameObject teamPlayerAlone;
	
	public GameObject teamPlayers;
	
	public UITexture aloneTexture;
	
	public GameObject deadMark;
	
	public UILabel playersCount;
}
