/*
 * Turns a failed in-game socket request into a reaction the player sees, chosen by the numeric
 * code in the server response. If the in-game scene is not loaded, codes of 9000 and above are
 * read as ErrorType and shown with the server's message. Lower codes are read as
 * BattleActionErrorType and handled as room or matching failures, often by tearing down the socket
 * and changing scenes. Inside the in-game scene, a network timeout or an expired JWT sends the
 * player to the lobby, codes from 4000 to 8999 mostly become action-log lines or panel vibrations,
 * and any other code is ignored. MakeActionLog writes only while the in-game scene is loaded, and
 * WaitDequeNotifications, run as a coroutine on the caller's MonoBehaviour, drains queued
 * notifications before it runs a deferred handler.
 */
using UnityEngine;
using System.Collections;
using System;
using BlackSurvival.Model;

/// <summary>
/// Holds no state: every member is static. The MonoBehaviour passed in serves only to host the
/// coroutine that the in-game DEAD_CHARACTER case starts.
/// </summary>
public class IngameRequestFailed
{
	/// <summary>
	/// _Head names the failed request; it is appended to some dialog titles and compared with
	/// "UseFieldSkill". A null request or a null Response makes this method do nothing. Each branch
	/// reacts on its own and returns nothing to the caller.
	/// </summary>
	public static void DebugIngameRequestFailed (MonoBehaviour helper, IngameRequest _Req, string _Head)
	{
		if ( _Req != null && _Req.Response != null )
		{
			// The same integer is read under different enums depending on the scene and the range
			// checks below, so a given number can mean different errors in different branches.
			var nErrorCode = _Req.Response.code;
			AcLogger.Log("[Ingame_Socket.Debug] ErrorCode: {0}", nErrorCode);

			// Outside the in-game scene, for example in the start or lobby scene, failures come
			// from joining or matching rooms, so this branch mostly shows dialogs and navigates
			// between scenes.
			if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) == false)
			{
				// The boundary splits the two code sets. For example, 9001 takes this ErrorType
				// path, while 4005 falls to the BattleActionErrorType switch below.
				if (nErrorCode > 8999)
				{
					var type = (ErrorType)nErrorCode;
					// The dialog body is the server's own message text. Confirming it destroys the
					// socket if one still exists, and no scene change follows.
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(_Req.Response.msg, string.Format("ERROR ({0})", nErrorCode, type.ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
					{
						//Socket제거
						if (Ingame_Socket.Instance != null)
							Ingame_Socket.Instance.DestroySocket();
					});
				}
				else
				{
					// No range check is made before the cast, so any value that matches no case
					// below lands in default and shows the server's message.
					var type = (BattleActionErrorType)nErrorCode;
					switch (type)
					{
						case BattleActionErrorType.ROOM_IS_PLAYING:
							// Away from the start scene, the player is told and sent back to it.
							// On the start scene, the code rejoins at once and passes the player's
							// chat-restriction flag.
							if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) == false)
							{
								AcLogger.DebugHighlight("----------On Error PopUp");
								AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("이미 방이 시작되었습니다.\\n접속을 위해 타이틀로 돌아갑니다."), type.ToString(), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
								{
									AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
								});
							}
							else
								Ingame_Socket.Instance.ReJoinRoom(true, AcSingleton<AcPlayerInfo>.Instance.p_IsChatRestricted);
							break;

						case BattleActionErrorType.UNKNOWN_ERROR :
							// On confirm, the socket is destroyed before the scene changes to the
							// start scene.
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("알 수 없는 오류로 인해 방에 입장할 수 없습니다."), string.Format("ERROR ({0}:{1})|{2}", nErrorCode, type.ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
							{
								//Socket제거
								if (Ingame_Socket.Instance != null)
									Ingame_Socket.Instance.DestroySocket();

								AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
							});

							// Runs right away, without waiting for the player to confirm the
							// dialog.
							AcSingleton<EventLogger>.Instance.LogMatchingSocketError(type.ToString());
							break;

						//게임 시작 실패시
						case BattleActionErrorType.ROOM_START_FAILED:
							// MakeActionLog returns early unless the in-game scene is loaded, and
							// this branch has already established that it is not. The player's
							// visible feedback here is the dialog, which leads back to the start
							// scene.
							MakeActionLog(LocalizationDB.Dynamic("게임 시작 실패"));
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(string.Format("ERROR ({0})", nErrorCode), LocalizationDB.Dynamic("게임 시작에 실패했습니다.\\n다시 시도해주시요."), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
							{
								AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
							});
							break;
						
						case BattleActionErrorType.FAILED_TO_REQUEST_AI:
							// The callback is null, so the player stays in the current scene after
							// confirming.
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("AI 초대가 실패했습니다.\\n잠시 후 다시 시도해주세요."), string.Format("ERROR ({0})", nErrorCode), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
							break;
						case BattleActionErrorType.NO_BATTLE_EXISTS:
							// After the socket is torn down, the next step depends on the scene:
							// on the start scene the game start is retried, from the lobby the
							// game goes to the start scene, and from any other scene it goes to
							// the lobby scene.
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("게임이 사라졌어"), string.Format("ERROR ({0}:{1})|{2}", nErrorCode, type.ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
							{
								//Socket제거
								if (Ingame_Socket.Instance != null)
									Ingame_Socket.Instance.DestroySocket();

								if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) )
									AcSingleton<AcUIManager>.Instance.p_startUI.GameStart();
								else if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene) )
									AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
								else
									AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
							});
							break;
						
						// Both codes share one handler. The lobby case differs from
						// NO_BATTLE_EXISTS: it switches the UI manager to the lobby UI scene
						// instead of loading another game scene.
						case BattleActionErrorType.NO_ROOM_EXISTS:
						case BattleActionErrorType.DEAD_CHARACTER:
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("방이 존재하지 않습니다."), string.Format("ERROR ({0}:{1})|{2}", nErrorCode, type.ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
							{
								//Socket제거
								if (Ingame_Socket.Instance != null)
									Ingame_Socket.Instance.DestroySocket();

								if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene) )
									AcSingleton<AcUIManager>.Instance.p_startUI.GameStart();
								else if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene) )
									AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
								else
									AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
							});
							break;
						
						//대기방이 가득찼습니다.
						case BattleActionErrorType.ROOM_IS_FULL:
							// Reacts only while the lobby scene is loaded; in any other scene this
							// code is silently ignored.
							if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene) )
							{
								//Socket제거
								if (Ingame_Socket.Instance != null)
									Ingame_Socket.Instance.DestroySocket();

								AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("대기방이 가득 찼습니다"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type2) =>
								{
									// Matching is cancelled on confirm only if the matching UI
									// still reports that it is waiting.
									if(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting())
									{
										AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.CancelMatch();
									}
								});

								// Runs at once, not on confirm. If a ready-room flow is in
								// progress, the big popup is closed; otherwise the UI returns to
								// the lobby.
								if(AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress)
								{
									Lobby_Panel<BigPopupControl>.inst.close();
								}
								else
								{
									AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
								}
							}
							break;

						//재입장 불가능
						case BattleActionErrorType.NO_JOIN_AGAIN:
							// Like ROOM_IS_FULL, this acts only in the lobby scene, and the socket
							// is destroyed before the message is shown.
							if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.LobbyScene) )
							{
								//Socket제거
								if (Ingame_Socket.Instance != null)
									Ingame_Socket.Instance.DestroySocket();

								// Clears the stored secret room key, so it no longer holds the key
								// of the room that refused entry.
								AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;
								AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("강퇴당한 방입니다."), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);

								if(AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress)
								{
									Lobby_Panel<BigPopupControl>.inst.close();
								}
								else
								{
									AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby);
								}
							}
							break;

						default:
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(_Req.Response.msg, string.Format("ERROR ({0})", nErrorCode, type.ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
							break;
					}
				}
			}
			else
			{
				// Inside the in-game scene, these two ErrorType codes are checked first. The
				// return skips both the range filter and the action switch below.
				switch( (ErrorType)nErrorCode )
				{
					case ErrorType.NETWORK_TIMEOUT:
					case ErrorType.JWT_EXPIRED:
					AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("네트워크 연결 실패"), string.Format("ERROR ({0})", nErrorCode, ((ErrorType)nErrorCode).ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type) =>
					{
						AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
					});
					return;
				}

				// Only codes from 4000 to 8999 go on. For example, 3999 and 9000 both return here
				// with no sound and no log.
				if (nErrorCode > 8999 || nErrorCode <= 3999)
					return;

				var NErrorType = (BattleActionErrorType)nErrorCode;
				// The chat sound and the debug line come before the switch, so every code in range
				// gets them, including codes that no case handles.
				AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_CHAT);
				AcLogger.Debug(string.Format("{0}_{1}", _Head, _Req.Response.msg));

				var	RealError = false;
				switch(NErrorType)
				{
					// Disables the action control before logging, as LACK_OF_QUANTITY,
					// UNTHROWABLE_WEAPON_TYPE, CANNOT_SAME_USER and NOT_LAST_TARGET also do.
					case BattleActionErrorType.UNDER_COOLDOWN : Ingame_Panel<Ingame_Basic>.inst.SetActiveAction(false); MakeActionLog(LocalizationDB.Dynamic("아직 쓸수 없어.")); break;
					case BattleActionErrorType.NOT_WOUNDED: Ingame_Panel<Ingame_Rest>.inst.Vibration(LocalizationDB.Dynamic("부상상태가 아냐.")); break;
					case BattleActionErrorType.ALREADY_HACKED: Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("이미 해킹이 되었어")); break;
					// The target is already dead, so the current battle is force-ended before the
					// line is logged.
					case BattleActionErrorType.DEAD_ENEMY_CHARACTER:
					case BattleActionErrorType.DEAD_ENEMY_MONSTER:
						SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
						MakeActionLog(LocalizationDB.Dynamic("이미 죽어있군."));
						break;
					// Besides ending the battle, this fires the "E_failed" animation event, as
					// NOT_ENOUGH_HEALTH does while a battle is active.
					case BattleActionErrorType.NO_ENEMY_EXISTS: 
						SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
						Ingame.inst.eventManager.AnimationUpdate("E_failed");
						MakeActionLog(LocalizationDB.Dynamic("쳇 도망갔군.")); break;
					case BattleActionErrorType.NO_MONSTER_EXISTS: 
						SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
						MakeActionLog(LocalizationDB.Dynamic("몬스터가 사라졌다"));
						break;
					// All four panels are asked to vibrate without checking which one is open. The
					// extra log line appears only when _Head equals "UseFieldSkill" exactly, since
					// == on strings is an ordinal, case-sensitive comparison.
					case BattleActionErrorType.INVENTORY_IS_FULL:
						AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_FULL);
						Ingame_Panel<Ingame_MakeItem>.inst.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
						Ingame_Panel<Ingame_Corpse>.inst.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
						Ingame_Panel<Ingame_CharInfo>.inst.Vibration(LocalizationDB.Dynamic("인벤토리가 가득 찼어"));
						if(_Head == "UseFieldSkill")
							MakeActionLog(LocalizationDB.Dynamic("인벤토리가 가득 차서 가져올 수 없어..."));
						break;
					case BattleActionErrorType.ALREADY_MAX_HEALTH: 
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("배불러서 더 먹을수 없어"));
						Ingame_Panel<Ingame_Rest>.inst.Vibration(LocalizationDB.Dynamic("치료할게 없어"));
						break;
					case BattleActionErrorType.ALREADY_MAX_STAMINA: 
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("목마르지 않아"));
						Ingame_Panel<Ingame_Rest>.inst.Vibration(LocalizationDB.Dynamic("아직 팔팔해")); 
						break;
					case BattleActionErrorType.NO_SPECIALTY_EXISTS: 
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("배터리가 필요해"));
						MakeActionLog(LocalizationDB.Dynamic("스킬이 없는것 같은데..")); break;
					// Closes the main collider panel before logging.
					case BattleActionErrorType.NO_ITEM_EXISTS: 
						RealError = true;
						MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
						MakeActionLog(string.Format(LocalizationDB.Dynamic("아이템이 존재하지 않습니다."), new object[0])); 
						break;
					case BattleActionErrorType.UNABLE_TO_ENHANCE: 
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("이걸로는 강화할수 없어"));
						break;
					case BattleActionErrorType.NO_MORE_ENHANCE: 
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("더 이상 강화할 수 없어"));
						break;
					case BattleActionErrorType.NO_PASSCODE_EXISTS: 
						MakeActionLog(LocalizationDB.Dynamic("암호코드가 필요해")); 
						break;
					case BattleActionErrorType.NO_RADAR_EXISTS: 
						MakeActionLog(LocalizationDB.Dynamic("레이더가 없어")); 
						break;
					case BattleActionErrorType.LACK_OF_STAMINA: 
						MakeActionLog(LocalizationDB.Dynamic("스테미너가 부족해")); 
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("스테미너가 부족해"));
						break;
					case BattleActionErrorType.NO_ROOM_EXISTS:
						AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("방이 존재하지 않습니다."), string.Format("ERROR ({0}:{1})|{2}", nErrorCode, NErrorType.ToString(), _Head), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type) =>
						{
							AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.LobbyScene);
						});
						RealError = true;
						break;
					case BattleActionErrorType.ALREADY_JOINED: MakeActionLog(LocalizationDB.Dynamic("참가중입니다")); RealError = true; break;
					case BattleActionErrorType.ALREADY_RESTING: MakeActionLog(LocalizationDB.Dynamic("이미 휴식중이야")); break;
					// The reaction is deferred: the coroutine on helper first drains the
					// notification queue, so it runs after this method has returned. Unless the
					// mode is already PLAYEND, it then requests the game result and logs the line.
					case BattleActionErrorType.DEAD_CHARACTER: 
						helper.StartCoroutine(WaitDequeNotifications(()=>
						{
							RealError = true;
							if(AcSingleton<AcGameManager>.Instance.p_modeStatus != AcE_GAME_MODE.PLAYEND)
							{
								Ingame_Socket.Instance.GetGameResult((result) => {
									// The lose effect is shown only in modes other than TEAM and
									// TEAM_PRIVATE.
									if( Ingame.inst.game.PlayMode != PlayMode.TEAM && Ingame.inst.game.PlayMode != PlayMode.TEAM_PRIVATE )
									{
										Ingame_Panel<GameOverEffect>.inst.GameLose();
									}
								});
								MakeActionLog(LocalizationDB.Dynamic("이미 난 죽었어")); 
							}
						})); 
						break;
					case BattleActionErrorType.INSUFFICIENT_GRADE: 
						MakeActionLog(LocalizationDB.Dynamic("등급이 부족해")); 
						break;
					case BattleActionErrorType.LACK_OF_QUANTITY:
						Ingame_Panel<Ingame_Basic>.inst.SetActiveAction(false);
						MakeActionLog(LocalizationDB.Dynamic("개수가 부족해"));
						break;
					case BattleActionErrorType.NO_BATTERY_EXISTS: MakeActionLog(LocalizationDB.Dynamic("배터리가 없어")); break;
					case BattleActionErrorType.NO_BATTLE_EXISTS: 
						RealError = true;
						MakeActionLog(LocalizationDB.Dynamic("게임이 사라졌어")); 
						break;
					case BattleActionErrorType.NO_BATTLE_WAITING_ROOM_EXISTS: 
						RealError = true;
						MakeActionLog(LocalizationDB.Dynamic("기다리는 게임이 없어")); 
						break;
					// If the corpse panel is open, it is closed, since its target no longer
					// exists. NO_DEAD_MONSTER_EXISTS does the same.
					case BattleActionErrorType.NO_DEAD_ENEMY_EXISTS: 
						MakeActionLog(LocalizationDB.Dynamic("유저 시체가 없어졌어"));
						if(Ingame_Panel<Ingame_Corpse>.inst.IsOpened())
							Ingame_Panel<Ingame_Corpse>.inst.close();
						///<세션 오류시 갱신되어서 꺼내어지는 Noti를 강제로 닫는다.
						break;
					case BattleActionErrorType.NO_DEAD_MONSTER_EXISTS: 
						MakeActionLog(LocalizationDB.Dynamic("몬스터 시체가 없어졌어"));
						if(Ingame_Panel<Ingame_Corpse>.inst.IsOpened())
							Ingame_Panel<Ingame_Corpse>.inst.close();
						///<세션 오류시 갱신되어서 꺼내어지는 Noti를 강제로 닫는다.
						break;
					case BattleActionErrorType.NOT_ALLOWED_FIELD_TYPE: MakeActionLog(LocalizationDB.Dynamic("이동할수 있는곳이 아냐")); break;
					case BattleActionErrorType.ONLY_AVAILABLE_IN_LABORATORY: MakeActionLog(LocalizationDB.Dynamic("연구소에서만 할수 있어")); break;
					case BattleActionErrorType.PARAMETER_IS_MISSED: 
						RealError = true;
						break;
					case BattleActionErrorType.RESTRICTED_FIELD: MakeActionLog(LocalizationDB.Dynamic("금지구역이야")); break;
					// Confirming returns to the start scene, not to the lobby as NO_ROOM_EXISTS
					// does.
					case BattleActionErrorType.ROOM_IS_NOT_PLAYING:
						RealError = true;
						AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("플레이 가능한 방이 없어"), string.Format("ERROR ({0})", nErrorCode), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type) =>
						{
							AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
						});
						break;
					// The same failure is handled outside the in-game scene as well. Here the
					// in-game scene is loaded, so the action-log line is also written.
					case BattleActionErrorType.ROOM_START_FAILED : 
						RealError = true;
						MakeActionLog(LocalizationDB.Dynamic("게임 시작 실패"));
						AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(string.Format("ERROR ({0})", nErrorCode), LocalizationDB.Dynamic("게임 시작에 실패했습니다.\\n다시 시도해주시요."), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type) =>
						{
							AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
						});
						break;
						
					case BattleActionErrorType.UNABLE_TO_MIX: MakeActionLog(LocalizationDB.Dynamic("조합할수 없어")); break;
					case BattleActionErrorType.UNTHROWABLE_WEAPON_TYPE: 
						Ingame_Panel<Ingame_Basic>.inst.SetActiveAction(false);
						MakeActionLog(LocalizationDB.Dynamic("던질수 없어")); 
						break;
					case BattleActionErrorType.NO_WOUND: MakeActionLog(LocalizationDB.Dynamic("치유할 수 없어")); break;
					// A search in progress is cancelled only when SearchManager reports the
					// Searching sequence; any other sequence is left alone.
					case BattleActionErrorType.NO_REMEMBER_ITEM: 
					MakeActionLog(LocalizationDB.Dynamic("아이템을 누군가 주워갔어")); 
					if(MonoBehaviourInstance<SearchManager>.inst.GetSequence() == SearchManager.SequenceSearch.Searching)
					{
						MonoBehaviourInstance<SearchManager>.inst.CancelSearch();
					}
					break;
					case BattleActionErrorType.CANNOT_SAME_USER: 
						MakeActionLog(LocalizationDB.Dynamic("이 상대에게 더는 쓸 수 없어")); 
						Ingame_Panel<Ingame_Basic>.inst.SetActiveAction(false);
						break;
					case BattleActionErrorType.NOT_LAST_TARGET: 
						MakeActionLog(LocalizationDB.Dynamic("마지막에 만난 상대가 아니야.."));
						Ingame_Panel<Ingame_Basic>.inst.SetActiveAction(false);
						break;
					case BattleActionErrorType.DO_NOT_SEARCH: MakeActionLog(LocalizationDB.Dynamic("탐색할 수 없어...")); break;
					case BattleActionErrorType.NOT_ALLOWED_CHANGE: MakeActionLog(LocalizationDB.Dynamic("태세를 바꿀 수 없어...")); break;
					case BattleActionErrorType.NOT_ALLOWED_MOVE: MakeActionLog(LocalizationDB.Dynamic("아직 준비가 되지 않았어")); break;
					case BattleActionErrorType.INCORRERT_WEAPON_TYPE:
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("장전할 수 없어"));
						break;
					case BattleActionErrorType.NO_ADMIN: MakeActionLog(LocalizationDB.Dynamic("여기서는 어드민기능이 안돼")); break;
					case BattleActionErrorType.NOT_ALLOWED_SKILL: MakeActionLog(LocalizationDB.Dynamic("스피드 모드에서는 사용할 수 없습니다.")); break;
					// Feedback goes to the item popup if it is open, and to the action log
					// otherwise. CANNOT_EQUIP_WEAPON_TYPE follows the same pattern.
					case BattleActionErrorType.TO_LATE_HACK:
						var toLateHackText = LocalizationDB.Dynamic("해킹을 시도하기엔 늦어버렸다");
						if (Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
						{
							Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(toLateHackText);
						}
						else
						{
							MakeActionLog(toLateHackText);
						}
						break;
					case BattleActionErrorType.NOT_ALLOWED_ATTACK:
						SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
						MakeActionLog(LocalizationDB.Dynamic("피스존인데공격")); break;
					case BattleActionErrorType.ALREADY_GOT_START_ITEM : MakeActionLog(LocalizationDB.Dynamic("이미 시작 아이템을 지급 받았어")); break;
					// Unlike the lobby-side handler, which leaves the player in place, confirming
					// here sends them to the start scene.
					case BattleActionErrorType.FAILED_TO_REQUEST_AI:
						RealError = true;
						AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(string.Format("ERROR ({0})", nErrorCode), LocalizationDB.Dynamic("AI 초대가 실패했습니다.\\n잠시 후 다시 시도해주세요."), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type) =>
						{
							AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
						});
					break;
					// The battle is ended and the animation fired only if a battle is active; the
					// log line is written either way.
					case BattleActionErrorType.NOT_ENOUGH_HEALTH :
						if (SingletonMonoBehaviour<BattleManager>.Instance.IsBattle())
						{
							SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
							Ingame.inst.eventManager.AnimationUpdate("E_failed");
						}
						MakeActionLog (LocalizationDB.Dynamic ("체력이 충분하지 않아.")); break;
					case BattleActionErrorType.NOT_AVAILABLE_COMBAT_SKILL : MakeActionLog (LocalizationDB.Dynamic ("아직 쓸수 없어.")); break;
					case BattleActionErrorType.NOT_ENOUGH_STACK : MakeActionLog (LocalizationDB.Dynamic ("스택이 부족해서 쓸 수 없어.")); break;
					case BattleActionErrorType.NOT_ALLOWED_REST : MakeActionLog (LocalizationDB.Dynamic ("여기에서는 휴식할 수 없어.")); break;
					case BattleActionErrorType.NOT_FISHING_AREA : MakeActionLog (LocalizationDB.Dynamic ("이곳은 낚시할 수 없어")); break;
					case BattleActionErrorType.NOT_ALLOWED_SEARCH : MakeActionLog (LocalizationDB.Dynamic ("탐색할 수 없어")); break;
					case BattleActionErrorType.UNKNOWN_ERROR :
						// This is the only case that checks that BattleManager exists before
						// asking whether a battle is active.
						if (SingletonMonoBehaviour<BattleManager>.Instance != null && SingletonMonoBehaviour<BattleManager>.Instance.IsBattle())
							SingletonMonoBehaviour<BattleManager>.Instance.ForceEndBattle();
						AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(string.Format("ERROR ({0})", nErrorCode), LocalizationDB.Dynamic("심각한 오류가 발생했습니다.\\n게임을 재접속합니다."), AcE_MESSAGE_BOX_TYPE.ERROR_OK, (type) =>
						{
							AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
						});
						break;
					case BattleActionErrorType.NO_USER_EXISTS: 
						MakeActionLog (LocalizationDB.Dynamic ("플레이어가 존재하지 않습니다.")); 
						break;
					case BattleActionErrorType.ALREADY_REVIVE: 
						MakeActionLog (LocalizationDB.Dynamic ("이미 부활한 팀원입니다.")); 
						break;
					case BattleActionErrorType.NO_MORE_REVIVE: 
						MakeActionLog (LocalizationDB.Dynamic ("더 이상 부활할 수 없습니다.")); 
						break;
					case BattleActionErrorType.TEAM_INVENTORY_IS_FULL:
						Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("팀 인벤토리가 가득 찼어"));
						MakeActionLog (LocalizationDB.Dynamic ("팀 인벤토리가 가득 찼어"));
						break;
					case BattleActionErrorType.NO_TEAM_ITEM_EXISTS: 
						MakeActionLog (LocalizationDB.Dynamic ("이미 팀원이 아이템을 가져갔군요."));
						break;
					case BattleActionErrorType.CANNOT_EQUIP_WEAPON_TYPE:
						if (Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
						{
							Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("popup_title/attempt_to_equip_ranged_weapons"));
						}
						else
						{
							MakeActionLog(LocalizationDB.Dynamic("popup_title/attempt_to_equip_ranged_weapons"));
						}
						break;
					case BattleActionErrorType.CANNOT_EVOLUTION: 
						if (!Ingame_Panel<FieldSkillPanel>.inst.IsOpened())
						{
						}
						break;
						  
					// With the character-info panel open, an OK dialog is shown from a game-text
					// key. Otherwise, if the item popup is open, it vibrates. If neither is open,
					// nothing happens.
					case BattleActionErrorType.CANNOT_EQUIP_CHANGE: 
						if(Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
						{
							AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("Popup_text_impossible/2030", AcE_MESSAGE_BOX_TYPE.OK, null);
						}
						else if(Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
						{
							Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("Popup_title_impossible/2030"));
						}
						break;
				}
			}
		}
	}	
	
	/// <summary>
	/// Runs one queued notification per frame until the queue is empty or the manager is gone, then
	/// invokes the callback. If the queue is already empty when the coroutine starts, the callback
	/// runs on its first step with no frame wait. A null callback is skipped.
	/// </summary>
	static IEnumerator WaitDequeNotifications(Action callback)
	{
		while(SingletonMonoBehaviour<NotificationsQueueMananger>.Instance != null && SingletonMonoBehaviour<NotificationsQueueMananger>.Instance.IsRemainQue())
		{
			SingletonMonoBehaviour<NotificationsQueueMananger>.Instance.ExecuteNotification();
			yield return null;
		}

		if(callback != null)
			callback();
	}

	/// <summary>
	/// Writes an action-log entry of type LOG, but only while the in-game scene is loaded; in any
	/// other scene the call does nothing.
	/// </summary>
	static void MakeActionLog( string _Text )
	{
		if( AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) == false )
			return;

		Ingame.inst.eventManager.MakeActionLog (AllLogType.LOG, _Text);
	}
}
