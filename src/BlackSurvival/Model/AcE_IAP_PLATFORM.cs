/*
 * Platform enum with two members: BELROBEX 0 and GOOGLE 1.
 */
namespace BlackSurvival.Model
{
	public enum AcE_IAP_PLATFORM
	{
		BELROBEX,
		GOOGLE
	}
}
