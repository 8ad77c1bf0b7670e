/// <summary>
/// Shared constants: three horizontal x positions named for target and enemy encounter placement,
/// and the string names of skin animation states such as Idle, Attack and Return.
/// </summary>
public class SpectatorConfig {
	public const int TARGET_ENCOUNTER_POS_X = -180;
	public const int ENEMY_HIDE_POS_X = 1100;
	public const int ENEMY_ENCOUNTER_POS_X = 180;
	

	public const string SKIN_ANIMATION_IDLE = "Idle";
	public const string SKIN_ANIMATION_ENCOUNTER = "Encounter";
	public const string SKIN_ANIMATION_ATTACK = "Attack";
	public const string SKIN_ANIMATION_DAMAGE = "Damage";
	public const string SKIN_ANIMATION_CHASE = "Chase";
	public const string SKIN_ANIMATION_EXIT = "Exit";
	public const string SKIN_ANIMATION_RETURN = "Return";
	public const string SKIN_ANIMATION_RESET = "Reset";
}
