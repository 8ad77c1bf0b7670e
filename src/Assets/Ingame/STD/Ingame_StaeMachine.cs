/*
 * Keeps one key controller per in-game state and routes input to the active one. Init fills the
 * table once and enters BASIC. Each frame, Update lets the current controller process input, then
 * LateUpdate asks it for the next state, switches when it differs and tells CommandOverlay. Until
 * Init runs, currentController is null and both frame methods do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

class Ingame_StateMachine : SingletonMonoBehaviour<Ingame_StateMachine>
{
    Dictionary<IngameState, IKeyController> entry = new Dictionary<IngameState, IKeyController>();

    IngameState currentState;
    IKeyController currentController = null;


    public void Init()
    {
        // The empty check makes repeat calls do nothing; a second round of Add would throw on keys
        // already present.
        if( entry.Count == 0 )
        {
            entry.Add(IngameState.BASIC, new IdleStateKeyController());
            entry.Add(IngameState.ITEMPOPUP, new ItemPopupStateKeyController());
            entry.Add(IngameState.REMAMBER_BOX, new RememberStateKeyController());
            entry.Add(IngameState.MAKE_ITEM, new MakeItemStateKeyController());
            entry.Add(IngameState.ALIVE_LIST, new AliveListStateKeyController());
            entry.Add(IngameState.MINI_MAP, new MiniMapStateKeyController());
            entry.Add(IngameState.CHARACTER, new CharacterStateKeyController());
            entry.Add(IngameState.REST, new RestStateKeyController());
            entry.Add(IngameState.BATTLE, new BattleStateKeyController());
            entry.Add(IngameState.NAVIGATOR, new NavigatorStateKeyController());
            entry.Add(IngameState.CORPSE, new CorpseStateKeyController());
            entry.Add(IngameState.CHAT, new ChatStateKeyController());
            entry.Add(IngameState.CASTRING, new CastingStateKeyController());
            entry.Add(IngameState.ITEM_DIC, new ItemDicStateKeyController());
            entry.Add(IngameState.HACKING, new HackingStateKeyController());
            entry.Add(IngameState.GAME_OVER, new GameOverStateKeyController());
            entry.Add(IngameState.RESULT, new ResultStateKeyController());
            

            SetCurrentState(IngameState.BASIC);

        }
    }

    void Update()
    {
        if (currentController != null)
        {
            currentController.ProcessInput();
        }
    }

    void LateUpdate()
    {
        if (currentController != null)
        {
            // Asked in LateUpdate, so the next state is decided after every Update of the frame,
            // including this controller's own input handling.
            var state = currentController.CheckState();

            if (state != currentState)
            {
                SetCurrentState(state);

                if (CommandOverlay.Instance != null)
                {
                    CommandOverlay.Instance.SelectInputType(state);
                }
            }
        }
    }

    public void SetCurrentState(IngameState state)
    {
        // A state never added in Init throws KeyNotFoundException here. Calling this with the
        // current state still runs ExitState and then EnterState on the same controller.
        if (entry[state] != null)
        {

            if (currentController != null)
            {
                currentController.ExitState();
            }

          
            currentState = state;
            currentController = entry[state];
            currentController.EnterState();
        }

    }

    /// <summary>
    /// Releases every registered controller, whether or not it was ever entered.
    /// </summary>
    void OnDestroy()
    {
        foreach( var item in entry)
        {
            item.Value.Release();
        }
    }


}
