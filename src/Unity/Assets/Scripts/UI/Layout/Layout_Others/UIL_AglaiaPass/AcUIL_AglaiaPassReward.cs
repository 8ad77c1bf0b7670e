/*
 * Shows one step reward. Init finds the icon, the amount label and the state marks, and wires the
 * optional click. SetData then draws the goods icon and sets the lock, received and paid marks.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 아글라이아 패스 단계 보상. 보상 아이콘과 도달/수령 여부를 보여준다.
/// </summary>
public class AcUIL_AglaiaPassReward : MonoBehaviour
{
    private UISprite _iconSprite;
    private UITexture _iconTexture;
    private UILabel _amountLabel;
    private GameObject _lockObj;
    private GameObject _receivedObj;
    private GameObject _paidObj;

    public void Init(Callback onClick)
    {
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite);
        AcGameObject.FindComponent(gameObject, "Texture_Icon", ref _iconTexture);
        AcGameObject.FindComponent(gameObject, "Label_Amount", ref _amountLabel);
        _lockObj = AcGameObject.FindChild(gameObject, "Lock");
        _receivedObj = AcGameObject.FindChild(gameObject, "Received");
        _paidObj = AcGameObject.FindChild(gameObject, "Paid");
        // With a null onClick the reward is display-only.
        if (onClick != null)
            AcUIButton.EventClick(gameObject, onClick, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// isReached 면 이미 도달한 단계, reward 가 있으면 받은 보상.
    /// </summary>
    public void SetData(AglaiaPassReward reward, AglaiaPassData data, bool isReached, bool isPaid = false)
    {
        (string imageKey, UIAtlas atlas, Texture texture) = AcSingleton<AcAglaiaPassManager>.Instance.GetAglaiaPassRewardIcon(data.goods);
        // The icon comes back as either a texture or an atlas sprite key. A non-null texture shows
        // the texture and hides the sprite; otherwise the sprite is shown.
        _iconTexture.gameObject.SetActive(texture != null);
        _iconTexture.mainTexture = texture;
        _iconSprite.gameObject.SetActive(texture == null);
        _iconSprite.atlas = atlas;
        _iconSprite.spriteName = imageKey;
        _amountLabel.text = data.goods.amount.ToString();
        // Lock shows for an unreached step, and Received shows for a non-null reward. Paid shows
        // only when isPaid is passed, and it defaults to false.
        _lockObj.SetActive(!isReached);
        _receivedObj.SetActive(reward != null);
        _paidObj.SetActive(isPaid);
    }
}
