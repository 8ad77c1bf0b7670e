/*
 * Lists kinds of supply box, with None as the zero default.
 */
namespace BlackSurvival.Model
{
	public enum SupplyBoxType
	{
		None,
		DEFENSIVE_BOX,
		ICE_BOX,
		OFFENSIVE_BOX
	}
}
