/*
 * Runs the in-game chat window. Incoming text, notices and emoji are stored as paragraphs
 * newest-first, up to 100, and a pool of 20 ChatLog rows shows a 20-paragraph window of them.
 * UpdateChat fills the rows from the newest paragraph and resets the scroll. While more than 20
 * paragraphs exist, Routine, hooked to the panel's clip movement, recycles the row at one edge to
 * the other and shifts index. Outgoing text passes a swear filter and CheckMessage before reaching
 * the socket, and ChatTextAdd formats received chat by type before handing it to the event
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using Cysharp.Text;
using UnityEngine;

public class ChattingManager : Ingame_Panel<ChattingManager>
{
    protected UIInput input;
    protected UILabel inputLabel;
    protected GameObject chatPrefab;
    protected TweenAlpha tween;

    protected UIScrollView scrollView;
    protected UITable wrapContent;
    protected UIWidget dummy;

    protected ChatType MyChatType; // 일단 전체 채팅

    /// <summary>
    /// Most paragraphs kept; when full, MakeChatLog drops the oldest before adding.
    /// </summary>
    protected const int PARAGRAPH_CAPACITY = 100;

    protected List<ChatParagraph> listParagraph = new List<ChatParagraph>(PARAGRAPH_CAPACITY);
    /// <summary>
    /// Row pool; logs[0] shows the paragraph at index, and the list is reordered as rows are
    /// recycled.
    /// </summary>
    protected List<ChatLog> logs;

    protected UIPanel scrollPanel;
    /// <summary>
    /// Gates Routine: false while rows are being moved or refreshed, so the clip moves those cause
    /// don't recycle rows again, and false whenever there are 20 or fewer paragraphs.
    /// </summary>
    protected bool scrolling;

    /// <summary>
    /// Position in listParagraph of the paragraph shown in logs[0]; ranges from 0 to Count - 20.
    /// </summary>
    protected int index = 0;


    protected const int MAX_LOG_SIZE = 20;
    protected float scrollPanelY;

    /// <summary>
    /// Set when a message arrives while the window is open; makes UpdateChat highlight the top row
    /// and OnClose clear it.
    /// </summary>
    protected bool isOpening = false;

    protected override void _Awake()
    {
        SetOption(Options.ALL & ~Options.KEEP_MINIMIZE);

        chatPrefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("ChatLog");
        scrollView = transform.Find("Panel_Chat").GetComponent<UIScrollView>();
        scrollPanel = AcGameObject.FindComponent<UIPanel>(transform, "Panel_Chat");

        wrapContent = AcGameObject.FindComponent<UITable>(transform, "Panel_Chat/WrapContent");

        input = transform.Find("Label_Input").GetComponent<UIInput>();
        inputLabel = input.transform.GetComponent<UILabel>();
        dummy = scrollView.transform.Find("Dummy").GetComponent<UIWidget>();

        if (logs == null)
        {
            logs = new List<ChatLog>();
            // Rows are looked up by the names "ChatLog (0)" to "ChatLog (19)" under the table, so
            // all 20 are expected there.
            for (int i = 0; i < MAX_LOG_SIZE; i++)
            {
                logs.Add(AcGameObject.FindComponent<ChatLog>(wrapContent.transform, string.Format("ChatLog ({0})", i)));
            }
        }

        // Remembered so UpdateChat can put the panel back at its starting height.
        scrollPanelY = scrollPanel.transform.localPosition.y;
        scrollPanel.onClipMove = (UIPanel a) => { Routine(); };
        isOpening = false;

        // Both handlers are removed again in _OnDestroy.
        Ingame.inst.eventManager.OnActionLog += MakeChatLog;
        Ingame.inst.eventManager.OnSendNotiMsg += ReceiveNoticeMessage;
    }

    protected override void OnInit()
    {
        MyChatType = ChatType.TEAM;  // Public 은 필드 스킬 알림 (ChatTextAdd): 개인전의 말도 TEAM 으로 보내야 말로 보이고 음소거된다

        input.enabled = true;
        input.GetComponent<BoxCollider2D>().enabled = true;
        inputLabel.text = LocalizationDB.Dynamic("하고 싶은 말을 입력해주세요");

        // Unlisted modes fall into default and keep chat enabled; siege, rank and tournament modes
        // disable the input and its collider and name the mode in the no-chat message.
        switch (Ingame.inst.game.PlayMode)
        {
            default:
            case PlayMode.MATCHING_ONCE:
            case PlayMode.MATCHING_ONCE_TPP:
            case PlayMode.MULTI_ONCE:
            case PlayMode.MULTI_ONCE_TPP:
                break;

            // NO TEXTING MODES!
            case PlayMode.SIEGE:
            case PlayMode.SIEGE_TPP:
            case PlayMode.RANK:
            case PlayMode.TOURNURMENT:
                input.GetComponent<BoxCollider2D>().enabled = false;
                input.enabled = false;
                inputLabel.text = ZString.Format("[FF4500]{0}[-]", Korean.ReplaceJosa(string.Format(LocalizationDB.Dynamic("{0}(은)는 채팅이 불가능합니다"), Ingame.inst.game.PlayMode.GetName())));
                break;
        }
    }

    protected override void _OnDestroy()
    {
        if (Ingame.inst != null)
        {
            Ingame.inst.eventManager.OnActionLog -= MakeChatLog;
            Ingame.inst.eventManager.OnSendNotiMsg -= ReceiveNoticeMessage;
        }
    }

    protected override void OnOpen()
    {
        StartCoroutine(UpdateChat());
    }

    protected override void OnClose()
    {
        // Clears the top row's highlight if a message arrived while the window was open.
        if (isOpening)
        {
            isOpening = false;
            logs[0].OffEffect();
        }
    }

    /// <summary>
    /// Recycles one row per call. If the top row is in view and earlier paragraphs exist, the
    /// bottom row becomes paragraph index - 1 at the top; if the bottom row is in view and index +
    /// 20 is inside the list, the top row becomes paragraph index + 20 at the bottom. With 25
    /// paragraphs index can rise from 0 to 5.
    /// </summary>
    protected void Routine()
    {
        if (scrolling == false)
        {
            return;
        }

        if (logs[0].IsShowing())
        {
            if (index == 0)
            {
                // Top_First
                return;
            }

            MoveToFirst(logs[logs.Count - 1]);
            index--;
        }
        else if (logs[logs.Count - 1].IsShowing())
        {
            if ((index + MAX_LOG_SIZE) >= listParagraph.Count)
            {
                // Bottom_Last
                return;
            }

            MoveToLast(logs[0]);
            index++;
        }
    }

    private void MoveToFirst(ChatLog log)
    {
        // Bounds are taken before the new text goes in, so the scroll shift uses the recycled
        // row's old height.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(log.transform);
        ChatParagraph paragraph = listParagraph[index - 1];
        if (paragraph.type == (int)AllLogType.EMOJI)
        {
            log.SetEmojiLog(paragraph.chatLog, paragraph.emoji);
        }
        else
        {
            log.SetLog(paragraph.chatLog);
        }

        logs.RemoveAt(logs.Count - 1);
        logs.Insert(0, log);

        for (int i = 0; i < logs.Count; i++)
        {
            // Rows are renamed 00, 01 and so on to their new list positions, and any highlight is
            // cleared before the table lays them out again.
            logs[i].gameObject.name = string.Format("{0:00}", i);
            logs[i].OffEffect();
        }

        // Scrolling is off during the move so the clip change from MoveRelative does not re-enter
        // Routine; the shift is three half-extents, 1.5 times the row height, downward here and
        // upward in MoveToLast.
        scrolling = false;
        float height = Mathf.Abs(b.extents.y) * 3;
        scrollView.MoveRelative(new Vector3(0, -height, 0));
        wrapContent.Reposition();
        scrolling = true;
    }

    private void MoveToLast(ChatLog log)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(log.transform);
        // The new bottom row shows the paragraph just past the current window, at index + 20.
        ChatParagraph paragraph = listParagraph[MAX_LOG_SIZE + index];
        if (paragraph.type == (int)AllLogType.EMOJI)
        {
            log.SetEmojiLog(paragraph.chatLog, paragraph.emoji);
        }
        else
        {
            log.SetLog(paragraph.chatLog);
        }

        logs.RemoveAt(0);
        logs.Add(log);

        for (int i = 0; i < logs.Count; i++)
        {
            logs[i].gameObject.name = string.Format("{0:00}", i);
            logs[i].OffEffect();
        }

        scrolling = false;
        float height = Mathf.Abs(b.extents.y) * 3;
        scrollView.MoveRelative(new Vector3(0, height, 0));
        wrapContent.Reposition();
        scrolling = true;
    }

    private void ReceiveNoticeMessage(string message)
    {
        // Notices are wrapped in an NGUI color tag before being stored.
        MakeChatLog(AllLogType.LOG, string.Format("[ffdf48]{0}[-]", message));
    }

    public virtual void ChatTextAdd(string _NickName, string _Chat, ChatType _Type, int _SubType = 0)
    {
        // Default text is "nickname : chat"; dead words and notices are wrapped in red.
        string text = string.Format("{0} : {1}", _NickName, _Chat);

        if (_Type == ChatType.DEADWORD || _Type == ChatType.NOTICE)
        {
            text = ZString.Format("[ff0000]{0}[-]", text);
        }

        if (_Type == ChatType.Hacking)
        {
            // Hacking alerts show only the message, without the nickname; HackMsg1 and HackMsg2
            // become localized text, and other values pass through as sent.
            if (_Chat.Equals("HackMsg1"))
            {
                _Chat = LocalizationDB.Dynamic("누군가가 해킹을 시도하고있습니다.");
            }
            else if (_Chat.Equals("HackMsg2"))
            {
                _Chat = LocalizationDB.StringFormat("비정상적인접근행위가감지", LocalizationDB.FieldName(_SubType));
            }
            text = ZString.Format("[ff0000]{0}[-]", _Chat);
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, text, null);
        }
        else if (_Type == ChatType.Public)
        {
            // For public messages _Chat carries a skill name and _SubType a field; ARSON gets its
            // own fire message, and the peace and no-excavation skills supply a zone name to the
            // generic notice, left empty for other skills.
            string strName = "";

            if (_Chat == Skill.PEACEMAKER.ToString() || _Chat == Skill.PEACEMAKER_TEAM.ToString())
            {
                strName = LocalizationDB.Dynamic("피스존");
            }
            else if ((_Chat == Skill.NO_EXCAVATION.ToString()))
            {
                strName = LocalizationDB.Dynamic("발굴금지구역");
            }

            if (_Chat == Skill.ARSON.ToString())
            {
                text = LocalizationDB.StringFormat("불이야!", LocalizationDB.FieldName(_SubType));
            }
            else
            {
                text = string.Format(LocalizationDB.Dynamic("일정시간동안공통필드스킬입니다"), LocalizationDB.FieldName(_SubType), strName);
            }
            text = ZString.Format("[FFFFFF]{0}[-]", text);

            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, text, null);

        }
        else if (_Type == ChatType.Emoji)
        {
            SendEmoji(_NickName, _Chat, _SubType);
        }
        else
        {
            // Any other type is logged with the formatted text and the raw chat as the third
            // argument.
            Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, text, _Chat);
        }
    }

    protected virtual void SendEmoji(string _NickName, string _Chat, int _SubType)
    {
        string emojiNickName = string.Format("{0} : ", _NickName);

        // A nonzero field type adds that field's name after the nickname.
        if (_SubType != 0)
        {
            emojiNickName = string.Format("{0} : {1} ", _NickName, GameDB.fieldType.Find(_SubType).Name);
        }
        Ingame.inst.eventManager.MakeActionLog(AllLogType.EMOJI, emojiNickName, _Chat);
    }

    public void SendChatMessage(string _Text)
    {
        // Input is cleared before any check, so rejected text is discarded too.
        input.value = "";
        inputLabel.text = "";

        if (SingletonMonoBehaviour<SwearWordManager>.Instance != null)
            _Text = SingletonMonoBehaviour<SwearWordManager>.Instance.CheckAndReplaceChat(_Text);

        // Sends with MyChatType; any type CheckMessage switches to is used only in its own checks.
        if (Ingame_Socket.Instance != null && CheckMessage(MyChatType, _Text))
        {
            Ingame_Socket.Instance.SendChatMessage(_Text, MyChatType, 0);
        }

        OnAdminChat(_Text);
    }

    public void SendEmojiMessage(string emoji, int fieldType = 0)
    {
        if (Ingame_Socket.Instance != null && CheckMessage(ChatType.Emoji, emoji))
        {
            Ingame_Socket.Instance.SendChatMessage(emoji, ChatType.Emoji, fieldType);
        }
    }

    public virtual bool CheckMessage(ChatType chatType, string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return false;
        }

        AcLogger.Debug("[SendChatMessage]" + msg);

        // After a win the type becomes NONE, which skips both the last-word limit and the
        // restriction check below.
        if (AcSingleton<AcNetworkManager>.Instance.isGameWin)
        {
            chatType = ChatType.NONE;
        }
        else if (chatType == ChatType.DEADWORD || ((AcSingleton<AcGameManager>.Instance.p_modeStatus == AcE_GAME_MODE.PLAYEND) && !(chatType == ChatType.Hacking)))
        {
            // Dead-word messages, and any non-hacking message once the mode is PLAYEND, use up one
            // last word; at zero a local notice is logged and nothing is sent.
            if (Ingame.inst.player.LastWordCount == 0)
            {
                MakeChatLog(AllLogType.LOG, LocalizationDB.Dynamic("유언은 2번까지만 입력할 수 있습니다."));
                return false;
            }

            Ingame.inst.player.LastWordCount--;

            chatType = ChatType.DEADWORD;
        }

        // Restricted games block team, public and emoji chat and post a red notice under the
        // player's own nickname; DEADWORD and NONE are not blocked.
        if (Ingame.inst != null && Ingame.inst.game.IsChatRestricted && (chatType == ChatType.TEAM || chatType == ChatType.Public || chatType == ChatType.Emoji))
        {
            ChatTextAdd(Ingame.inst.player.GetMyNickname(), LocalizationDB.Dynamic("밝고 아름다운 채팅창을 만들어 보아요."), ChatType.NOTICE);
            return false;
        }

        return true;
    }

    public void MakeChatLog(AllLogType type, string content, string emoji = "")
    {
        // Nothing is stored when both content and emoji are empty.
        if (string.IsNullOrEmpty(content) && string.IsNullOrEmpty(emoji))
        {
            return;
        }

        string value = content;
        try
        {
            // ReplaceJosa failures are logged and the raw content is kept.
            value = Korean.ReplaceJosa(content);
        }
        catch (System.Exception e)
        {
            AcLogger.LogException(e);
        }

        // The list is newest-first, so the oldest paragraph is last; with 100 stored it is dropped
        // before the new one goes in at 0.
        if (listParagraph.Count >= PARAGRAPH_CAPACITY)
        {
            listParagraph.RemoveAt(listParagraph.Count - 1);
        }

        listParagraph.Insert(0, new ChatParagraph(type, value, emoji));
        
        // Only an open window refreshes here; OnOpen refreshes a closed one when it opens.
        if (IsOpened())
        {
            isOpening = true;
            StartCoroutine(UpdateChat());
        }
    }

    IEnumerator UpdateChat()
    {
        yield return new WaitForSeconds(0.1f);

        // Rows 0-19 show paragraphs 0-19, and rows past the paragraph count are hidden, so 7
        // paragraphs leave rows 7-19 off.
        for (int i = 0; i < logs.Count; i++)
        {
            if (i < listParagraph.Count)
            {
                if (!logs[i].gameObject.activeSelf)
                {
                    logs[i].gameObject.SetActive(true);
                }

                ChatParagraph paragraph = listParagraph[i];
                if (paragraph.type == (int)AllLogType.EMOJI)
                {
                    logs[i].SetEmojiLog(paragraph.chatLog, paragraph.emoji);
                }
                else
                {
                    logs[i].SetLog(paragraph.chatLog);
                }

                logs[i].gameObject.name = string.Format("{0:00}", i);
            }
            else
            {
                logs[i].gameObject.SetActive(false);
            }
        }

        // Scrolling stays off while the table is relaid and the panel returns to its start
        // position with zero vertical clip offset; it turns on only with more than 20 paragraphs,
        // and index restarts at 0 to match logs[0] showing the newest.
        scrolling = false;
        wrapContent.Reposition();
        scrollPanel.transform.localPosition = Vector3.up * scrollPanelY;
        scrollPanel.clipOffset = new Vector2(scrollPanel.clipOffset.x, 0);

        scrollView.ResetPosition();
        scrolling = listParagraph.ToArray().Length > MAX_LOG_SIZE;
        index = 0;

        if (isOpening)
        {
            logs[0].OnEffect();
        }
    }

    public void OnAdminChat(string msg)
    {
    }

    protected class ChatParagraph
    {
        /// <summary>
        /// Stored as the int value of AllLogType, so readers compare against a cast.
        /// </summary>
        public int type;
        public string chatLog;
        public string emoji;

        public ChatParagraph(AllLogType type, string chatLog, string emoji = "")
        {
            this.type = (int)type;
            this.chatLog = chatLog;
            this.emoji = emoji;
        }
    }
}
