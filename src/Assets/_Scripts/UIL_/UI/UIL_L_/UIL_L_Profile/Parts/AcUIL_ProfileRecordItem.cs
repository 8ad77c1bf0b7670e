/*
 * Shows one record entry: Init finds two sprites and two labels once, and SetData fills them from
 * a four-string tuple. SetData calls Clear first, which blanks the icon, count and title, and then
 * assigns all four values.
 */
using UnityEngine;

public class AcUIL_ProfileRecordItem : MonoBehaviour
{
    private UISprite    _rankIconSprite;
    private UISprite    _rankNumberSprite;
    private UILabel     _countLabel;
    private UILabel     _titleLabel;

    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Sprite_RankIcon", ref _rankIconSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_Number", ref _rankNumberSprite);
        AcGameObject.FindComponent(gameObject, "Label_Count", ref _countLabel);
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _titleLabel);
    }

    /// <summary>
    /// The tuple elements go, in order, to the rank icon sprite, the number sprite, the count text
    /// and the title text.
    /// </summary>
    public void SetData((string rankIcon, string rankNumber, string count, string title) recordInfo)
    {
        Clear();

        _rankIconSprite.spriteName  = recordInfo.rankIcon;
        _rankNumberSprite.spriteName = recordInfo.rankNumber;
        _countLabel.text            = recordInfo.count;
        _titleLabel.text            = recordInfo.title;
    }

    private void Clear()
    {
        _rankIconSprite.spriteName = string.Empty;
        _countLabel.text            = string.Empty;
        _titleLabel.text            = string.Empty;
    }
}
