/*
 * Field restriction states; Ban is zero, so an unset status reads as Ban.
 */
namespace BlackSurvival.Model
{
	public enum FieldStatus
	{
		Ban,
		ForeverBan,
		Normal,
		PreBan
	}
}
