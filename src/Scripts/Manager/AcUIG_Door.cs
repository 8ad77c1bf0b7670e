/// <summary>
/// 게임 입장 연출 문. 전투 장면이 열리면 닫는다.
/// </summary>
public class AcUIG_Door : AcUIGlobal
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
