using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 연구소 룰렛 상품 묶음의 상품 하나. 이름과 등급을 보여준다.
/// </summary>
public class AcUIL_Technology_Item : MonoBehaviour
{
    private UILabel _nameLabel;
    private UILabel _gradeLabel;

    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Label_Grade", ref _gradeLabel);
    }

    public void SetData(RouletteGoods goods)
    {
        _nameLabel.text = goods.GetName();
        _gradeLabel.text = goods.rouletteGoodsGrade.grade;
    }
}
