using BlackSurvival.Model;

/// <summary>
/// 최근 게임 기록의 장비/가방 아이템 하나. 끌면 기록 목록이 스크롤된다.
/// </summary>
public class AcUIL_ProfileEquipmentItem : UIDragScrollView
{
    private UITexture _iconTexture;

    public void Init(AcUIScrollView dragTarget)
    {
        scrollView = dragTarget;
        AcGameObject.FindComponent(gameObject, "Texture_Icon", ref _iconTexture);
    }

    public void SetData(ItemData itemData)
    {
        _iconTexture.gameObject.SetActive(true);
        _iconTexture.mainTexture = itemData.GetIconTexture();
    }

    public void Clear()
    {
        _iconTexture.gameObject.SetActive(false);
    }
}
