using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 재료 트리의 한 칸을 고르는 중의 상태: 가졌는지, 아직 필요한지, 어느 구역에 있는지
/// </summary>
public class NavigatorMaterial
{
    public NavigatorMaterialData data;
    public Dictionary<int, FieldStatus> fields;
    public bool isHaveItem = false;
    public bool isNecessary = true;
}
