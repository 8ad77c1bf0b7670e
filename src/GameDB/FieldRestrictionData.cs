using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 모드별 금지 구역 단계의 길이(초) (GameDB fieldRestriction 테이블의 한 행).
/// </summary>
public class FieldRestrictionData
{
    public PlayMode playMode;
    public List<int> durations = new List<int>();
}
