using UnityEngine;

/// <summary>
///  로비 건물 - 호텔 프로필 버튼
/// </summary>
public class ProfileButton : MonoBehaviour
{
    public UILabel nickNameLabel;
    public UILabel level;
    public UISprite rightLevelIcon; // 오른쪽 연구원 레벨
    public UISprite leftLevelIcon; // 왼쪽 연구원 레벨

    // Use this for initialization
    void Awake()
    {
    }
    /// <summary>
    /// 외부에서 호출되는 프로필 업데이트 함수
    /// </summary>
    public void UpdateProfile(string nickName, int level)
    {
        nickNameLabel.text = nickName;
        this.level.text = level.ToString();

        this.rightLevelIcon.spriteName = GameDB.researcherLevel.GetLevelIconName(level);
        this.leftLevelIcon.spriteName = GameDB.researcherLevel.GetLevelIconName(level);
    }
}
