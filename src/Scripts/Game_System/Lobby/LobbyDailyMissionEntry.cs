/*
 * Shows one daily mission's state. A cleared mission shows its clear icon, hides the outline and
 * greys the icon; an uncleared one does the reverse and leaves the icon at full white.
 */
using UnityEngine;

public class LobbyDailyMissionEntry : MonoBehaviour {
    public DailyMissionType missionType;
    public GameObject clearIcon;
    public GameObject outLine;
    public UISprite missionIcon;

    private void Awake()
    {

    }

    public void SetClear(bool isClear)
    {
        clearIcon.SetActive(isClear);
        outLine.SetActive(!isClear);
        if (isClear)
        {
            missionIcon.color = new Color32(120,120,120,255);
        }
        else
        {
            missionIcon.color = new Color32(255, 255, 255, 255);
        }
    }
}
