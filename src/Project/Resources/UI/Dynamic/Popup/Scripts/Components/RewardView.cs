/*
 * Switches a two-tab panel between a reward box and warning text. Each tab's select handler shows
 * its own background and content and hides the other tab's.
 */
using UnityEngine;

public class RewardView : MonoBehaviour
{
    public ArchBroadcastTabButton rewardTab;

    public ArchBroadcastTabButton warningTab;

    public UITable warningTable;

    public GameObject rewardBox;

    public GameObject warningText;

    public GameObject rewardBackground;

    public GameObject warningBackground;

    void Awake()
    {
        rewardTab.SetFontSize(22, 22);
        warningTab.SetFontSize(22, 22);

        rewardTab.onSelect.Add(new EventDelegate(() =>
        {
            rewardBackground.SetActive(true);
            warningBackground.SetActive(false);
            rewardBox.SetActive(true);
            warningText.SetActive(false);
        }));

        warningTab.onSelect.Add(new EventDelegate(() =>
        {
            rewardBackground.SetActive(false);
            warningBackground.SetActive(true);
            rewardBox.SetActive(false);
            warningText.SetActive(true);
            // Re-lays out the warning table once its text is shown.
            warningTable.Reposition();
        }));
    }
}
