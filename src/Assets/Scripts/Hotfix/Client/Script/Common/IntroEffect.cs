/*
 * Plays the intro shade and door sequence when the in-game scene starts. Start does nothing in the
 * tutorial, fades at once when the match began from the lobby, and otherwise asks the socket to
 * get ready: if the match has already started it clears the door and starts the game, and if not
 * it calls WaitOtherPlayers. FadeOut waits 0.6 seconds and hands over to FadeIn, which lowers the
 * shade alpha and then loops until Clear sets isEnd, hides the shade and ends the door animation.
 */
using System.Collections;
using UnityEngine;

public class IntroEffect : MonoBehaviourInstance<IntroEffect>
{
    private UISprite shade;
    private bool isEnd = false;    
    private bool isPlaying = false;
    public bool IsEnd
    {
        get
        {
            return isEnd;
        }
    }
    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }

    protected override void _Awake()
    {
        shade = AcGameObject.FindComponent<UISprite>(transform, "Spr_Shade");
        // Sets the door manager's static instance from a sibling object; later uses check it for
        // null.
        DoorAnimationManager.inst = AcGameObject.FindComponent<DoorAnimationManager>(transform.parent, "Ingame_Door");
    }

    void Start()
    {
        if (AcSingleton<AcTutorialManager>.Instance.isTutorial) // 튜토리얼 맵
        {
            isPlaying = false;
            return;
        }

        // Past this check, Ingame_Socket.Instance is called without a null check, so a non-lobby
        // start needs a socket.
        if (Ingame_Socket.Instance != null && Ingame_Socket.Instance.IsStartedFromLobby() == true)
        {
            DoorAnimationManager.inst.PlayIdle();
            GetComponent<UIPanel>().alpha = 1.0f;
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.INTRO_BGM);
            StartCoroutine(FadeOut());
            return;
        }

        AcLogger.DebugHighlight("IntroEffect Ready");
        isPlaying = false;
        Ingame_Socket.Instance.Ready((wasStarted) => {
            // When the match has already started, the door is removed, the dark screen is set up,
            // the game starts directly and the shade is cleared.
            if (wasStarted == true)
            {
                if (DoorAnimationManager.inst != null)
                {
                    DoorAnimationManager.inst.Delete();
                }

                Ingame_Panel<MoveMapEffect>.inst.SetupDarkScreen();
                Ingame_Panel<Ingame_Basic>.inst.StartGame(true);
                shade.alpha = 0f;
                return;
            } 

            WaitOtherPlayers();
        });
    }

    public void WaitOtherPlayers()
    {
        GetComponent<UIPanel>().alpha = 1.0f;
        StopCoroutine("FadeOut");
        StopCoroutine("FadeIn");
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        isPlaying = true;
        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.INTRO_START);
        yield return new WaitForSeconds(0.6f);

        StartCoroutine(FadeIn());
    }


    /// <summary>
    /// Lowers the shade alpha by 0.01 per frame, stopping at 0, and restarts itself each frame;
    /// from a full alpha of 1 this takes about 100 frames.
    /// </summary>
    IEnumerator FadeIn()
    {
        if (shade.alpha > 0f)
        {
            var value = shade.alpha - 0.01f;
            if (value < 0f) value = 0f;

            shade.alpha = value;
            yield return null;
            StartCoroutine(FadeIn());
        }
        else
        {
            DoorAnimationManager.inst.ChangeLabel(LocalizationDB.Dynamic("다른 플레이어들을 기다리고 있습니다."));
            isPlaying = false;
            Ingame_Panel<Ingame_Basic>.inst.ReadyGame();

            var alpha = 0f;
            var targetAlpha = 1f;

            // Moves alpha toward the target by Lerp until it is within 0.05, then flips the
            // target, pausing 0.5 seconds each time the target becomes 0. It runs until Clear sets
            // isEnd.
            while (isEnd == false)
            {
                while (Mathf.Abs(alpha - targetAlpha) > 0.05f)
                {
                    if (isEnd == true) yield break;
                    alpha = Mathf.Lerp(alpha, targetAlpha, Time.deltaTime * 3f);

                    yield return new WaitForFixedUpdate();
                }

                targetAlpha = (targetAlpha > 0f ? 0f : 1f);

                if (targetAlpha < 1f)
                {
                    yield return new WaitForSeconds(0.5f);
                }

                yield return null;
            }
        }
    }

    /// <summary>
    /// Ends the intro. A fromTitle value of true, or the tutorial, skips the start announcement,
    /// the voice and the watchword shout.
    /// </summary>
    public void Clear(bool fromTitle)
    {
        AcLogger.Debug("Clear");
        isPlaying = false;
        isEnd = true;
        StopCoroutine("FadeIn");
        shade.gameObject.SetActive(false);

        if (DoorAnimationManager.inst != null)
        {
            DoorAnimationManager.inst.PlayEnd();
        }

        if (!AcSingleton<AcTutorialManager>.Instance.isTutorial && fromTitle == false)
        {
            AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_game_start, 0);
            AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Ingame.inst.player.SkinType, AcE_CHARACTER_SITUATION.START, Ingame.inst.player.voiceName, true);
            Ingame_Socket.Instance.SendChatMessage(Ingame.inst.player.GetWatchWord(), BlackSurvival.Model.ChatType.SHOUT, 0);
        }

        // The start-weapon tooltip shows only when the tooltip panel is closed, a socket exists
        // and the current field type is 23. An Echion character returns without it.
        if (!IngameUIManager.inst.panelTooltip.IsOpened() && Ingame_Socket.Instance != null && Ingame.inst.player.currentFieldType == 23)
        {
            var es = Ingame.inst.player.fieldCharacter.characterClass;
            if (es == BlackSurvival.Model.CharacterClassExtension.GetCode(BlackSurvival.Model.AcE_CharacterClass.Echion))
            { return; }
            var weapon = Ingame.inst.player.GetEquipedFieldItem(BlackSurvival.Model.ItemType.WEAPON);

            Ingame_Panel<PanelStartWeapon>.inst.ShowToolTip(weapon, Ingame.inst.player.fieldCharacter.GetTopFamiliarityType());
        }
    }
}
