/*
 * Keeps a local chat history of up to 100 lines and shows it either as a scrollable list while the
 * log panel is open, or as the newest line in the input label while it is closed. Init must run
 * before anything else: it resolves the child objects, wires the close, chat and submit handlers,
 * and ends in Clear. Typed text goes through SendChatMessage, which runs the swear-word filter and
 * then hands the text to the in-game socket. Lines are added to the history only through
 * UpdateChat and CreateChat. The block flag swaps sending for a local notice, and subclasses
 * override Init, SendChatMessage, Clear and ClearChat.
 */
using BlackSurvival.Model;

using System.Collections.Generic;

using UnityEngine;

public class AcUIL_Chat : MonoBehaviour {
    /// <summary>
    /// FIFO history; CreateChat drops the oldest entry before adding a new one once the count
    /// reaches _CHAT_QUEUE_MAX_COUNT.
    /// </summary>
    private readonly Queue<string> _chatQueue = new Queue<string>();

    private GameObject _chatLogObj;
    protected AcUIScrollView _scrollView;
    protected UIInput        _input;
    /// <summary>
    /// Enabled only while the log panel is open; Clear and the close button turn it off again.
    /// </summary>
    private BoxCollider2D    _inputCollider;

    #region Define

    protected const int _CHAT_QUEUE_MAX_COUNT = 100;

    #endregion // Define

#region Property

    /// <summary>
    /// When true, SendChatMessage discards the typed text and adds a local notice instead.
    /// OnClick_Btn_Chat refreshes it from the waiting UI only while that scene is current.
    /// </summary>
    public bool p_isBlockChat { get; set; }

#endregion // Property

    #region MonoBehaviour

    /// <summary>
    /// Order matters: _input must be found before the collider lookup, which searches under
    /// _input.gameObject, and Clear runs last because it uses _chatLogObj, _inputCollider and
    /// _scrollView.
    /// </summary>
    public virtual void Init() {
        _chatLogObj = AcGameObject.FindChild(gameObject, "ChatLog");

        AcGameObject.FindComponent(_chatLogObj, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Chat_Item"));

        AcUIButton.EventClick(_chatLogObj, "Button_Close", OnClick_Btn_Close, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Button_Chat", OnClick_Btn_Chat, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(gameObject, "Label_Input", ref _input);
        _input.defaultText = LocalizationDB.Dynamic("하고 싶은 말을 입력해주세요");
        // The lambda reads _input.value at submit time, not at registration.
        _input.onSubmit.Add(new EventDelegate(() => SendChatMessage(_input.value)));

        AcGameObject.FindComponent(_input.gameObject, "Label_Input", ref _inputCollider);

        Clear();
    }

    #endregion // MonoBehaviour

    /// <summary>
    /// Null or empty text returns before the input is cleared. Otherwise the input is emptied
    /// before the block check, so blocked text is discarded. The sent line is not added to the
    /// local log here; it appears only when something later calls UpdateChat or CreateChat.
    /// </summary>
    protected virtual void SendChatMessage(string message) {
        if (string.IsNullOrEmpty(message)) return;

        _input.value = "";

        if (p_isBlockChat) {
            CreateChat(LocalizationDB.Dynamic("밝고 아름다운 채팅창을 만들어 보아요."));
            return;
        }

        // 금지어 체크
        if (SingletonMonoBehaviour<SwearWordManager>.Instance != null) {
            message = SingletonMonoBehaviour<SwearWordManager>.Instance.CheckAndReplaceChat(message);
        }

        if (Ingame_Socket.Instance != null) {
            // Team play modes send on the TEAM channel, all others on TALK.
            var chatType = AcSingleton<AcPlayerInfo>.Instance.p_PlayMode.IsTeamMode() ? ChatType.TEAM : ChatType.TALK;
            Ingame_Socket.Instance.SendChatMessage(message, chatType);
        }
    }

    /// <summary>
    /// With 100 entries queued, the oldest is dequeued first, so the new line becomes entry 100. If
    /// the panel is open, the whole list is rebuilt; if it is closed, only the input label previews
    /// this line.
    /// </summary>
    public virtual void CreateChat(string chatLogText) {
        if (_chatQueue.Count >= _CHAT_QUEUE_MAX_COUNT) {
            _chatQueue.Dequeue();
        }

        _chatQueue.Enqueue(chatLogText);

        if (_chatLogObj.activeSelf) {
            ShowChatLog(_chatQueue);
        } else {
            _input.label.text = chatLogText;
        }
    }

    public void UpdateChat(string nick, string message) {
        CreateChat($"{nick} : {message}");
    }

    /// <summary>
    /// Displays the given queue without copying it into _chatQueue, so the local history is
    /// unchanged.
    /// </summary>
    public void UpdateChat(Queue<string> queue) {
        ShowChatLog(queue);
    }

    /// <summary>
    /// Builds a fresh list on every call; an empty queue yields an empty list, which blanks the
    /// view.
    /// </summary>
    protected void ShowChatLog(Queue<string> chatQueue) {
        var data = new List<string>();

        if (chatQueue.Count > 0) {
            foreach (var chat in chatQueue) {
                data.Add(chat);
            }
        }

        _scrollView.SetData(data, true);
    }

    protected virtual void ClearChat() {
        _scrollView.SetData(new List<string>());
        _chatQueue.Clear();
    }

    /// <summary>
    /// Returns the panel to its closed state with an empty history and the idle placeholder text.
    /// </summary>
    public virtual void Clear() {
        ClearChat();

        _chatLogObj.SetActive (false);
        _inputCollider.enabled = false;
        _input.label.text      = LocalizationDB.Dynamic("대화를 할 수 있습니다.");
    }

    #region Event

    private void OnClick_Btn_Close() {
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE);

        _chatLogObj.SetActive (false);
        _inputCollider.enabled = false;

        // ToArray keeps enqueue order, so index Count - 1 is the newest line.
        if (_chatQueue.Count > 0) {
            _input.label.text = _chatQueue.ToArray()[_chatQueue.Count - 1];
        } else {
            _input.label.text = LocalizationDB.Dynamic("대화를 할 수 있습니다.");
        }
    }

    /// <summary>
    /// Toggles the log panel. Outside the waiting scene, the block flag keeps whatever value it
    /// last had.
    /// </summary>
    private void OnClick_Btn_Chat() {
        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting) {
            p_isBlockChat = AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_isBlockChat;
        }

        _chatLogObj.SetActive(!_chatLogObj.activeInHierarchy);
        _inputCollider.enabled = _chatLogObj.activeInHierarchy;

        //리스트를 펼쳤을 때는 input창을 비워야 함
        if (_chatLogObj.activeInHierarchy) {
            _input.label.text = string.Empty;
        } else if (_chatQueue.Count > 0) {
            _input.label.text = _chatQueue.ToArray()[_chatQueue.Count - 1];
        } else {
            _input.label.text = LocalizationDB.Dynamic("대화를 할 수 있습니다.");
        }

        // The list must be rebuilt on open because CreateChat does not refresh the view while the
        // panel is closed.
        if (_chatLogObj.activeInHierarchy) {
            ShowChatLog(_chatQueue);
        }
    }

    #endregion // Event
}
