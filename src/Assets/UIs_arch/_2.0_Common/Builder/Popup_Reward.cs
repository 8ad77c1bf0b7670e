/*
 * Shows a reward amount and icon, plus a title label when _type is ExistTitle. Awake caches the
 * child widgets, and both SetData overloads run it themselves if it has not run yet. The title
 * overload sets the title and then delegates to the two-argument form.
 */
using UnityEngine;
using BlackSurvival.Model;

public class Popup_Reward : MonoBehaviour
{
    private enum AcE_TYPE
    {
        ExistTitle = 0,
        NotExistTitle,
    }

    [SerializeField]
    private AcE_TYPE _type;
    private UILabel _titleLabel;
    private UILabel _rewardLabel;
    private UISprite _rewardIconSprite;
    private bool _isInit;

    void Awake()
    {
        _isInit = true;

        if (_type == AcE_TYPE.ExistTitle)
        {
            // Only ExistTitle objects need a "Label_Reward" child.
            _titleLabel = transform.Find("Label_Reward").GetComponent<UILabel>();
        }
     
        _rewardLabel = transform.Find("Label_Number").GetComponent<UILabel>();
       
        _rewardIconSprite = transform.Find("Icon").GetComponent<UISprite>();
    }

    public void SetData(string title, int reward, PopupImageInfo info)
    {
        if (_isInit == false)
            Awake();
        
        if (_type == AcE_TYPE.ExistTitle)
        {
            _titleLabel.text = title;
        }
        
        SetData(reward, info);
    }
    
    public void SetData(int reward, PopupImageInfo info)
    {
        if (_isInit == false)
            Awake();
        
        _rewardLabel.text = StringUtil.GetNumberToDigit(reward);
        
        // The atlas and sprite name are reassigned only when they differ from the current ones.
        if (_rewardIconSprite.atlas != info.uiAtlas)
        {
            _rewardIconSprite.atlas = info.uiAtlas;
        }
        
        if (_rewardIconSprite.spriteName != info.Sprite)
        {
            _rewardIconSprite.spriteName = info.Sprite;
        }

        // Uses the widget's current size without pixel-perfect resizing. The else branch resets
        // the scale to 1, so a reused icon does not keep 0.8.
        if (_rewardIconSprite.width > 100 || _rewardIconSprite.height > 100)
        {
            _rewardIconSprite.transform.localScale = Vector2.one * 0.8f;
        }
        else
        {
            _rewardIconSprite.transform.localScale = Vector2.one;
        }
    }
}
