using BlackSurvival.Model;

/// <summary>
/// 연구실 가구 상품 (GameDB furniture 테이블의 한 행): 놓이는 칸(p_panelNum), 위치, 그리는 순서, 상호작용.
/// </summary>
public class FurnitureType
{
    public int p_code { get; set; }
    public string p_type { get; set; }
    public int p_panelNum { get; set; }
    public float p_x { get; set; }
    public float p_y { get; set; }
    public int p_sortingOrder { get; set; }
    public InteractType p_interactType { get; set; }
    public float p_interactPosX { get; set; }
    public float p_interactPosY { get; set; }
}
