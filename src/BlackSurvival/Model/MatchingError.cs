/*
 * Twelve matching errors declared alphabetically, from AlreadyJoinedMatching at 0 to Unknown at
 * 11.
 */
namespace BlackSurvival.Model
{
	public enum MatchingError
	{
		AlreadyJoinedMatching,
		CannotFindRoom,
		CannotFindUser,
		CannotJoinBanUser,
		EmptyMatchingToken,
		InvalidCommand,
		InvalidMatchingMode,
		InvalidRoomKey,
		NoMoreJoinRoom,
		NotMatchingUser,
		ParameterEmpty,
		Unknown
	}
}
