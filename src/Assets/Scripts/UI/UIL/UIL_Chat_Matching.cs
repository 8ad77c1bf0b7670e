/*
 * Matching-screen variant of the chat panel, with no collapsible log panel or input collider. Its
 * history lives in MatchingSocket's p_chatQueue rather than the base queue, and OnEnable redraws
 * it from there. Sending and the blocked notice both go through MatchingSocket. Clear and
 * ClearChat are overridden so they touch only the scroll view and the input label.
 */
using BlackSurvival.Model;

using System.Collections.Generic;

using UnityEngine;

public class AcUIL_Chat_Matching : AcUIL_Chat {
    #region MonoBehaviour

    public override void Init() {
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scrollView);
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Chat_Item"));

        AcGameObject.FindComponent(gameObject, "Input_Chat", ref _input);
        _input.defaultText = LocalizationDB.Dynamic("하고 싶은 말을 입력해주세요");
        _input.onSubmit.Add(new EventDelegate(() => SendChatMessage(_input.value)));

        Clear();
    }

    /// <summary>
    /// Does nothing if the matching socket does not exist yet.
    /// </summary>
    private void OnEnable() {
        if (MatchingSocket.inst != null) {
            ShowChatLog(MatchingSocket.inst.p_chatQueue);
        }
    }

    protected override void SendChatMessage(string message) {
        if (string.IsNullOrEmpty(message)) return;

        _input.value = "";

        if (p_isBlockChat) {
            // The blocked notice goes into the socket's history with an empty nick rather than
            // into the base queue.
            MatchingSocket.inst.CreateChat(string.Empty, "밝고 아름다운 채팅창을 만들어 보아요.");
            return;
        }

        // 금지어 체크
        if (SingletonMonoBehaviour<SwearWordManager>.Instance != null) {
            message = SingletonMonoBehaviour<SwearWordManager>.Instance.CheckAndReplaceChat(message);
        }

        if (MatchingSocket.inst != null) {
            MatchingSocket.inst.SendChatMessage(message);
        }
    }

    public override void Clear() {
        ClearChat();

        _input.label.text = LocalizationDB.Dynamic("대화를 할 수 있습니다.");
    }

    #endregion // MonoBehaviour

    /// <summary>
    /// Blanks only the view; the socket-owned history is left intact.
    /// </summary>
    protected override void ClearChat() {
        _scrollView.SetData(new List<string>());
    }
}
