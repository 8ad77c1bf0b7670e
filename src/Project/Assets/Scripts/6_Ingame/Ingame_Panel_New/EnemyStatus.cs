/*
 * Pairs a status type with an integer value, which GetWoundType reads as a WoundType.
 */
using BlackSurvival.Model;

public class EnemyStatus
{
  public EnemyStatusType statusType;
  public int value;

  public WoundType GetWoundType() => (WoundType) this.value;
}
