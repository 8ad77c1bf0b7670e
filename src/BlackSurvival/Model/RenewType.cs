/*
 * Single-member enum whose only value, NewIcon, is 0.
 */
namespace BlackSurvival.Model
{
	public enum RenewType
	{
		NewIcon
	}
}
