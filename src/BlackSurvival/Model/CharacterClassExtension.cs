/*
 * Turns an AcE_CharacterClass value into its integer code with a plain cast.
 */
namespace BlackSurvival.Model
{
	public static class CharacterClassExtension
	{
		// 실험체 코드 (characterClass / characterNum)
		public static int GetCode(this AcE_CharacterClass characterClass)
		{
			return (int)characterClass;
		}
	}
}
