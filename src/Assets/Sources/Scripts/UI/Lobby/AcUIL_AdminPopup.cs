/*
 * An admin/debug lobby popup that lets a tester change the current account through server edit
 * endpoints and show the outcome in a message box. At wake it binds two combo boxes and the button
 * handlers. _SetData then loads the skin and character lists and refreshes all products in one
 * parallel task. Later clicks use those lists or call single requests; each success callback
 * updates AcPlayerInfo and redraws the affected UI. The skin and character purchase buttons run
 * coroutines that buy one product at a time, each waiting for the previous purchase callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neptune.Http;

using BlackSurvival.Model;

/// <summary>
/// Popup lifecycle comes from AcUIPopup: _Awake wires the controls once, _SetData fills the cached
/// lists, and _Close does nothing.
/// </summary>
public class AcUIL_AdminPopup: AcUIPopup
{

    #region override methods

    /// <summary>
    /// awake event
    /// </summary>
    protected override void _Awake()
    {
        // Both combo boxes must be found before SetData is called on them further down; a missing
        // child name leaves the field unset.
        AcGameObject.FindComponent<AcUIComboBox>(this.gameObject, "Combo_League", ref _comboLeague);
        AcGameObject.FindComponent<AcUIComboBox>(this.gameObject, "Combo_Grade", ref _comboGrade);

        // Each button is looked up by its child object name, and its callback also plays the
        // standard UI button sound.
        AcUIButton.EventClick(this.gameObject, "Btn_Currency", new Callback(OnClick_Btn_Currency), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_ResetCurrency", new Callback(OnClick_Btn_ResetCurrency), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_Skins", new Callback(OnClick_Btn_Skins), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_Characters", new Callback(OnClick_Btn_Characters), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_EnterRevival", new Callback(OnClick_Btn_EnterRevival), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_EnterDead", new Callback(OnClick_Btn_EnterDead), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_UserInit", new Callback(OnClick_Btn_UserInit), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_Reconnect", new Callback(OnClick_Btn_Reconnect), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_RemoveUserNumber", new Callback(OnClick_Btn_RemoveUserNumber), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_Gacha", new Callback(OnClick_Btn_Gacha), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_HideLeague", new Callback(OnClick_Btn_HideLeague), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_RestTournament", new Callback(OnClick_Btn_RestTournament), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_LeagueFox", new Callback(OnClick_Btn_LeagueFox), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_LeagueWolf", new Callback(OnClick_Btn_LeagueWolf), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_LeagueLion", new Callback(OnClick_Btn_LeagueLion), AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(this.gameObject, "Btn_LeagueReset", new Callback(OnClick_Btn_LeagueReset), AcE_SOUND_FX_TYPE.UI_BTN);

        {
            // Every League enum value becomes one entry, labelled with its localized name, so the
            // list follows the enum's order.
            List<AcUIComboBox.AcDropDownData> dataList = new List<AcUIComboBox.AcDropDownData>();
            foreach (League item in Enum.GetValues(typeof(League)))
            {
                dataList.Add(new AcUIComboBox.AcDropDownData(item, item.GetLocalizationName()));
            }

            // The current user's league is preselected, and picking another entry calls
            // ComboBox_League with the chosen enum.
            _comboLeague.SetData(
                AcSingleton<AcPlayerInfo>.Instance.p_user.league,
                dataList,
                ComboBox_League
            );
        }
        {
            // Grade entries use the raw enum name as the label, unlike the league list.
            List<AcUIComboBox.AcDropDownData> dataList = new List<AcUIComboBox.AcDropDownData>();
            foreach (CharacterGrade item in Enum.GetValues(typeof(CharacterGrade)))
            {
                // Basic is left out of the list, so a Basic character can only be moved to one of
                // the other grades from here.
                if (item == CharacterGrade.Basic)
                {
                    continue;
                }

                dataList.Add(new AcUIComboBox.AcDropDownData(item, item.ToString()));
            }

            // The preselected grade is the one of the character currently entered, and changes go
            // to ComboBox_Grade.
            _comboGrade.SetData(
                AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterGrade,
                dataList,
                ComboBox_Grade
            );
        }
    }

    /// <summary>
    /// _SetData 처리 : 데이터 처리 부분 담당
    /// </summary>
    /// <param name="data"></param>
    protected override void _SetData(object data)
    {
        // The loading indicator is shown for up to 10 seconds while the three loads below run.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        // Three branches run side by side: non-default skins, all characters, and the product
        // refresh. Each reports through its cb with true on success and false on error.
        var task = ArchAsync.Parallel(
            (cb) =>
            {
                RequestDelegate.request(
                    CharacterApi.skins(),
                    (RequestDelegateError err, CharacterApi.SkinsResult res) =>
                    {
                        if (err != null)
                        {
                            AcLogger.LogError(err.message);
                            cb(false);
                            return;
                        }

                        // Default skins are filtered out, so the skin purchase loop only sees
                        // skins that can be bought as products.
                        this.skins = res.skins.FindAll((x) => !GameDB.character.IsDefaultSkin(x.characterSkinType));

                        cb(true);

                        // The tournament start time comes from the same skins response and is
                        // copied to the tournament manager only on success, after cb(true).
                        AcSingleton<AcTournamentManager>.Instance.p_startDtm = res.tournamentStartDtm;
                    }
                );
            },
            (cb) =>
            {
                RequestDelegate.request(
                    CharacterApi.characters(),
                    (RequestDelegateError err, CharacterApi.CharactersResult res) =>
                    {
                        // The loading indicator is hidden in the characters branch, before its
                        // error check, so it closes whether or not that request succeeded.
                        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                        if (err != null)
                        {
                            AcLogger.LogError(err.message);
                            cb(false);

                            return;
                        }

                        // This replaces the whole cached list, which both the skin and the
                        // character purchase buttons read.
                        characters = res.characters;
                        cb(true);
                    }
                );
            },
            (cb) =>
            {
                // The product branch succeeds whenever the manager hands back a non-null result.
                AcSingleton<AcProductManager>.Instance.UpdateAllProduct((res) =>
                {
                    cb(res != null);
                });
            }
        );

        // Nothing starts until Excute is called; the callbacks above fill the fields later and
        // asynchronously.
        task.Excute();
    }

    /// <summary>
    /// 종료
    /// </summary>
    protected override void _Close()
    {
    }

    #endregion

    #region request callback

    /// <summary>
    /// Response shape for the league edit and the currency reset calls; the league paths read both
    /// fields, the currency reset reads only user.
    /// </summary>
    private class OnClickAdminLeagueResult
    {
        public User user;
        public BattleRecord battleRecord;
    }

    /// <summary>
    /// Combo box bound in _Awake; the league handlers also move its selection to the league the
    /// server returns.
    /// </summary>
    private AcUIComboBox _comboLeague;
    private AcUIComboBox _comboGrade;
    /// <summary>
    /// Starts empty, so the purchase buttons do nothing until _SetData's characters request has
    /// returned.
    /// </summary>
    private List<Character> characters = new List<Character>();
    /// <summary>
    /// Holds only non-default skins, with their owned flags as they were when _SetData loaded them.
    /// </summary>
    private List<CharacterSkin> skins = new List<CharacterSkin>();

    private void ComboBox_League(Enum type)
    {
        // The chosen league is turned into its rank point upper limit, and that number is sent as
        // the user's new point value. For a league whose limit is 1200, the request path ends in
        // /edit/1200.
        int point = GameDB.league.Find((League)type).p_rankPointUpperLimit;

        // The user's league is not set directly; the server derives it from the point value and
        // sends back the updated user and battle record.
        RequestDelegate.request<OnClickAdminLeagueResult>(
            HttpRequestFactory.Get(ApiConstants.Url(
                $"/users/{AcSingleton<AcPlayerInfo>.Instance.p_user.userNum}/edit/{point}"
            )),
            (RequestDelegateError err, OnClickAdminLeagueResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // The carnivorous battle record from the response is stored before the user data
                // is replaced.
                AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay = res.battleRecord.carnivBattle;
                AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);

                // The league is read back after UpdateUserData, so the combo box and the message
                // show the league the server assigned, not the one picked.
                var league = AcSingleton<AcPlayerInfo>.Instance.p_user.league;
                _comboLeague.SetSelectItem(league);

                // Quests are requested again after the league change, and the confirmation is
                // shown only if that request succeeds.
                AcSingleton<AcLobbyQuestManager>.Instance.RequestQuest((bool success) =>
                {
                    if (!success)
                    {
                        return;
                    }

                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                        $"{league.GetLocalizationName()}로 리그 변경 완료.",
                        AcE_MESSAGE_BOX_TYPE.OK,
                        null
                    );
                });
            }
        );
    }

    /// <summary>
    /// Response shape for edit calls that only send back the user.
    /// </summary>
    private class OnClickAdminResult
    {
        public User user;
    }

    private void ComboBox_Grade(Enum type)
    {
        // The grade is sent as its integer enum value together with the class of the character
        // currently entered.
        RequestDelegate.request(
            CharacterApi.CharacterEdit(
                (int)(CharacterGrade)type,
                AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass
            ),
            (RequestDelegateError err, CharacterApi.CharacterEditResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);

                    return;
                }

                // Only the grade field of the matching owned character in the product manager is
                // overwritten, in place, with the value the server returned.
                AcSingleton<AcProductManager>.Instance.GetOwnCharacterList
                .Find((x) => x.characterClass == res.character.characterClass)
                .characterGrade = res.character.characterGrade;

                // 메시지 박스 출력
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                    $"{res.character.characterGrade}로 캐릭터 등급 변경 완료.",
                    AcE_MESSAGE_BOX_TYPE.OK, null);
            }
        );
    }

    private void OnClick_Btn_Currency()
    {
        // Sends 0 as the edit value to the same /edit/{value} endpoint that the league handlers
        // fill with a rank point limit; the success message reports currency refilled.
        var req = HttpRequestFactory.Get(ApiConstants.Url(
            $"/users/{AcSingleton<AcPlayerInfo>.Instance.p_user.userNum}/edit/0"
        ));

        RequestDelegate.request(req,
            (RequestDelegateError err, OnClickAdminResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // The returned user replaces the local user data so the currency values shown
                // later come from the server.
                AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);

                // The navigation bar's currency list is refreshed only when the lobby scene is
                // loaded, since the bar belongs to lobby UI.
                if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
                }

                var tStr = "재화 충전 완료";
                // 메시지 박스 출력
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(tStr, AcE_MESSAGE_BOX_TYPE.OK, null);

            });
    }

    private void OnClick_Btn_ResetCurrency()
    {
        // A DELETE on the user's assets path, which carries no user number in the URL.
        var req = HttpRequestFactory.Delete(ApiConstants.Url($"/users/assets"));

        // The league result type is reused here, but only its user field is read.
        RequestDelegate.request(
            req,
            (RequestDelegateError err, OnClickAdminLeagueResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);

                if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
                }

                var tStr = "재화 초기화 완료";
                // 메시지 박스 출력
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(tStr, AcE_MESSAGE_BOX_TYPE.OK, null);
            }
        );
    }

    private void OnClick_Btn_Skins()
    {
        // Selects the characters the account has, bought or free; only their skins are considered.
        var haveCharacters = this.characters.FindAll((x) => x.characterPurchaseType == CharacterPurchaseType.PURCHASED || x.characterPurchaseType == CharacterPurchaseType.FREE);
        // Returns without a message when the list is empty, which is also the case before _SetData
        // has loaded characters.
        if (haveCharacters == null || haveCharacters.Count <= 0)
        {
            return;
        }

        // Runs as a coroutine so that each purchase can finish before the next one starts.
        StartCoroutine(AdminBuySkins(haveCharacters));
    }

    /// <summary>
    /// For each owned character it collects that character's skins marked not owned and buys them
    /// one by one. The message box appears once, after the last purchase callback.
    /// </summary>
    private IEnumerator AdminBuySkins(List<Character> haveCharacters)
    {
        AcLogger.DebugHighlight("[어드민] 총 스킨 개수 : {0}", skins.Count);
        foreach (var item in haveCharacters)
        {
            // Ownership comes from the cached skin list, so skins bought in an earlier run still
            // count as not owned until _SetData reloads.
            var notOwnedSkins = this.skins.FindAll((x) => x.IsSameChracter(item.characterClass) && !x.owned);

            AcLogger.DebugHighlight("[어드민] : {0}  / 미보유 스킨 개수 = {1}", GameDB.character.GetCharacterName(item.characterClass), notOwnedSkins.Count);

            // Characters with no unowned skins are skipped after their count is logged.
            if (notOwnedSkins != null && notOwnedSkins.Count > 0)
            {
                foreach (var skin in notOwnedSkins)
                {
                    // A fresh flag per purchase; the callback clears it and the while loop below
                    // yields one frame at a time until then.
                    var isWaiting = true;

                    AcLogger.DebugHighlight("[어드민] : 구매스킨 {0}", GameDB.character.GetSkinName(skin.characterSkinType));
                    var product = GameDB.product.FindCharacterSkin(skin.characterSkinType);

                    // The callback clears the flag whatever the result holds, so a failed purchase
                    // does not stop the loop; ignoreFreeCheck is passed as true.
                    AcSingleton<AcPurchaseManager>.Instance.Purchase(
                        product,
                        (ProductApi.PurchaseResult result) =>
                        {
                            isWaiting = false;
                        },
                        ignoreFreeCheck: true
                    );

                    while (isWaiting) yield return null;
                }
            }
        }

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
            "미보유 스킨 구매 완료",
            AcE_MESSAGE_BOX_TYPE.OK,
            null
        );
    }

    private void OnClick_Btn_Characters()
    {
        // Despite its name, haveCharacters holds the characters that are neither bought nor free,
        // which are the ones this button buys.
        var haveCharacters = this.characters.FindAll((x) => x.characterPurchaseType != CharacterPurchaseType.PURCHASED && x.characterPurchaseType != CharacterPurchaseType.FREE);

        AcLogger.DebugHighlight("[어드민] 총 캐릭터 개수 : {0}", haveCharacters.Count);

        // With no such characters no coroutine starts and no message is shown.
        if (haveCharacters != null && haveCharacters.Count > 0)
        {
            // 미보유 캐릭터인경우 캐릭터 구매
            StartCoroutine(AdminBuyCharacters(haveCharacters));
        }
    }

    /// <summary>
    /// Buys each listed character with its gem-priced product, one at a time, and then shows a
    /// single completion message.
    /// </summary>
    private IEnumerator AdminBuyCharacters(List<Character> characters)
    {
        foreach (var item in characters)
        {
            var isWaiting = true;

            // The product is looked up by character class with PurchaseMethod.GEM, so each
            // character is bought through its gem product.
            var product = GameDB.product.FindCharacter(item.characterClass, PurchaseMethod.GEM);
            AcLogger.DebugHighlight("[어드민] : 구매 캐릭터 = {0}", GameDB.character.GetCharacterName(item.characterClass));

            AcSingleton<AcPurchaseManager>.Instance.Purchase(
                product,
                (ProductApi.PurchaseResult result) =>
                {
                    isWaiting = false;
                },
                ignoreFreeCheck: true
            );

            while (isWaiting) yield return null;
        }

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
            "미보유 캐릭터 구매 완료",
            AcE_MESSAGE_BOX_TYPE.OK,
            null
        );
    }

    // 출전 캐릭 부활
    private void OnClick_Btn_EnterRevival()
    {
        // The recover request targets the class of the character currently entered.
        var req = CharacterApi.Recover(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass);

        RequestDelegate.request(
            req,
            (RequestDelegateError err, CharacterApi.RecoverResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // The loading indicator is hidden only on success, and the returned character
                // replaces the entered character.
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(res.character);

                var tStr = "출전 캐릭 부활 완료";

                // 메시지 박스 출력
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(tStr, AcE_MESSAGE_BOX_TYPE.OK, null);
            }
        );
    }

    /// <summary>
    /// Sends the dead-character request and reloads the active character in parallel. The message
    /// box is shown from the OnSuccess handler of the parallel task.
    /// </summary>
    private void OnClick_Btn_EnterDead()
    {
        // Both branches run side by side, so the active character read here may be taken before or
        // after the dead-character request is handled.
        ArchAsync.Parallel(
            (cb) =>
            {
                RequestDelegate.request(
                    CharacterApi.deadCharacter(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum),
                    (RequestDelegateError err, string res) =>
                    {
                        if (err != null)
                        {
                            AcLogger.LogError(err.message);
                            cb(false);
                            return;
                        }

                        AcLogger.DebugHighlight("[LobbyAdminView.OnCLickKillEnterCharacter] result = " + res);

                        cb(true);
                    });
            },
            (cb) =>
            {
                RequestDelegate.request(
                    CharacterApi.activeCharacter(),
                    (RequestDelegateError err, CharacterApi.ActiveCharacterResult res) =>
                    {
                        AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                        if (err != null)
                        {
                            AcLogger.LogError(err.message);
                            cb(false);
                            return;
                        }

                        // The active character and the tournament start time from this response
                        // replace the local copies.
                        AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(res.activeCharacter);
                        AcSingleton<AcTournamentManager>.Instance.p_startDtm = res.tournamentStartDtm;

                        cb(true);
                    }
                );
            }
        )
        .OnSuccess(() =>
        {
            var tStr = "출전 캐릭 사망 완료";

            // 메시지 박스 출력
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                tStr,
                AcE_MESSAGE_BOX_TYPE.OK,
                null
            );
        })
        .Excute();
    }

    private void OnClick_Btn_UserInit()
    {
        // Asks for confirmation with OK and Cancel before the account is cleared.
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("모든 데이터를\\n초기화 하시겠습니까?", "경고", AcE_MESSAGE_BOX_TYPE.OK_CANCEL,
            (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
            {
                // Only a YES answer goes on to the server request; any other answer does nothing.
                if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.YES)
                {
                    RequestClearUser();
                }
            }
        );
    }

    private void RequestClearUser()
    {
        // The leave request is built from the current user number.
        var req = UserApi.leave(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);

        RequestDelegate.request(
            req,
            (RequestDelegateError err, UserApi.ModifyResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // Tutorial data is reset as soon as the server confirms, before the player closes
                // the message box.
                AcSingleton<AcTutorialManager>.Instance.ResetDB();

                // 메시지 박스 출력
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                    "계정 초기화 완료.\n 타이틀로 돌아갑니다.",
                    AcE_MESSAGE_BOX_TYPE.OK,
                    (type) =>
                    {
                        // The sound manager is checked for null before its background music is
                        // stopped.
                        if (AcSingleton<AcSoundManager>.Instance != null)
                        {
                            AcSingleton<AcSoundManager>.Instance.StopBgm();
                        }

                        // The stored encrypted user number is overwritten before returning to the
                        // start scene.
                        AcSingleton<AcUserConfig>.Instance.SaveEncryptedUserNum("");

                        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
                        // These flags are set after ChangeScene is requested, so the next lobby
                        // entry and login event run as for a first visit.
                        AcSingleton<AcPlayerInfo>.Instance.isFirstLobby = true;
                        AcSingleton<AcTutorialManager>.Instance.p_finishLoginOpenEvent = false;
                    }
                );
            }
        );
    }

    // 재접속
    private void OnClick_Btn_Reconnect()
    {
        // Returns to the start scene without touching stored data.
        AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
    }

    // 로컬 넘버 삭제
    private void OnClick_Btn_RemoveUserNumber()
    {
        // When no stored encrypted user number exists, a message says so and nothing is removed.
        var str = AcSingleton<AcUserConfig>.Instance.GetEncryptedUserNum();
        if (string.IsNullOrEmpty(str) == true)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage("로컬 유저 넘버가 존재하지 않습니다.", AcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        // The stored number is removed first; the start scene is loaded only after the player
        // presses OK.
        AcSingleton<AcUserConfig>.Instance.RemoveEncryptedUserNum();
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
            "로컬 유저 넘버가 제거 됐습니다.\n게임을 재시작 하겠습니다.",
            AcE_MESSAGE_BOX_TYPE.OK,
            (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
            {
                AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
            }
        );
    }

    private void OnClick_Btn_Gacha()
    {
        // Returns silently when the user holds fewer than 2000 gems; with 1999 gems no request is
        // sent and no message is shown.
        if (AcSingleton<AcPlayerInfo>.Instance.p_user.gem < 2000)
        {
            return;
        }

        // The loading indicator is shown before the product lookup, so it is already visible when
        // the no-product message appears.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        // 룰렛 상품리스트
        var product = GameDB.product.FindRoulettes(PurchaseMethod.GEM, 11).Find((x) =>
        {
            return AcSingleton<AcProductManager>.Instance.IsAvailableProduct(x.productId);
        });

        // When no roulette product from FindRoulettes(PurchaseMethod.GEM, 11) is available, a
        // message is shown and no purchase is made.
        if (product == null)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage("가챠를 할 수 없으요", AcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        // The purchase runs with ignoreFreeCheck set to true, and its callback hides the loading
        // indicator.
        AcSingleton<AcPurchaseManager>.Instance.Purchase(
            product,
            (ProductApi.PurchaseResult result) =>
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);

                // Either a null result or a null provideResult is logged as an error, and nothing
                // else is done with the result.
                if (result == null || result.provideResult == null)
                {
                    AcLogger.LogError("No gacha purchase result");
                    return;
                }
            },
            ignoreFreeCheck: true
        );
    }

    /// <summary>
    /// Response shape for the hide-league call, which returns only the battle record.
    /// </summary>
    private class OnClickAdminHideLeagueResult
    {
        public BattleRecord battleRecord;
    }

    private void OnClick_Btn_HideLeague()
    {
        // Players in the herbivore league get a message and no request is sent.
        if (AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage("육식만 사용 가능", AcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }

        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        // A GET to the user's /edit/hideLeague path; on success the message says the account moved
        // to placement status.
        var req = HttpRequestFactory.Get(ApiConstants.Url(
            $"/users/{AcSingleton<AcPlayerInfo>.Instance.p_user.userNum}/edit/hideLeague"
        ));

        RequestDelegate.request(
            req,
            (RequestDelegateError err, OnClickAdminHideLeagueResult res) =>
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // The carnivorous battle record is copied from the response, and UpdateUserData is
                // then called with no user argument, as no user comes back from this call.
                AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay = res.battleRecord.carnivBattle;
                AcSingleton<AcPlayerInfo>.Instance.UpdateUserData();

                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                    $"배치 상태로 변경 완료.",
                    AcE_MESSAGE_BOX_TYPE.OK,
                    null
                );
            }
        );
    }

    private void OnClick_Btn_RestTournament()
    {
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);

        // After the reset, the tournament summary is fetched again and the lobby tournament view
        // is redrawn from it.
        RequestDelegate.request(
            TournamentApi.ResetTournament(),
            (RequestDelegateError err, TournamentApi.TournamentSummary res) =>
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);

                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // The lobby UI is updated only inside the summary callback, after the new summary
                // has arrived.
                AcSingleton<AcTournamentManager>.Instance.RequestApi_Summary(() =>
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateTournament();
                });
            }
        );
    }

    private void OnClick_Btn_LeagueFox()
    {
        // The quick buttons pass the league as its integer value; OnClickQuickLeague casts it back
        // to League.
        OnClickQuickLeague((int)League.Fox);
    }

    private void OnClick_Btn_LeagueWolf()
    {
        OnClickQuickLeague((int)League.Wolf);
    }

    private void OnClick_Btn_LeagueLion()
    {
        OnClickQuickLeague((int)League.Lion);
    }

    /// <summary>
    /// Same flow as ComboBox_League: the league's rank point upper limit is sent as the user's
    /// point value. This path also refreshes the navigation bar's currency list in the lobby scene.
    /// </summary>
    public void OnClickQuickLeague(int property)
    {
        // A value that is not a League member is still cast and passed to GameDB.league.Find.
        int point = GameDB.league.Find((League)property).p_rankPointUpperLimit;

        RequestDelegate.request<OnClickAdminLeagueResult>(
            HttpRequestFactory.Get(ApiConstants.Url(
                $"/users/{AcSingleton<AcPlayerInfo>.Instance.p_user.userNum}/edit/{point}"
            )),
            (RequestDelegateError err, OnClickAdminLeagueResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                AcSingleton<AcPlayerInfo>.Instance.p_carnivorousTenPlay = res.battleRecord.carnivBattle;
                AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);

                // The currency list in the navigation bar is refreshed only while the lobby scene
                // is loaded.
                if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
                }

                var league = AcSingleton<AcPlayerInfo>.Instance.p_user.league;
                _comboLeague.SetSelectItem(league);

                AcSingleton<AcLobbyQuestManager>.Instance.RequestQuest((bool success) =>
                {
                    if (!success)
                    {
                        return;
                    }

                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                        $"{league.GetLocalizationName()}로 리그 변경 완료.",
                        AcE_MESSAGE_BOX_TYPE.OK,
                        null
                    );
                });
            }
        );
    }

    /// <summary>
    /// Calls the /edit/cancelUpgradeLeague path, then refreshes user data, the navigation bar's
    /// currency list and quests, and shows a message once the quest request succeeds.
    /// </summary>
    private void OnClick_Btn_LeagueReset()
    {
        RequestDelegate.request(
            HttpRequestFactory.Get(ApiConstants.Url(
                $"/users/{AcSingleton<AcPlayerInfo>.Instance.p_user.userNum}/edit/cancelUpgradeLeague"
            )),
            (RequestDelegateError err, OnClickAdminResult res) =>
            {
                if (err != null)
                {
                    AcLogger.LogError(err.message);
                    return;
                }

                // The combo selection is set from the user data as it stands before UpdateUserData
                // applies the response on the next line.
                _comboLeague.SetSelectItem(AcSingleton<AcPlayerInfo>.Instance.p_user.league);
                AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user);

                if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.GoodsListRefresh();
                }

                AcSingleton<AcLobbyQuestManager>.Instance.RequestQuest((bool success) =>
                {
                    if (!success)
                    {
                        return;
                    }

                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                        "승급전초기화 완료.",
                        AcE_MESSAGE_BOX_TYPE.OK,
                        null
                    );
                });
            }
        );
    }

    #endregion
}
