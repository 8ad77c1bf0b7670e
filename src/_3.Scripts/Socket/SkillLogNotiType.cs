/// <summary>
/// Six skill log notification kinds; only their names and order are defined here.
/// </summary>
public enum SkillLogNotiType
{
	Cast,
	Cast_Effect,
	StackAndCooltime,
	StackAndDuration,
	Standalone_Effect,
	UseItem
}
