/*
 * Fills one status-effect row of the skill tooltip from a skill code. Init must run before SetData
 * or GetSize, because it caches the child widgets they use. SetData clears the row, then sets the
 * icon, a tint for effect skills and the two-line text. GetSize reports the row's height to the
 * tooltip's layout.
 */
using UnityEngine;

public class AcUIL_CharacterDetail_SkillTooltip_StatusEffectItem : MonoBehaviour
{
    #region Member Variables
    public static readonly Color _RED_COLOR = new Color(0.99f, 0.28f, 0.25f);
    public static readonly Color _GREEN_COLOR = new Color32(161, 255, 100, 255);

    UISprite _bgSprite;
    UISprite _iconSprite;
    UILabel _descLabel;
    #endregion


    #region Method
    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Sprite_Bg", out _bgSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", out _iconSprite);
        AcGameObject.FindComponent(gameObject, "Label_Desc", out _descLabel);
    }

    public void SetData(int skillCode)
    {
        Clear();

        SkillData skillData = GameDB.skill.Find(skillCode);
        // A code of 0 or an unknown skill leaves the row blank and untinted, but still active.
        if (skillCode == 0 || skillData == null)
        {
            return;
        }

        _iconSprite.spriteName = skillData.GetIconSprite();
        // Only effect skills are tinted, and only green or red change the background; every other
        // case keeps the white from Clear.
        if (SkillType.EFFECT == skillData.skillType)
        {
            switch (skillData.skillColor)
            {
                case SkillColor.GREEN:
                    _bgSprite.color = _GREEN_COLOR;
                    break;

                case SkillColor.RED:
                    _bgSprite.color = _RED_COLOR;
                    break;
            }
        }
        _descLabel.text = string.Format("{0}\n[BABABA]{1}[-]", skillData.GetName(), skillData.GetDescAdd());
    }

    /// <summary>
    /// Returns the taller of the background and the label, so a wrapped description still gets its
    /// full height.
    /// </summary>
    public int GetSize()
    {
        if (_bgSprite.localSize.y > _descLabel.localSize.y)
        {
            return (int)_bgSprite.localSize.y;
        }
        else
        {
            return (int)_descLabel.localSize.y;
        }
    }

    void Clear()
    {
        _iconSprite.spriteName = string.Empty;
        _descLabel.text = string.Empty;
        _bgSprite.color = Color.white;
    }
    #endregion
}
