/*
 * Plain data holder grouping a Character with perk ids and a title code.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
	public class ChangeCharacter
	{
        public Character character;
        public List<int> perkIdList;
        public int titleCode;
	}
}
