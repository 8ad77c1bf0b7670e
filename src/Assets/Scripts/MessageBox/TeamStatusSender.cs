/*
 * Asks the socket to send a team status update when the local character's current health value
 * changes or the character levels up. Init must be called to subscribe, and OnDisable
 * unsubscribes.
 */
using UnityEngine;

public class TeamStatusSender : MonoBehaviourInstance<TeamStatusSender>
{
    float lastCurrentHelath;

    public void Init()
    {
        Ingame.inst.eventManager.OnUpdateCharacterHealth += UpdateTeamStatus;
        Ingame.inst.eventManager.OnUpdateCharacterLevelAndExp += UpdateLevel;
    }

    void OnDisable()
    {
        Ingame.inst.eventManager.OnUpdateCharacterHealth -= UpdateTeamStatus;
        Ingame.inst.eventManager.OnUpdateCharacterLevelAndExp -= UpdateLevel;
    }

    void UpdateLevel(int level, float expPercent, bool isLevelUp)
    {
        // Level or experience changes without a level-up send nothing.
        if (isLevelUp && Ingame_Socket.Instance != null)
        {
            Ingame_Socket.Instance.UpdateTeamStatus();
        }
    }

    void UpdateTeamStatus(float delta, float current, float max)
    {
        // Health events that repeat the last current value are skipped; lastCurrentHelath starts
        // at 0.
        if (Ingame_Socket.Instance != null && lastCurrentHelath != current)
        {
            lastCurrentHelath = current;
            Ingame_Socket.Instance.UpdateTeamStatus();
        }
    }
}
