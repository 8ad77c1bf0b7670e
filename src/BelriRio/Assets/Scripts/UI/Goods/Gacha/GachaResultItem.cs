/*
 * Shows one roulette result slot. Init finds and caches the child widgets on first use. SetGoods
 * hides and clears the slot, loads the texture for the goods type, tints it by grade and shows it
 * again. SetCreditReward then uses that goods' grade to show the credit overlay. OnEnable replays
 * the overlay's shutter tween, and a click opens the purchase popup for the stored goods.
 */
using UnityEngine;
using BlackSurvival.Model;
using BlackSurvival.Resource;

public class GachaResultItem : MonoBehaviour
{
    UITexture goodsTex = null;
    UILabel goodsName = null;
	UISprite liveTag = null;
	RouletteGoods goods = null;
    bool isCredit = false;
    ArchTweenButton button = null;

	Transform creditEffectObj = null;
	UITweener creditAnimation = null;
	UILabel creditLabel = null;
	UILabel creditBonusLabel = null;

    UISprite border;
    UISprite effectBorder;
    UISprite glow;

    /// <summary>
    /// Each child is looked up by a path under this transform only while its field is null, so
    /// OnEnable, Reset and SetGoods can all call this again cheaply.
    /// </summary>
    public void Init()
    {
        if (goodsTex == null)
        {
            goodsTex = AcGameObject.FindComponent<UITexture>(transform, "Product/Texture");
        }
        if (goodsName == null)
        {
            goodsName = AcGameObject.FindComponent<UILabel>(transform, "Product/Label");
        }
		if (liveTag == null)
		{
			liveTag = AcGameObject.FindComponent<UISprite>(transform, "Product/LiveTag");
		}

        if(border == null)
        {
            border = AcGameObject.FindComponent<UISprite>(transform, "Bg/Border");
        }

        if(effectBorder == null)
        {
            effectBorder = AcGameObject.FindComponent<UISprite>(transform, "CreditEffect/Shutter/Bg/Border");
        }

        if(glow == null)
        {
            glow = AcGameObject.FindComponent<UISprite>(transform, "Bg/Glow");
        }

        if (button == null)
        {
            button = transform.GetComponent<ArchTweenButton>();
            // Clearing the list first means OnClick is the only handler this component registers
            // on the button.
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(()=>
            {
                OnClick();
            }));
        }

		// The credit widgets are found together, and the Shutter and label paths are relative to
		// the CreditEffect node.
		if(creditEffectObj == null || creditAnimation == null || creditLabel == null)
		{
			creditEffectObj = AcGameObject.FindComponent<Transform>(transform, "CreditEffect");
			creditAnimation = AcGameObject.FindComponent<UITweener>(creditEffectObj.transform, "Shutter");
			creditLabel = AcGameObject.FindComponent<UILabel>(creditEffectObj.transform, "Shutter/Reward/Label");
			creditBonusLabel = AcGameObject.FindComponent<UILabel>(creditEffectObj.transform, "Shutter/Reward/Label2");
		}
    }

    public void OnEnable()
    {
        Init();

		// Each time the slot is shown with the credit overlay active, the shutter tween restarts
		// from its start, so the reveal plays again.
		if(creditEffectObj.gameObject.activeSelf)
		{
			creditAnimation.ResetToBeginning();
			creditAnimation.PlayForward();
		}
    }

    /// <summary>
    /// 구매하기
    /// </summary>
    void OnClick()
    {
        // The popup gets whatever goods the last non-null SetGoods call stored.
        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData()
        {
            goods = this.goods
        });
    }

    public void SetGoods(RouletteGoods goods)
    {
        // Reset runs first and leaves the slot hidden with no texture, so a null goods keeps it
        // hidden, and goods types missing from the switch below show an empty texture.
        Reset();

        if(goods == null)
        {
            return;
        }

        this.goods = goods;

        switch (goods.goodsType)
        {
            case GoodsType.CHARACTER:
            case GoodsType.LIVE2D_SKIN:
            case GoodsType.MOTION_SKIN:
            case GoodsType.SIT_MOTION_SKIN:
                CharacterSkinGoodsResource characterSkinGoodsResource = goods.ResourceMeta<CharacterSkinGoodsResource>();
                goodsTex.mainTexture = characterSkinGoodsResource.GetProfileTexture();
                break;
            case GoodsType.FURNITURE:
            case GoodsType.BACKGROUND:
            case GoodsType.AVATAR:
                AcThumbnailGoodsResource thumbnailGoodsResource = goods.ResourceMeta<AcThumbnailGoodsResource>();
                goodsTex.mainTexture = thumbnailGoodsResource.GetThumTexture();
                break;
            case GoodsType.ANNOUNCE:
                AcAnnounceGoodsResource announceGoodsResource = goods.ResourceMeta<AcAnnounceGoodsResource>();
                goodsTex.mainTexture = announceGoodsResource.GetThumTexture();
                break;
            case GoodsType.LANTERN:
            case GoodsType.EMOTICON:
                AcThumbnailGoodsResource resource = goods.ResourceMeta<AcThumbnailGoodsResource>();
                goodsTex.mainTexture = resource.GetTexture();
                break;
        }
        // Only LIVE2D_SKIN goods show the live tag, because Reset always turns it off.
        liveTag.enabled          = goods.goodsType == GoodsType.LIVE2D_SKIN;
        goodsName.text           = System.String.Empty;

        SetGlowColor(goods.rouletteGoodsGrade);
        
        // The slot becomes visible only here, after the texture and colours are set.
        gameObject.SetActive(true);
    }

    public void SetGlowColor(RouletteGoodsGradeData grade)
    {
        // The shutter border and the background border share the grade's border colour, and the
        // glow uses its own colour.
        effectBorder.color = grade.GetBorderColor();
        glow.color = grade.GetGlowColor();
        border.color = grade.GetBorderColor();
    }

    /// <summary>
    /// When active is true this reads goods.rouletteGoodsGrade, so SetGoods must have stored
    /// non-null goods first. When active is false the labels are left as they were and only the
    /// overlay is hidden.
    /// </summary>
    public void SetCreditReward(bool active, float bonusRate)
    {
		if(active)
		{
            // With any rate other than 1, the base credit is shown struck through next to the
            // bonus, rounded up. For example, credit 7 at rate 1.5 gives 10.5, which becomes
            // "+11".
            if (Mathf.Abs(bonusRate - 1.0f) > Mathf.Epsilon)
            {
                int value = Mathf.CeilToInt(goods.rouletteGoodsGrade.credit * bonusRate);
                creditLabel.text = string.Format("[s]+{0}[/s]", goods.rouletteGoodsGrade.credit);
                creditBonusLabel.text = string.Format("+{0}", value);
            }
            else
            {
                creditLabel.text = string.Format("+{0}", goods.rouletteGoodsGrade.credit);
                creditBonusLabel.text = string.Empty;
            }
		}
        creditEffectObj.gameObject.SetActive(active);
    }

    public void Reset()
    {
        Init();
        gameObject.SetActive(false);
        goodsTex.mainTexture     = null;
        goodsName.text           = System.String.Empty;
        liveTag.enabled   = false;
        creditEffectObj.gameObject.SetActive(false);
    }
}
