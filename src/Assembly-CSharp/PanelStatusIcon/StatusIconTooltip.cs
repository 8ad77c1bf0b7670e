using UnityEngine;

/// <summary>
/// 상태 아이콘의 툴팁. 누른 아이콘의 이름과 설명을 보여주고, 다시 누르면 닫는다.
/// </summary>
public class StatusIconTooltip : MonoBehaviour
{
    private UILabel _nameLabel;
    private UILabel _descLabel;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        AcUIButton.EventClick(gameObject, () => gameObject.SetActive(false), AcE_SOUND_FX_TYPE.NONE);
    }

    public void Show(string name, string desc)
    {
        gameObject.SetActive(true);
        _nameLabel.text = name;
        _descLabel.text = desc;
    }
}
