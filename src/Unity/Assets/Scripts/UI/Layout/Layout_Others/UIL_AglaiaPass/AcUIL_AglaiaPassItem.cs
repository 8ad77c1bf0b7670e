/*
 * Drives one pass step row. _Init finds its parts and wires both reward buttons to OnClickReward
 * with a free or paid flag. SetData shows the step, the selection mark and both rewards. A click
 * either replays a received story reward or requests a reward that has been reached but not yet
 * claimed.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 아글라이아 패스 단계 하나 (UIL_AglaiaPass_Item): 무료 보상과 BS 패스 보상. 도달한 보상을 누르면 받고, 받은 스토리 보상을 누르면 스토리를 본다.
/// </summary>
public class AcUIL_AglaiaPassItem : AcUIScrollViewItem
{
    private UILabel _stepLabel;
    private GameObject _selectedObj;
    private AcUIL_AglaiaPassReward _freeReward;
    private AcUIL_AglaiaPassPaidReward _paidReward;
    private AcAglaiaPassItemInfo _info;

    protected override void _Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Step", ref _stepLabel);
        _selectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected");
        AcGameObject.FindComponent(gameObject, "Btn_FreeItem", ref _freeReward);
        AcGameObject.FindComponent(gameObject, "Btn_BSItem", ref _paidReward);
        _freeReward.Init(() => OnClickReward(false));
        _paidReward.Init(() => OnClickReward(true));
    }

    public override void SetData(object data)
    {
        _info = data as AcAglaiaPassItemInfo;
        if (_info == null)
            return;
        _stepLabel.text = _info.step.ToString();
        _selectedObj.SetActive(_info.isSelected);
        _freeReward.SetData(_info.normalReward, _info.normalData, _info.isRewardOpen);
        // The paid reward counts as reached only when the step is open and isProgressPaid is set.
        _paidReward.SetData(_info.paidReward, _info.paidData, _info.isRewardOpen && _info.isProgressPaid, true);
    }

    private void OnClickReward(bool isPaid)
    {
        AglaiaPassData data = isPaid ? _info.paidData : _info.normalData;
        // A non-null reward means it was already received. Only story goods react, by starting the
        // story for that episode and step.
        if ((isPaid ? _info.paidReward : _info.normalReward) != null)
        {
            if (data.goods.goodsType == GoodsType.AGLAIA_PASS_STORY)
                AcSingleton<AcAglaiaStoryManager>.Instance.StartAglaiaStory(data.episode, data.step);
            return;
        }
        // Otherwise the claim is sent only for an open step, and for the paid track only with
        // isProgressPaid. SetData must have run first so _info is set.
        if (_info.isRewardOpen && (!isPaid || _info.isProgressPaid))
            AcSingleton<AcAglaiaPassManager>.Instance.RequestReward(data.episode, data.step, isPaid);
    }
}
