/*
 * Tutorial gating conditions: SetData stores a TutorialConditionData, and each Update call reports
 * whether the condition holds right now, using the current scene, new-user status, researcher
 * level or league. SetData must run before Update, because every subclass reads the stored data.
 */
using UnityEngine;

public class AcTutorialCondition
{
    protected TutorialConditionData _data;

	//----------------------- property -----------------------//

	public TutorialConditionData p_data
	{
		get { return _data; }
	}

	//----------------------- method -----------------------//

	public virtual void SetData(TutorialConditionData data)
	{
		_data = data;
	}
	/// <summary>
	/// The base condition has no check, so it always passes.
	/// </summary>
	public virtual bool Update()
	{
		return true;
	}
}

public class TC_Scene : AcTutorialCondition
{
	//----------------------- method -----------------------//

	public override void SetData(TutorialConditionData data)
	{
		_data = data;
	}

	public override bool Update()
	{
		// The scene enum's name must exactly equal the string parameter; the comparison is ordinal
		// and case-sensitive.
		if (AcSingleton<AcGameManager>.Instance.p_currnetGameScene.ToString().Equals(_data.p_stringParam))
		{
			return true;
		}
		return false;
	}
}

public class TC_NewUser : AcTutorialCondition
{
	//----------------------- method -----------------------//

	public override void SetData(TutorialConditionData data)
	{
		_data = data;
	}

	public override bool Update()
	{
		if (AcSingleton<AcUserConfig>.Instance.GetOldUser())
			return false;

		return true;
	}
}

public class TC_PlayerLevel : AcTutorialCondition
{
	//----------------------- method -----------------------//

	public override void SetData(TutorialConditionData data)
	{
		_data = data;
	}

	public override bool Update()
	{
		// The level comes from researcherExp through the level table and passes at or above
		// intParam; it fails while there is no user.
		if (AcSingleton<AcPlayerInfo>.Instance.p_user != null && GameDB.researcherLevel.GetLevel(AcSingleton<AcPlayerInfo>.Instance.p_user.researcherExp) >= p_data.p_intParam)
			return true;
		return false;
	}
}


public class TC_PlayerGrade : AcTutorialCondition
{
	private BlackSurvival.Model.League _condition;

	//----------------------- method -----------------------//

	public override void SetData(TutorialConditionData data)
	{
		_data = data;
		// Cast once here, so Update compares League enum values by order.
		_condition = (BlackSurvival.Model.League)_data.p_intParam;
	}

	public override bool Update()
	{
		if (AcSingleton<AcPlayerInfo>.Instance.p_user != null && AcSingleton<AcPlayerInfo>.Instance.p_user.league >= _condition)
			return true;

		return false;
	}
}
