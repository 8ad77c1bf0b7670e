using System.Collections.Generic;

/// <summary>
/// 제작 길찾기의 목표 아이템과 그 재료 트리
/// </summary>
public class NavigatorTreeRecipe
{
    public int targetItem;
    public bool isPickableTarget;
    public bool isStackableTarget;
    public List<NaviTreeItem> materials;
}
