/*
 * Fills one league row. Init must run first to find the name label, mark sprite and point label.
 * SetData then activates the row and writes the name, the level mark and the upper point limit,
 * formatted with group separators by N0.
 */
using BlackSurvival.Model;

/// <summary>
/// 프로필 리그 정보의 리그 단계 하나. 이름, 마크, 상한 점수를 보여준다.
/// </summary>
public class AcUIL_ProfileLeagueItem : UnityEngine.MonoBehaviour
{
    private UILabel _nameLabel;
    private UISprite _markSprite;
    private UILabel _pointLabel;

    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_Mark", ref _markSprite);
        AcGameObject.FindComponent(gameObject, "Label_Point", ref _pointLabel);
    }

    public void SetData(LeagueData data)
    {
        gameObject.SetActive(true);
        _nameLabel.text = data.name;
        _markSprite.spriteName = data.GetLevelMarkSprite();
        _pointLabel.text = data.UpperLimitPoint.ToString("N0");
    }
}
