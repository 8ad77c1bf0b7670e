/*
 * Lets the player open an emoji picker and send emojis through the chat manager, with sending
 * limited to two emojis per window of about five seconds. Awake wires each emoji button to
 * OnClickEmoji, and the button's sprite name is the message sent. The picker entries are
 * initialised with the player's emoji name the first time it opens.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

    public class Ingame_Emoji : MonoBehaviourInstance<Ingame_Emoji>
    {
        public GameObject selectEmojiPanel;
        public List<EmojiProperty> emojis;

		private int emojiStack = 0;
		private bool timerIsEnabled = false;
		private float timer = 0f;
		private bool initialized = false;

		public bool IsOpen
		{
			get
			{
				return selectEmojiPanel.activeSelf;
			}
		}

        private void Awake()
        {
            emojiStack = 0;
            timer = 0f;
            timerIsEnabled = false;
            initialized = false;

            foreach(EmojiProperty emoji in emojis)
            {
                UISprite emojiButton = emoji.transform.Find("Sprite").GetComponent<UISprite>();
                emoji.GetComponent<ArchTweenButton>().SetClickCallback(new EventDelegate(() =>
                {
                    this.OnClickEmoji(emojiButton);
                }));
            }
            // 기타 이벤트 삭제 - 하나 있던걸 이벤트 한번만 일어나도록 수정함.
            transform.Find("More/closeArea").GetComponent<UIEventTrigger>().onClick.Clear();
            transform.Find("More/closeArea").GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(OpenSelectEmoji));
        }

        public void CloseSelectEmoji()
        {
            // Fades the panel out when it has a FadeControl, and skips the fade if one is already
            // running; without a FadeControl the panel hides immediately.
            if(selectEmojiPanel.GetComponent<FadeControl>())
            {
                if (!selectEmojiPanel.GetComponent<FadeControl>().IsFading)
                {
                    selectEmojiPanel.GetComponent<FadeControl>().FadeOut();
                }
            }
            else
            {
                selectEmojiPanel.SetActive(false);
            }
        }

		public void OpenSelectEmoji()
		{
            if(!initialized)
            {
                foreach(EmojiProperty emojiProp in emojis)
                {
                    emojiProp.Init(Ingame.inst.player.emojiName);
                }
                initialized = true;
            }

			if (!selectEmojiPanel.activeSelf)
			{
                AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
				selectEmojiPanel.gameObject.SetActive(true);
			}
			else
			{
				CloseSelectEmoji();
            }
        }

        public void OnClickEmoji(UISprite obj)
        {
			++emojiStack;

			// The first click starts the reset timer. Example: the first and second clicks inside
			// the window are sent, and a third click shows the limit message until the coroutine
			// resets the count.
			if (emojiStack <= 2 && !timerIsEnabled)
			{
				StartCoroutine(StartDelayEmoji());
			}

			if (emojiStack <= 2)
			{
				// Sprite names containing Comeon also send the player's current field type; others
				// send 0.
				if (obj.spriteName.Contains("Comeon"))
				{
					ChattingManager.inst.SendEmojiMessage(obj.spriteName, Ingame.inst.player.currentFieldType);
				}
				else
				{
					ChattingManager.inst.SendEmojiMessage(obj.spriteName, 0);
				}
			}
			else
			{
				Ingame.inst.eventManager.MakeActionLog(AllLogType.LOG, LocalizationDB.Dynamic("메시지 숫자를 초과했습니다. 잠시 후에 시도해주세요."), "");
			}
		}

		IEnumerator StartDelayEmoji()
		{
			timerIsEnabled = true;

			if (emojiStack >= 2)
			{
				timer = 0f;
			}

			while (true)
			{
				// Time accumulates each frame through deltaTime. Once it passes 5 seconds, the
				// count and timer reset and a new window can start.
				if (timer > 5f)
				{
					timer = 0f;
					emojiStack = 0;
					timerIsEnabled = false;
					yield break;
				}

				timer += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
	}
