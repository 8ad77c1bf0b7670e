/// <summary>
/// 태세 (GameDB stance 테이블의 한 행): 적을 발견할 확률과 적에게 발견될 확률.
/// </summary>
public class CharacterStanceData
{
    public float findEnemyRate;
    public float befindEnemyRate;
}
