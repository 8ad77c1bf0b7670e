/// <summary>
/// Five battle mode values, kept with their mixed casing as written.
/// </summary>
public enum BattleMode
{
	CounterAttack,
	ENEMY_IS_FRIEND,
	FRIEND_RIP_OFF,
	NormalAttack,
	SurpriseAttack
}
