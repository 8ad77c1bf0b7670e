/*
 * Runs a map marker for one location: live players as a single portrait or a count, plus a corpse
 * layer for dead players. _Awake caches all child parts and must run before any other method.
 * SetMark and SetDeadPlayer choose between the portrait and the count for their lists.
 * StartDeadEffect shows the death effect, whose PlayerDeadEffect later calls EndEffect.
 * ShowDeadPlayers fades in the corpse layer, and Update hides it again after three tween lengths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMapMark : MonoBehaviour
{
    /// <summary>
    /// The corpse stays shown for TWEEN_TIME × TWEEN_COUNT = 9 seconds.
    /// </summary>
    private const float TWEEN_TIME = 3f;
    private const int TWEEN_COUNT = 3;

    public enum State
    {
        EMPTY,
        ALIVE,
        DEAD
    }

    private UISprite player_frame;
    private UITexture player_image;

    private UISprite players_frame;
    private UILabel players_label;

    private UIPanel corpse;

    private TweenAlpha tween;
    private UISprite deadplayer_frame;
    private UITexture deadplayer_image;

    private UISprite deadplayers_frame;
    private UILabel deadplayers_label;

    private bool existDeadCharacter;
    public bool ExistDeadCharacter => existDeadCharacter;

    private PlayerDeadEffect deadEffect;
    /// <summary>
    /// All marks share one 0.1s wait instance.
    /// </summary>
    private static readonly WaitForSeconds waitForSeconds = new WaitForSeconds(0.1f);

    private float _playerTwTime;
    private Coroutine deadEffectCoroutine;

    /// <summary>
    /// This is a plain method, not Unity's Awake, so the owner must call it first or every cached
    /// field stays null.
    /// </summary>
    public void _Awake()
    {
        player_frame = AcGameObject.FindComponent<UISprite>(base.transform, "OnePlayer");
        deadEffect = AcGameObject.FindComponent<PlayerDeadEffect>(base.transform, "OnePlayer/Situation_Dead");

        player_image = AcGameObject.FindComponent<UITexture>(base.transform, "OnePlayer/Texture");

        players_frame = AcGameObject.FindComponent<UISprite>(base.transform, "Players");
        players_label = AcGameObject.FindComponent<UILabel>(base.transform, "Players/PlayersLabel");

        player_frame.gameObject.SetActive(false);
        players_frame.gameObject.SetActive(false);


        corpse = AcGameObject.FindComponent<UIPanel>(base.transform, "Corpse");
        tween = AcGameObject.FindComponent<TweenAlpha>(corpse.transform, "corpseAlpha");

        deadplayer_frame = AcGameObject.FindComponent<UISprite>(corpse.transform, "corpseAlpha/DeadPlayer");
        deadplayer_image = AcGameObject.FindComponent<UITexture>(corpse.transform, "corpseAlpha/DeadPlayer/Texture");
        // Each mark gets its own gray material for the dead portrait.
        deadplayer_image.material = new Material(Shader.Find("Unlit/Transparent Colored (Gray)"));

        deadplayers_frame = AcGameObject.FindComponent<UISprite>(corpse.transform, "corpseAlpha/DeadPlayers");
        deadplayers_label = AcGameObject.FindComponent<UILabel>(corpse.transform, "corpseAlpha/DeadPlayers/Label");

        deadplayer_frame.GrayScale(true);
        deadplayer_image.GrayScale(true);
        deadplayers_frame.GrayScale(true);

        deadEffect.Initialize(this);
        tween.duration = TWEEN_TIME;
    }

    private void Update()
    {
        // Zero means no countdown. Crossing zero hides the corpse layer once.
        if (_playerTwTime > 0)
        {
            _playerTwTime -= Time.deltaTime;

            if (_playerTwTime <= 0)
            {
                ShowDeadPlayers(false);
            }
        }
    }

    public void SetMark(List<PlayerInformation> player)
    {
        // A null or empty list hides both frames. One player shows the portrait, and two or more
        // show the count.
        players_frame.gameObject.SetActive(player != null && player.Count > 1);
        player_frame.gameObject.SetActive(player != null && player.Count == 1);

        if (player == null)
            return;

        if (player.Count > 1)
        {
            players_label.text = player.Count.ToString();
        }
        else if (player.Count == 1)
        {
            player_image.mainTexture = GameDB.character.GetEventStatTexture(player[0].skinType);
        }
    }

    public void StartDeadEffect(int skinCode)
    {
        // This flag lets PlayerDeadEffect.EndEffect hide the frame later.
        if (!existDeadCharacter)
            existDeadCharacter = true;

        // When the frame is already showing, the coroutine replays the effect. The lines below
        // still run at once for the new skin.
        if (player_frame.gameObject.activeInHierarchy)
        {
            if (deadEffectCoroutine != null)
                StopCoroutine(deadEffectCoroutine);
            deadEffectCoroutine = StartCoroutine(_StartDeadEffect(skinCode));
        }

        player_frame.gameObject.SetActive(true);

        player_image.mainTexture = GameDB.character.GetEventStatTexture(skinCode);

        deadEffect.gameObject.SetActive(true);

        if (AcSingleton<AcSoundManager>.Instance != null)
            AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.EFFECT_DEAD);
    }

    private IEnumerator _StartDeadEffect(int skinCode)
    {
        // The effect is hidden for 0.1s, then the frame, portrait and effect are shown again 0.1s
        // later.
        yield return waitForSeconds;
        deadEffect.gameObject.SetActive(false);
        yield return waitForSeconds;
        player_frame.gameObject.SetActive(true);

        player_image.mainTexture = GameDB.character.GetEventStatTexture(skinCode);

        deadEffect.gameObject.SetActive(true);
    }

    public void EndEffect()
    {
        player_frame.gameObject.SetActive(false);
    }

    public void SetDeadPlayer(List<PlayerInformation> players)
    {
        deadplayers_frame.gameObject.SetActive(players != null && players.Count > 1);
        deadplayer_frame.gameObject.SetActive(players != null && players.Count == 1);

        // existDeadCharacter is cleared only for a null list. An empty list hides both frames but
        // leaves the flag true.
        if (players == null)
        {
            existDeadCharacter = false;
            return;
        }

        existDeadCharacter = true;

        if (players.Count > 1)
        {
            deadplayers_label.text = players.Count.ToString();
        }
        else if (players.Count == 1)
        {
            deadplayer_image.mainTexture = GameDB.character.GetEventStatTexture(players[0].skinType);
        }
    }

    public void ShowDeadPlayers(bool isActive)
    {
        // Alpha changes at once. The tween is enabled and restarted only when showing, and the
        // 9-second hide countdown starts then.
        corpse.alpha = isActive ? 1 : 0;
        tween.enabled = isActive;
        
        if (isActive)
        {
            tween.ResetToBeginning();
            _playerTwTime = TWEEN_TIME * TWEEN_COUNT;
        }
    }
}
