/*
 * Declares a class with no members, holding no state or behavior.
 */
using System.Linq.Expressions;

using BlackSurvival.Model;

public class AcFriendManager
{
}
