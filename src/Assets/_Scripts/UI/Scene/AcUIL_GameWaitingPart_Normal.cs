/*
 * Manages the waiting-room slots for a normal room by creating one hidden user item per possible
 * seat when it wakes up. SetData then shows as many slots as there are joined characters, and
 * closing the part hides them all. Awake reads the seat limit from p_scene, so the scene must be
 * an AcUIL_GameWaiting.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_GameWaitingPart_Normal : AcUIPart
{
    private UIGrid _userGrid;

    private List<AcUIL_GameWaiting_Item> _joinedUserItems = new List<AcUIL_GameWaiting_Item>();
    public List<AcUIL_GameWaiting_Item> p_joinedUserItems { get { return _joinedUserItems; } }

    void Awake()
    {
        AcGameObject.FindComponent<UIGrid>(gameObject, "Grid_User", ref _userGrid, isWarning: false);
        // Inactive slots still keep their place in the grid, so shown slots keep fixed positions.
        _userGrid.hideInactive = false;

        // The list is still empty here, so this creates the full MAX_JOINED_USER_COUNT slots.
        int remainCount = (p_scene as AcUIL_GameWaiting).MAX_JOINED_USER_COUNT - _joinedUserItems.Count;

        for (int i = 0; i < remainCount; i++)
        {
            AcUIL_GameWaiting_Item acUIL_GameWaiting_Item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_GameWaiting_Item>(_userGrid.transform, "UIL_GameWaiting_Item");
            // Init runs before the item is deactivated, because deactivating can run the item's
            // OnDisable, whose Clear uses the fields Init fills.
            acUIL_GameWaiting_Item.Init();
            acUIL_GameWaiting_Item.gameObject.SetActive(false);
            _joinedUserItems.Add(acUIL_GameWaiting_Item);
        }

        _userGrid.Reposition();
    }

    public override void _ChangePart() { }

    public override void _ClosePart()
    {
        Clear();
    }
    public override bool _OnBack() { return false; }

    public void SetData(List<Character> characters)
    {
        if (characters != null)
        {
            // Only turns slots on or off; with 3 characters, items 0 to 2 are shown and the rest
            // hidden. A null list leaves every slot as it was.
            for (int i = 0; i < _joinedUserItems.Count; i++)
            {
                _joinedUserItems[i].gameObject.SetActive(i < characters.Count);
            }
        }
    }

    private void Clear()
    {
        _joinedUserItems.ForEach(x => x.gameObject.SetActive(false));
    }
}
