/*
 * Shows the player's entered character in the lobby. It fetches the active character from the
 * server, renders its skin, and grays it with a dead mark while it is reviving. A tap opens the
 * character detail scene for that character.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_LobbyCharacter : MonoBehaviour
{
    private void Awake()
    {
        gameObject.FindComponent("UIL_SkinRenderer", out _skinRenderer);
        // The click is bound to the skin renderer's own object, found by its name.
        AcUIButton.EventClick(_skinRenderer.gameObject, _skinRenderer.name, OnClick_Btn_Character);
        gameObject.FindComponent("DeadMark", out _deadMark);
    }

    private void Start()
    {
        AcSingleton<AcUIManager>.Instance.PadSkinSize(gameObject, 1.5f, 94f);
    }

    public void RequestActiveCharacter()
    {
        RequestDelegate.request<CharacterApi.ActiveCharacterResult>(CharacterApi.activeCharacter(), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            // The response updates both the player's entered character and the tournament start
            // time before the view is redrawn.
            AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(res.activeCharacter);
            AcSingleton<AcTournamentManager>.Instance.p_startDtm = res.tournamentStartDtm;
            UpdateEnterCharacter();
        });
    }
    
    public void UpdateEnterCharacter()
    {
        // Without an entered character there is nothing to draw, so the method returns without
        // touching the renderer.
        if (AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter == null)
        {
            return;
        }
        
        if (_skinRenderer == null)
        {
            AcLogger.LogError("[LobbyMainCharacter.update] character texture is null");
            return;
        }

        // Whether Live2D is active for that skin type is looked up and passed together with the
        // skin type.
        _skinRenderer.SetSkin(
            AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType, 
            AcSingleton<AcProductManager>.Instance.IsActiveLive2D(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType));
        SetCharacterStatus();
    }

    private void SetCharacterStatus()
    {
        var isDead = AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.IsDead();
        _skinRenderer.GrayScale(isDead);
        _deadMark.gameObject.SetActive(isDead);
        if (isDead)
        {
            // The dead mark gets the remaining revival time and a callback. In that callback the
            // character is set back to NORMAL, made the user's active character and revived
            // locally. The user is then saved through RequestModify, and SetCharacterStatus runs
            // again on the returned user data.
            _deadMark.StartDeadMark(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.GetRemainTimeForFinishRevival(), () =>
                {
                    AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterStatus = CharacterStatus.NORMAL;
                    AcSingleton<AcPlayerInfo>.Instance.p_user.activeCharacterNum =
                        AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterNum;
                    AcSingleton<AcPlayerInfo>.Instance.RevivalCharacter(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass);
                    UserApi.RequestModify(res =>
                    {
                        AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);
                        SetCharacterStatus();
                    });
                });
        }
    }
    
    private void OnClick_Btn_Character()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character_Detail);
        AcSingleton<AcUIManager>.Instance.p_characterDetailUI.SelectCharacter(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass, true, true);
    }

    private SkinRenderer _skinRenderer;
    private AcUIL_DeadMark _deadMark;
}
