/*
 * Lists weapon mastery grades. UserRadarInfo casts a floored number into this order.
 */
namespace BlackSurvival.Model
{
	public enum VeteranGrade
	{
		NONE,
		E_PLUS,
		D_PLUS,
		C,
		C_PLUS,
		B_PLUS,
		A_PLUS,
		SS,
		SEVEN,
		NINE,
		ELEVEN
	}
}
