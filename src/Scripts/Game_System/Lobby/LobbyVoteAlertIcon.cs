/*
 * Shows or hides the vote icon from the player info's vote-icon event, subscribing only while
 * enabled so a disabled object gets no updates.
 */
using UnityEngine;
using BlackSurvival;

public class LobbyVoteAlertIcon : MonoBehaviour
{
    public GameObject voteIcon;
    
    void OnEnable()
    {
        AcSingleton<AcPlayerInfo>.Instance.OnUpdateVoteIcon += UpdateNewIcon;
    }

    void OnDisable()
    {
        AcSingleton<AcPlayerInfo>.Instance.OnUpdateVoteIcon -= UpdateNewIcon;
    }

    public void UpdateNewIcon(bool isNew)
    {
        voteIcon.SetActive(isNew);
    }
}
