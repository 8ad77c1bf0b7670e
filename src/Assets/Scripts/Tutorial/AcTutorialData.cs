/*
 * Defines the condition kinds and a read-only record of one tutorial: its key, the prefab name of
 * its UI, and its list of condition records.
 */
using UnityEngine;
using System.Collections.Generic;

public enum E_TUTORIAL_CONDITION_TYPE
{
    None,
    PlayerLevel,
    PlayerGrade,
    NewUser,
    Scene,
}

public class AcTutorialData
{
    private int _key = 0;
	private string _preName = string.Empty;
	private List<TutorialConditionData> _conditionDataList = new List<TutorialConditionData>();

    //----------------------- property -----------------------//

    public int p_key
    {
        get { return _key; }
    }
	public string p_preName
	{
		get { return _preName; }
	}
	public List<TutorialConditionData> p_conditionDataList
	{
		get { return _conditionDataList; }
	}

	//----------------------- method -----------------------//

	public AcTutorialData(int key, string preName, List<TutorialConditionData> conditions)
	{
        _key = key;
		_preName = preName;
		// The list is kept by reference, so the caller's later changes to it show through
		// p_conditionDataList.
		_conditionDataList = conditions;
	}
}
