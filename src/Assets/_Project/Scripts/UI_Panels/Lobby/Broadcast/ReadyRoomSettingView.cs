/*
 * Collects settings for a new ready room: a title limited by its byte length, four combo boxes
 * filled from ReadyRoomTypeExtension name lists, and per-rank gem rewards whose sum is the gem
 * cost. Awake fills the combo boxes once. OnOpen clears the title and selects the first item of
 * each box on every open. Choosing a reward item runs SetActiveRankReward, which dims the rank
 * reward rows that do not apply. OnClickCreateRoomButton reads the form, then checks the title and
 * the gem balance.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;

using UnityEngine;
using BlackSurvival.Model;




public class ReadyRoomSettingView : BigPopUpView
{
    //**** View ********************
    [Header("Title")]
    public UIInput titleInput;
    public UILabel titleCountLable;
    readonly string titleCountFormat = "{0}/{1}byte";
    readonly int TITLE_MAX_COUNT = 50;

    [Header("Base")]
    public ArchComboBox modeComboBox;
    public ArchComboBox rewardComboBox;
    public ArchComboBox openTypeComboBox;
    public ArchComboBox observerComboBox;

    [Header("Emblem")]
    private int[] rankReward = new int[10];
    public List<UIInput> rankRewardList;
    public List<UISprite> rankRewardSpriteList;
    readonly int NORMAL_REWARD = 10;
    readonly int TEAM_REWARD = 2;
    readonly int NO_REWARD = 0;
    readonly Color32 ACTIVE_REWARD_TABLE = new Color32(255, 255, 255, 255);
    /// <summary>
    /// The same white at alpha 115 of 255, used to dim inactive reward rows.
    /// </summary>
    readonly Color32 DEACTIVE_REWARD_TABLE = new Color32(255, 255, 255, 115);

    public UILabel needGemLable;
    public UILabel haveGemLable;

    //**** Data ********************
    private int needGem;
    private int haveGem;

    private string title;
    private int modeCode;
    private int rewardCode;
    private int openTypeCode;
    private int observerCode;

    private void Awake()
    {

        SetComboBox(ReadyRoomTypeExtension.GetRoomModList<BlackSurvival.Model.RoomMode>(), modeComboBox);
        SetComboBox(ReadyRoomTypeExtension.GetRoomModList<BlackSurvival.Model.Reward>(), rewardComboBox, SetActiveRankReward);
        SetComboBox(ReadyRoomTypeExtension.GetRoomModList<BlackSurvival.Model.OpenType>(), openTypeComboBox);
        SetComboBox(ReadyRoomTypeExtension.GetRoomModList<BlackSurvival.Model.ObserverType>(), observerComboBox);
    }

    protected override void OnOpen()
    {
        //방제 입력 초기화
        titleInput.value = string.Empty;
        titleCountLable.text = string.Format(titleCountFormat, 0, TITLE_MAX_COUNT);

        //방 설정 초기화
        modeComboBox.SelectItem(0);
        rewardComboBox.SelectItem(0);
        openTypeComboBox.SelectItem(0);
        observerComboBox.SelectItem(0);

        //ActiveRankReward 초기화
        SetActiveRankReward();
    }

    //방에 대한 기존 정보가 없을 경우
    private void SetPreviousRoomSetting()
    {
        // 이전 정보는 서버에서 보내주지 않으니 하지 마세요.
        // 만일 누군가 로컬 데이터에 이전 정보를 저장해 놓았다면 여기서 해주면 됩니다.
    }

    /// <summary> ReadyRoomSettingView의 ComboBox 세팅 (Default: Index 0) </summary>
    /// <param name="itemList"> ComboBox에 들어갈 Item List </param>
    /// <param name="targetBox"> 선택한 Item을 보여줄 ComboBox </param>
    private void SetComboBox(string[] itemList, ArchComboBox targetBox, System.Action callback = null)
    {
        // A null or empty list logs an error and leaves the box without items.
        if (null == itemList || 0 >= itemList.Length)
        {
            AcLogger.LogError("[ReadRoomSettingView.SetComboBox] itemList is Null or Empty");
            return;
        }
        
        targetBox.Init();
        targetBox.SetMaxRow(4);
        targetBox.SetFontSize(20);
        foreach (string item in itemList)
        {
            // Every item gets the same callback, so any selection in the reward box reruns
            // SetActiveRankReward.
            targetBox.AddItem(item, callback);
        }

        targetBox.SelectItem(0);
    }

    private void SetActiveRankReward()
    {
        int length = 0;

        // The selected index is cast to Reward. None gives 0 active rows, Gem gives 10, and any
        // other value keeps 0.
        switch ((Reward)rewardComboBox.SelectedItemIndex)
        {
            case Reward.None:
                {
                    length = NO_REWARD;
                    break;
                }
            case Reward.Gem:
                {
                    length = NORMAL_REWARD;
                    break;
                }
        }

        for (int i = 0; i < length; i++)
        {
            if (i < rankRewardSpriteList.Count)
            {
                rankRewardSpriteList[i].color = ACTIVE_REWARD_TABLE;
            }
        }

        // Example: with Gem selected and 12 sprites, rows 0 to 9 get alpha 255 and rows 10 and 11
        // get alpha 115. With None selected, all 12 are dimmed.
        for (int i = length; i < rankRewardSpriteList.Count; i++)
        {
            rankRewardSpriteList[i].color = DEACTIVE_REWARD_TABLE;
        }

    }

    public override void RequestData(System.Action<bool> Callback)
    {
        Callback.Invoke(true);
    }

    public void TitleCount(UIInput textInput, UILabel targetLabel)
    {
        if (null == textInput || null == targetLabel)
        {
            return;
        }

        // 50byte가 넘어가면 지우기
        if (Encoding.GetEncoding(51949).GetBytes(textInput.value).Length > TITLE_MAX_COUNT)
        {
            textInput.value = textInput.value.Remove(textInput.value.Length - 1);
            return;
        }

        targetLabel.text = string.Format(titleCountFormat, Encoding.GetEncoding(51949).GetBytes(textInput.value).Length, TITLE_MAX_COUNT);
        
    }

    public void SubmitRankReward(UIInput input, int rank)
    {
        int value;
        // Unparsable text leaves value at 0, which clears that rank's reward.
        int.TryParse(input.value, out value);
        rankReward[rank] = value;
        int gemSumValue = GemCount();
        needGemLable.text = needGem.ToString();
    }

    public int GemCount()
    {
        // Recomputes from zero on each call, so the field always equals the current sum. For
        // example, rewards of 100, 50 and 20 give 170.
        needGem = 0;

        for (int i = 0; i < rankReward.Length; i++)
        {
            needGem += rankReward[i];
        }

        return needGem;
    }

    public void OnClickCreateRoomButton()
    {
        title = titleInput.value;
        modeCode = modeComboBox.SelectedItemIndex;
        rewardCode = rewardComboBox.SelectedItemIndex;
        openTypeCode = openTypeComboBox.SelectedItemIndex;
        observerCode = observerComboBox.SelectedItemIndex;

        needGem = GemCount();
        haveGem = AcSingleton<AcPlayerInfo>.Instance.p_user.gem;

        //해당 popup에서의 data 처리
        if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordChat(title) || title.Equals(string.Empty))
        {
            AcLogger.LogError("[ReadRoomSettingView.OnClickCreateRoomButton] Title Check Failed");
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_BSLive_BCSetting_Popup_Rejected_Title", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        // The gem balance is checked only when the Gem reward is selected.
        if (rewardCode == (int)Reward.Gem && needGem > haveGem)
        {
            AcLogger.LogError("[ReadRoomSettingView.OnClickCreateRoomButton] Gem is Not Enought");
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("보석이 부족합니다.", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }
    }
}
