using System.Linq.Expressions;

using BlackSurvival.Model;
using BlackSurvival.Rank;

public class AcFriendManager
{
}
