/// <summary>
/// 새로 만들 수 있는 아이템에 붙는 "NEW" 표시
/// </summary>
public class ArchUIRecycle_NewIcon : ArchUIRecycle
{
}
