/*
 * Data holder for a room join: observer flag, observer character, the characters and the room key.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
	public class JoinRoomResult
	{
		public bool isObserver;
		public Character observer;
		public List<Character> characters;
		public string roomKey;
	}
}
