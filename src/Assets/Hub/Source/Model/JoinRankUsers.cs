/*
 * Holds the list of Character entries for a join and has no behaviour.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
	public class JoinRankUsers
	{
		public List<Character> joinCharacters;
	}
}
