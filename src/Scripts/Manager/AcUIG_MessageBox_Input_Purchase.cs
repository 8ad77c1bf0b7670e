/*
 * Adds a price to the input box's OK button. Setup finds an icon and a price label under that
 * button after the base lookup, and ShowMessage shows the base input box before filling both.
 */
using BlackSurvival.Model;

/// <summary>
/// 구매 가격을 보여주며 글자를 입력 받는 메세지 박스.
/// </summary>
public class AcUIG_MessageBox_Input_Purchase : AcUIG_MessageBox_Input
{
    private UISprite _sprIcon;
    private UILabel _lblPrice;

    protected override void _Awake()
    {
        base._Awake();
        AcGameObject.FindComponent(_goBtnOK, "Sprite_Icon", ref _sprIcon);
        AcGameObject.FindComponent(_goBtnOK, "Label_Price", ref _lblPrice);
    }

    public void ShowMessage(AcMessageBoxInfo_Input_Purchase info)
    {
        ShowMessage((AcMessageBoxInfo_Input)info);
        _sprIcon.spriteName = info.purchaseMethod.GetSpriteName();
        _lblPrice.text = info.price.ToString();
    }
}
