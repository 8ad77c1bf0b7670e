using BlackSurvival.Model;

/// <summary>
/// 플레이어에게 걸린 상태효과 하나: 서버가 알려 준 스택과 남은 시간을 들고, 바뀔 때마다 인게임 이벤트로 알린다.
/// </summary>
public class StatusEffectContext
{
	public readonly SkillData data;

	public int stackCount;
	public int maxStackCount;
	public float duration;
	public float initialDuration;

	public StatusEffectContext(SkillData data)
	{
		this.data = data;
	}

	// 서버 값만 반영한다 (입장할 때 이미 걸려 있던 효과).
	public void UpdateStatus(StatusEffect effect)
	{
		stackCount = effect.stackCount;
		duration = effect.remainDuration;
		initialDuration = effect.initialDuration;
		if (stackCount > maxStackCount)
			maxStackCount = stackCount;
	}

	public void Activate(StatusEffect effect)
	{
		UpdateStatus(effect);
		Ingame.inst.eventManager.StatusEffectActivated(this);
	}

	public void Update(StatusEffect effect)
	{
		UpdateStatus(effect);
		Ingame.inst.eventManager.StatusEffectUpdated(this);
	}

	// 아이콘이 켜질 때: 효과가 살아 있으면 변신 같은 지속 연출을 건다.
	public void ReActivate()
	{
		if (IsActiveTransform())
			Ingame.inst.eventManager.StatusEffectTransform(this);
	}

	public void Remove()
	{
		stackCount = 0;
		duration = 0f;
	}

	// 변신 효과: 스킨 위에 겹쳐 그리는 지속 효과
	public bool IsActiveTransform()
	{
		return duration > 0f && data.skillLogNotiType == SkillLogNotiType.Standalone_Effect;
	}

	public bool isShowStatusIcon()
	{
		return !string.IsNullOrEmpty(data.iconSprite);
	}

	public string GetSkillIcon()
	{
		return data.GetIconSprite();
	}

	public string GetSkillName()
	{
		return data.GetName();
	}

	public RenewType GetRenewType()
	{
		return RenewType.NewIcon;
	}

	public string GetInfo()
	{
		return string.Format("{0}({1}) stack {2}/{3} duration {4}", GetSkillName(), data.skillId, stackCount, maxStackCount, duration);
	}
}
