/*
 * Wraps one tutorial definition. The constructor turns each condition record into a condition
 * object, and Update reports whether all of them hold right now. The manager sets the state and UI
 * instance from outside, and Reset clears them.
 */
using UnityEngine;
using System.Collections.Generic;


public class AcTutorial
{
	private AcTutorialData _data;
	private List<AcTutorialCondition> _conditionList = new List<AcTutorialCondition>();
    private AcE_TUTORIAL_STATE _state;
    private AcTutorialUI _tutorialUI;

    //----------------------- property -----------------------//
    public AcTutorialData p_data
    {
        get { return _data; }
    }
    public int p_key
    {
        get { return _data.p_key; }
    }
    public AcE_TUTORIAL_STATE p_state
    {
        get { return _state; }
        set { _state = value; }
    }
    public AcTutorialUI p_tutorialUI
    {
        get { return _tutorialUI; }
        set { _tutorialUI = value; }
    }

    //----------------------- method -----------------------//

    public AcTutorial(AcTutorialData data)
    {
        _data = data;

		// 조건들을 생성한다.
		foreach(TutorialConditionData item in _data.p_conditionDataList)
		{
			// Condition types with no case in CreateCondition come back null and are dropped, so
			// they never hold a tutorial back.
			AcTutorialCondition condition = CreateCondition(item);
			if (condition != null)
			{
				_conditionList.Add(condition);
			}
		}
	}

    public bool Update()
    {
		// 컨디션을 체크 한다.
		int count = 0;

		// Every condition is evaluated on each call, with no early exit. With an empty list, count
		// 0 equals Count 0, so the tutorial is ready at once.
		foreach(AcTutorialCondition condition in _conditionList)
		{
			if (true == condition.Update())
			{
				++count;
			}
		}

		//  모두 충족 되었다.
		if (count == _conditionList.Count)
		{
			return true;
		}
		return false;
    }

    public void Reset()
    {
        // Going back to Ready lets the manager's Update pick this tutorial again. Only the UI
        // reference is dropped here; its GameObject is not destroyed.
        _state = AcE_TUTORIAL_STATE.Ready;
        if (_tutorialUI != null)
            _tutorialUI = null;
    }

	public AcTutorialCondition CreateCondition(TutorialConditionData data)
	{
		AcTutorialCondition condition = null;

		// Only these four types map to classes. None and any other value leave condition null, and
		// SetData runs only on a created object.
		switch (data.p_type)
		{
			case E_TUTORIAL_CONDITION_TYPE.PlayerLevel: condition = new TC_PlayerLevel(); break;
			case E_TUTORIAL_CONDITION_TYPE.PlayerGrade: condition = new TC_PlayerGrade(); break;
			case E_TUTORIAL_CONDITION_TYPE.NewUser: condition = new TC_NewUser(); break;
			case E_TUTORIAL_CONDITION_TYPE.Scene: condition = new TC_Scene(); break;
		}

		if (condition != null)
			condition.SetData(data);

		return condition;
	}
}
