/*
 * Hosts the broadcast lobby panel. It fills a language combo box once, owns the live, ready and
 * whatIs sub-views, and relays clicks on the combo box, setting button and refresh button to
 * subscribers through events. _Awake caches the setting button's sprite and the combo box's
 * selected-box transform. HideLanguageBoxActive later uses both as anchor targets when the
 * sub-views switch the header layout. OnOpen initializes the sub-views only on the first open and
 * shows the live view as the default.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

public class BroadcastPanel : Lobby_Panel<BroadcastPanel>
{
    /// <summary>
    /// Raised with the language code of the picked item, not its row position. The null-conditional
    /// invocation makes a click with no subscribers do nothing.
    /// </summary>
    public delegate void onClickComboBox(int language);
    public event onClickComboBox OnClickComboBox;
    
    public List<ArchBroadcastTabButton> tabs;

    public BroadcastLive live;

    public BroadcastReady ready;

    public BroadcastIs whatIs;

    public UITexture backgroundShader;
    public UILabel subViewTitle;

    public GameObject settingButton;
    public UILabel settingButtonLabel;
    public GameObject refreshButton;

    private UISprite settingButtonPanel;

    public ArchComboBox languageComboBox;
    public GameObject closeDeco;
    public GameObject openDeco;
    private Transform comboBoxTransform;

    private bool ishideComboBox = false;

    /// <summary>
    /// Absolute pixel offsets reapplied to the setting button after every re-anchor, so both
    /// layouts keep the same edges.
    /// </summary>
    private readonly int LEFT_ANCHOR = -160;
    private readonly int RIGHT_ANCHOR = -18;

    /// <summary>
    /// Guards OnOpen so sub-view Init runs once for the panel's lifetime; later opens do not call
    /// Show again.
    /// </summary>
    private bool init = false;

    protected override void _Awake()
    {
        SetOption(Options.Closable);

        languageComboBox.Init();
        languageComboBox.SetMaxRow(6);
        languageComboBox.SetFontSize(19);
        languageComboBox.SetLabelAnchor(-5, 0);

        closeDeco.SetActive(true);
        openDeco.SetActive(false);

        // The first callback swaps to openDeco and the second back to closeDeco, matching the
        // starting state set just above.
        languageComboBox.SetSubEvent(() => {
            closeDeco.SetActive(false);
            openDeco.SetActive(true);
            }, () => {
                closeDeco.SetActive(true);
                openDeco.SetActive(false);
            });

        // This order is the combo row order. Each value is turned into its label by
        // ConvertLanguageDesc and sent unchanged through OnClickComboBox, so the 0 in the first
        // row is the code BroadcastLive treats as the unfiltered view.
        int[] languageList = new int[] {
            0,
            1,
            3,
            10,
            9,
            2,
            4,
            6,
            99
        };

        for (int i = 0; i < languageList.Length; i++)
        {
            // Copied into a per-iteration local so each lambda keeps its own code. Capturing i
            // instead would leave every lambda reading the loop's final value, one past the array
            // end.
            int languageCode = languageList[i];
            languageComboBox.AddItem(languageCode.ConvertLanguageDesc(), () =>
            {
                OnClickComboBox?.Invoke(languageCode);
            }, NGUIText.Alignment.Center);
        }

        settingButtonPanel = settingButton.GetComponent<UISprite>();
        // Cached as the anchor target HideLanguageBoxActive uses when the combo box is visible.
        comboBoxTransform = AcGameObject.FindComponent<Transform>(languageComboBox.transform, "SeletedBox");
    }

    protected override void OnOpen()
    {
        this.backgroundShader.enabled = true;

        if (!init)
        {
            live.Init();
            whatIs.Init();
            ready.Init();

            init = true;
            live.Show();
        }
    }

    protected override void OnClose()
    {       
        this.backgroundShader.enabled = false;
    }

    public void SetPanelUI(string subViewText, string createButtonText)
    {        
        subViewTitle.text = subViewText;
        settingButtonLabel.text = createButtonText;
    }

    public void SetButtonActive(bool isActive)
    {
        // The button starts hidden and ends visible only when isActive is true and the manager
        // reports a streamer. For example, isActive true for a non-streamer leaves it off while
        // refresh, combo box and title still show.
        settingButton.SetActive(false);

        if (LocalizationDB.language == SupportLanguage.English)
        {
            AcGameObject.FindComponent<UILabel>(settingButton.transform, "Label").fontSize = 20;
        }


        if (isActive == false)
        {
            settingButton.SetActive(isActive);
        }
        else
        {
            settingButton.SetActive(AcSingleton<AcBroadcastManager>.Instance.IsStreamer);
        }
        refreshButton.SetActive(isActive);
        languageComboBox.gameObject.SetActive(isActive);
        subViewTitle.gameObject.SetActive(isActive);
    }

    public void HideLanguageBoxActive(bool isActive)
    {
        // True with the combo box shown hides it and anchors the setting button to the refresh
        // button. False shows it and anchors the button to the combo's selected box.
        if (isActive && languageComboBox.gameObject.activeSelf)
        {
            languageComboBox.gameObject.SetActive(false);
            settingButtonPanel.SetAnchor(refreshButton);
        }
        else
        {
            languageComboBox.gameObject.SetActive(true);            
            settingButtonPanel.SetAnchor(comboBoxTransform);
        }
        settingButtonPanel.rightAnchor.absolute = RIGHT_ANCHOR;
        settingButtonPanel.leftAnchor.absolute = LEFT_ANCHOR;
    }

    public void SetComboBoxIndex(int index)
    {
        languageComboBox.SelectItem(index);
    }

    public delegate void onClickSettingButtonHandler();

    public event onClickSettingButtonHandler OnClickSettingButton;

    public void SettingButton()
    {
        OnClickSettingButton?.Invoke();
    }

    public delegate void onClickRefreshButtonHandler();

    public event onClickRefreshButtonHandler OnClickRefreshButton;

    public void RefreshButton()
    {
        OnClickRefreshButton?.Invoke();
    }
}
