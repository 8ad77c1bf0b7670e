// 제작 트리의 재료 한 칸: targetItem 을 만들기 위한 재료 item (TreeGrade: 트리 깊이, isLeft: 첫번째 재료)
public class NavigatorMaterialData
{
    public ItemData item;
    public ItemData targetItem;
    public int TreeGrade;
    public bool isLeft;
}
