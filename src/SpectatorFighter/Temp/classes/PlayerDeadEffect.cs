/*
 * Hides its death effect and, when the linked map mark is active and has a dead character, makes
 * it hide its player frame.
 */
using UnityEngine;

public class PlayerDeadEffect : MonoBehaviour
{
    private PlayerMapMark playerIcon;
    
    public void Initialize(PlayerMapMark playerIcon)
    {
        this.playerIcon = playerIcon;
    }

    public void EndEffect()
    {
        if (playerIcon != null && playerIcon.ExistDeadCharacter && playerIcon.gameObject.activeSelf)
            playerIcon.EndEffect();

        gameObject.SetActive(false);
    }
}
