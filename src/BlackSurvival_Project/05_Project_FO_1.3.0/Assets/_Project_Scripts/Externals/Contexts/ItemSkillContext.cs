using BlackSurvival.Model;

/// <summary>
/// 장비 아이템이 주는 스킬 하나: 서버가 알려 준 스택, 지속시간, 쿨타임을 들고 바뀔 때마다 인게임 이벤트로 알린다.
/// </summary>
public class ItemSkillContext
{
	public readonly SkillData data;

	public int stackCount;
	public int maxStackCount;
	public float duration;
	public float initialDuration;
	public float cooltime;
	public float initialCooltime;

	public ItemSkillContext(SkillData data)
	{
		this.data = data;
	}

	private void SetStatus(SkillStatus skillStatus)
	{
		stackCount = skillStatus.stackCount;
		maxStackCount = skillStatus.maxStack;
		duration = skillStatus.remainDuration;
		initialDuration = skillStatus.initialDuration;
		cooltime = skillStatus.remainCooltime;
		initialCooltime = skillStatus.initialCoolTime;
	}

	public void Activate(SkillStatus skillStatus)
	{
		SetStatus(skillStatus);
		Ingame.inst.eventManager.ItemSkillActivated(this);
	}

	public void Update(SkillStatus skillStatus)
	{
		SetStatus(skillStatus);
		Ingame.inst.eventManager.ItemSkillUpdated(this);
	}

	public void Deactivate()
	{
		Ingame.inst.eventManager.ItemSkillDeactivated(this);
	}

	// 쿨타임도 스택도 없는 스킬은 지속시간이 끝나면 사라진다.
	public bool disposable()
	{
		return initialCooltime <= 0f && maxStackCount <= 0;
	}
}
