/*
 * Drives the team section of a game waiting screen: six pooled slot items split between a red grid
 * and a blue grid, a versus stamp, and a two-step team swap flow. Awake builds the pool once.
 * SortTeamList then reparents and reorders slots to follow each character's teamNumber, while
 * SetData only shows or hides slots by count. The swap button snapshots every user's team and
 * opens per-slot change buttons, and the complete button sends the resulting red and blue user
 * lists through the socket. In private team mode, CoveringJoinUserList writes the snapshot back
 * onto the shared character list and closes the swap controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_GameWaitingPart_Team : AcUIPart
{
    /// <summary>
    /// Fixed pool of six slots whose index i pairs with joinUsers[i] in SortTeamList, so a slot's
    /// team can change between calls.
    /// </summary>
    readonly List<AcUIL_GameWaiting_Item> _joinedUserItems = new List<AcUIL_GameWaiting_Item>();

    public List<AcUIL_GameWaiting_Item> p_joinedUserItems { get { return _joinedUserItems; } }

    /// <summary>
    /// Snapshot of userNum to teamNumber taken when swap mode opens; CoveringJoinUserList reads it
    /// to put teams back.
    /// </summary>
    readonly Dictionary<long, int> _cachedJoinedUserList = new Dictionary<long, int>();

    UIGrid _redTeamGrid = null;
    UIGrid _blueTeamGrid = null;

    GameObject _versusObj = null;
    GameObject _versusLineObj = null;
    GameObject _teamSwapBtnObj = null;
    GameObject _teamSwapCompleteBtnObj = null;

    void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Grid_RedTeam", ref _redTeamGrid);
        AcGameObject.FindComponent(gameObject, "Grid_BlueTeam", ref _blueTeamGrid);
        _teamSwapBtnObj = AcUIButton.EventClick(gameObject, "Button_TeamSwap", OnClick_Btn_TeamSwap, AcE_SOUND_FX_TYPE.UI_BTN);
        _versusObj      = AcGameObject.FindChild(gameObject, "Sprite_Versus");
        _versusLineObj  = AcGameObject.FindChild(gameObject, "Sprite_VersusLine");
        _teamSwapCompleteBtnObj = AcUIButton.EventClick(gameObject, "Button_TeamSwapComplete", OnClick_Btn_TeamSwapComplete, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_teamSwapCompleteBtnObj, "Label", "완료");

        // The first three slots start under the red grid and the last three under the blue grid,
        // until SortTeamList moves them.
        for (int i = 0; i < 6; i++)
        {
            AcUIL_GameWaiting_Item item = null;
            if (i < 3) item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_GameWaiting_Item>(_redTeamGrid.transform, "UIL_GameWaiting_Item");
            else item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_GameWaiting_Item>(_blueTeamGrid.transform, "UIL_GameWaiting_Item");
            item.Init();
            item.gameObject.SetActive(false);
            _joinedUserItems.Add(item);
        }
        _redTeamGrid.Reposition();
        _blueTeamGrid.Reposition();
        // Leaves every slot and both versus sprites hidden until data arrives.
        Clear();
    }

    private void Clear()
    {
        _joinedUserItems.ForEach(x => x.gameObject.SetActive(false));
        _versusLineObj.SetActive(false);
        _versusObj.SetActive(false);
    }

    public void SetData(List<Character> characters)
    {
        if (characters != null)
        {
            for(int i = 0; i < _joinedUserItems.Count; i++)
            {
                // Shows the first characters.Count slots and hides the rest without touching team
                // or parent; a null list leaves visibility unchanged.
                _joinedUserItems[i].gameObject.SetActive(i < characters.Count);
            }
        }
    }

    public void CoveringJoinUserList()
    {
        if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.TEAM_PRIVATE)
        {            
            // Restores each cached team onto the matching character, undoing moves made since swap
            // mode opened; cached users no longer in the list are skipped, and the cache is not
            // cleared here.
            if (_cachedJoinedUserList != null && _cachedJoinedUserList.Count > 0)
            {
                foreach(var user in _cachedJoinedUserList)
                {
                    Character character = AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.
                                            p_joinedUserCharacters.Find(x => x.userNum == user.Key);
                    if (character != null) character.teamNumber = user.Value;
                }
            }
            _teamSwapBtnObj.SetActive(true);
            _teamSwapCompleteBtnObj.SetActive(false);
            _joinedUserItems.ForEach(x => x.ActiveChangeTeamBtn(false));
        }
    }

    /// <summary>
    /// 팀 간에 이동이 가능한 상황에서, 유저들을 팀 번호에 맞추어 팀 UI 위치를 조정한다.
    /// </summary>
    public void SortTeamList(List<Character> joinUsers)
    {
        if (joinUsers == null || joinUsers.Count <= 0) return;

        int userCountOfRed  = 0;
        int userCountOfBlue = 0;
        // Left-shifted x used once a team has a fourth member, one cell width further left than
        // the normal -212.
        float first_x_pos = -212.0f - _redTeamGrid.cellWidth;
        Transform parentTransform = null;
        
        for(int i = 0; i < _joinedUserItems.Count; i++)
        {
            if (i < joinUsers.Count)
            {
                //레드팀, 블루팀 정보에 맞추어 부모 Transform을 설정한다.
                if (joinUsers[i].teamNumber == 1) userCountOfRed++;
                else userCountOfBlue++;
                // Any teamNumber other than 1 is placed on the blue grid and counted as blue.
                parentTransform = (joinUsers[i].teamNumber == 1) ? _redTeamGrid.transform : _blueTeamGrid.transform;
                if (_joinedUserItems[i].transform.parent != parentTransform) _joinedUserItems[i].transform.SetParent(parentTransform);
                int teamPlayerCount = joinUsers[i].teamNumber == 1 ? userCountOfRed : userCountOfBlue;
                Vector3 deltaVector = parentTransform.localPosition;
                // Example: with cellWidth 100, the red grid stays at x -212 for red counts 1 to 3
                // and moves to -312 when a fourth red user arrives, whose slot is made first
                // sibling below.
                deltaVector.x = teamPlayerCount <= 3 ? -212.0f : first_x_pos;
                parentTransform.localPosition = deltaVector;

                //팀의 4번째 유저일 경우 첫번째 순서로, 그 외에는 마지막 순서로 옮긴다.
                if (teamPlayerCount == 4)
                    _joinedUserItems[i].transform.SetAsFirstSibling();
                else
                    _joinedUserItems[i].transform.SetAsLastSibling();

                _joinedUserItems[i].SetTeam(AcEnum.ConvertInt<TeamNumber>(joinUsers[i].teamNumber));
                (p_scene as AcUIL_GameWaiting).SetJoinUserInfoAndActiveOn(_joinedUserItems[i], joinUsers[i]);
            }
            else _joinedUserItems[i].gameObject.SetActive(false);
        }
        // Repositioning after the loop lets each grid lay out its final set of children once.
        _redTeamGrid.Reposition();
        _blueTeamGrid.Reposition();
    }

    public void ActiveTeamSwapBtn(bool isActive)
    {
        _teamSwapBtnObj.SetActive(isActive);
        _teamSwapCompleteBtnObj.SetActive(false);
    }

    public void ShowMatchingEffect()
    {
        _versusLineObj.SetActive(true);
        _versusObj.SetActive(true);
        // Starts the stamp at double size; the tween shrinks it to normal over 0.2 seconds and
        // plays the stamp sound when it finishes.
        _versusObj.transform.localScale = new Vector2(2.0f, 2.0f);

        _versusObj.transform.DOScale(1.0f, 0.2f).OnComplete(() =>
        {
            (p_scene as AcUIL_GameWaiting).PlaySound(AcE_SOUND_FX_TYPE.WAITROOM_STAMP);
        });
    }

    void OnClick_Btn_TeamSwap()
    {
        // Clearing first keeps only current users in the snapshot, since Add throws on a key that
        // is already present.
        _cachedJoinedUserList.Clear();
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.ForEach(x =>
        {
            _cachedJoinedUserList.Add(x.userNum, x.teamNumber);
        });
        _teamSwapBtnObj.SetActive(false);
        _teamSwapCompleteBtnObj.SetActive(true);
        (p_scene as AcUIL_GameWaiting).ActiveObjsForOnClickBtnTeamSwap();
        _joinedUserItems.ForEach(x => x.ActiveChangeTeamBtn(true));
        // While swap mode is open, the change-team buttons are shown and each slot's own button is
        // disabled.
        _joinedUserItems.ForEach(x => x.EnableBtn(false));
    }

    void OnClick_Btn_TeamSwapComplete()
    {
        _cachedJoinedUserList.Clear();
        _teamSwapBtnObj.SetActive(true);
        _teamSwapCompleteBtnObj.SetActive(false);
        (p_scene as AcUIL_GameWaiting).ActiveObjsForOnClickBtnTeamSwapComplete();
        _joinedUserItems.ForEach(x => x.ActiveChangeTeamBtn(false));
        _joinedUserItems.ForEach(x => x.EnableBtn(true));

        // Builds the formation from the character list as edited during swap mode; a user whose
        // teamNumber is neither 1 nor 2 lands in neither list.
        TeamFormationInfo teamFormationInfo = new TeamFormationInfo();
        teamFormationInfo.redUserNum = new List<long>();
        teamFormationInfo.blueUserNum = new List<long>();
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.Where(x => x.teamNumber == 1).ToList().ForEach(x => teamFormationInfo.redUserNum.Add(x.userNum));
        AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_joinedUserCharacters.Where(x => x.teamNumber == 2).ToList().ForEach(x => teamFormationInfo.blueUserNum.Add(x.userNum));

        Ingame_Socket.Instance.ChangeTeam(teamFormationInfo);
    }

    /// <summary>
    /// Neither the change hook nor the close hook does any work for this part.
    /// </summary>
    public override void _ChangePart()
    {
       
    }

    public override void _ClosePart()
    {
        
    }

    public override bool _OnBack()
    {
        // Returns false without changing any state.
        return false;
    }
}
