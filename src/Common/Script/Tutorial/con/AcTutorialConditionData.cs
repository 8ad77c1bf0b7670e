/*
 * A condition record: a type plus at most one int or string parameter, chosen by which constructor
 * is used. The unused parameter keeps its default of 0 or an empty string.
 */
using UnityEngine;

public class TutorialConditionData
{
	private E_TUTORIAL_CONDITION_TYPE _type = E_TUTORIAL_CONDITION_TYPE.None;
	private int _intParam = 0;
	private string _stringParam = string.Empty;

	//----------------------- property -----------------------//

	public E_TUTORIAL_CONDITION_TYPE p_type
	{
		get { return _type; }
	}
	public int p_intParam
	{
		get { return _intParam; }
	}
	public string p_stringParam
	{
		get { return _stringParam; }
	}

	//----------------------- method -----------------------//

	public TutorialConditionData(E_TUTORIAL_CONDITION_TYPE type)
	{
		_type = type;
	}
	public TutorialConditionData(E_TUTORIAL_CONDITION_TYPE type, string param)
	{
		_type = type;
		_stringParam = param;
	}
	public TutorialConditionData(E_TUTORIAL_CONDITION_TYPE type, int param)
	{
		_type = type;
		_intParam = param;
	}
}
