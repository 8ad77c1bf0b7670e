/*
 * Two open types: Public is 0 and Private is 1.
 */
namespace BlackSurvival.Model
{
	public enum OpenType
	{
		Public,
		Private
	}
}
