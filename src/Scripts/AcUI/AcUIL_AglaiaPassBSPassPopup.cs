/*
 * Purchase popup for two pass tiers, "BSPass" and "BSPass+", which show the same reward set. Awake
 * finds both child groups, collects each group's goods and asset slot widgets, sets their labels
 * and hooks their purchase buttons. _SetData takes an AglaiaPassProgress, reads that episode's
 * rows from GameDB, keeps only paid rewards, merges assets, sorts both lists and fills the slots
 * of both tiers. The bound progress is cached so the same episode is not rebuilt, and the purchase
 * buttons do nothing until it is set.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AcUIL_AglaiaPassBSPassPopup : AcUIPopup
{
    /// <summary>
    /// Slot widgets per tier; SetItemList replaces these lists through ref, so the initial empty
    /// lists only satisfy its null check.
    /// </summary>
    private List<AcUIL_AglaiaPassRewardItem> _goodsItemList = new List<AcUIL_AglaiaPassRewardItem> ();
    private List<AcUIL_AglaiaPassRewardItem> _assetItemList = new List<AcUIL_AglaiaPassRewardItem>();
    private List<AcUIL_AglaiaPassRewardItem> _premiumGoodsItemList = new List<AcUIL_AglaiaPassRewardItem>();
    private List<AcUIL_AglaiaPassRewardItem> _premiumAssetItemList = new List<AcUIL_AglaiaPassRewardItem>();

    /// <summary>
    /// Reward data built in _SetData and shared by both tiers.
    /// </summary>
    private List<BlackSurvival.Model.Goods> _goodsList = new List<BlackSurvival.Model.Goods>();
    private List<BlackSurvival.Model.Goods> _assetList = new List<BlackSurvival.Model.Goods>();

    /// <summary>
    /// Last bound progress; null until the first valid _SetData, which also disables both purchase
    /// buttons.
    /// </summary>
    private AglaiaPassProgress _bindProgress;

    private void Awake()
    {
        GameObject go = AcGameObject.FindChild(gameObject, "BSPass");

        SetItemList(go, ref _goodsItemList, ref _assetItemList);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_BSPass", "AGLAIAPASS_PURCHASE_BSPASS_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Shadow", "AGLAIAPASS_PURCHASE_BSPASS_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Desc_01", "AGLAIAPASS_PURCHASE_BSPASS_02");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Desc_02", "AGLAIAPASS_PURCHASE_BSPASS_GUIDE");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Desc_03", "AGLAIAPASS_PURCHASE_BSPASS_03");
        AcUIButton.EventClick(go, "Btn_Purchase", OnClickBsPassButton);

        go = AcGameObject.FindChild(gameObject, "BSPass+");
        SetItemList(go, ref _premiumGoodsItemList, ref _premiumAssetItemList);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_BSPass", "AGLAIAPASS_PURCHASE_BSPASS_PLUS_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Shadow", "AGLAIAPASS_PURCHASE_BSPASS_PLUS_01");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Desc_01", "AGLAIAPASS_PURCHASE_BSPASS_PLUS_02");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Desc_02", "AGLAIAPASS_PURCHASE_BSPASS_GUIDE");
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Desc_03", "AGLAIAPASS_PURCHASE_BSPASS_PLUS_03");
        AcUIButton.EventClick(go, "Btn_Purchase", OnClickPremiumBsPassButton);

        AcUIButton.EventClick(gameObject, "Btn_Close", Close);
    }

    /// <summary>
    /// Maps every child named "GoodsItem", then every child named "AssetItem", to its reward item
    /// component and calls StandaloneInit on each before any data is set.
    /// </summary>
    private void SetItemList(GameObject go, ref List<AcUIL_AglaiaPassRewardItem> goodsList, ref List<AcUIL_AglaiaPassRewardItem> assetList)
    {
        if(goodsList != null && assetList != null)
        {
            List<GameObject> childs = new List<GameObject>();
            AcGameObject.FindChilds(go, "GoodsItem", ref childs);
            goodsList = childs.ConvertAll((x) =>
            {
                return x.GetComponent<AcUIL_AglaiaPassRewardItem>();
            });
            goodsList.ForEach(x =>
            {
                x.StandaloneInit();
            });

            // Cleared so the asset search starts from an empty list rather than the goods
            // children.
            childs.Clear();
            AcGameObject.FindChilds(go, "AssetItem", ref childs);
            assetList = childs.ConvertAll((x) =>
            {
                return x.GetComponent<AcUIL_AglaiaPassRewardItem>();
            });
            assetList.ForEach(x =>
            {
                x.StandaloneInit();
            });
        }
    }

    protected override void _SetData(object data)
    {
        if (data is AglaiaPassProgress progress)
        {
            // Binding the same episode again returns early and leaves the filled slots as they
            // are; a new episode rebuilds everything.
            if (_bindProgress != null && _bindProgress.episode == progress.episode)
                return;

            List<AglaiaPassData> items = GameDB.aglaiaPass.GetEpisodeData(progress.episode);
            _goodsList.Clear();
            _assetList.Clear();
            // ASSET rewards are not added one by one but passed to MergeGoods with this
            // string-keyed dictionary; its values become the asset list.
            Dictionary<string, Goods> assetMergeDic = new Dictionary<string, Goods>();
            items.ForEach(x =>
            {
                // Free rows are skipped. A character skin is listed only when its skin data is
                // found and it has no Live2D; Live2D tickets and BGM are always listed; types not
                // named here are dropped.
                if (x.paid)
                {
                    switch (x.goods.goodsType)
                    {
                        case GoodsType.CHARACTER_SKIN:
                            CharacterSkinData skinData = GameDB.character.FindSkinData(x.goods.GetIntSubType());
                            if (skinData != null && !skinData.p_existLive2D)
                            {
                                _goodsList.Add(x.goods);
                            }
                            break;
                        case GoodsType.LIVE2D_SKIN_TICKET:
                        case GoodsType.BGM:
                            _goodsList.Add(x.goods);
                            break;
                        case GoodsType.ASSET:
                            AcSingleton<AcAglaiaPassManager>.Instance.MergeGoods(assetMergeDic, x.goods);
                            break;
                    }
                }
            });
            // Goods are sorted with GoodsType.NONE and assets with GoodsType.ASSET; both fields
            // are replaced by the sorted results.
            _goodsList = AcSingleton<AcAglaiaPassManager>.Instance.SortList(_goodsList, GoodsType.NONE);
            _assetList = AcSingleton<AcAglaiaPassManager>.Instance.SortList(assetMergeDic.ToList().ConvertAll(x => x.Value), GoodsType.ASSET);

            // The same two lists feed both tiers, so BSPass and BSPass+ display identical rewards.
            SetData(_goodsList, _goodsItemList);
            SetData(_goodsList, _premiumGoodsItemList);
            SetData(_assetList, _assetItemList);
            SetData(_assetList, _premiumAssetItemList);

            // Stored only after the slots are filled, so the early-return check above compares
            // against a fully built state.
            _bindProgress = progress;
        }
    }
    protected override void _Close()
    {

    }

    /// <summary>
    /// Fills slot i with reward i while slots remain and hides the rest. With 3 rewards and 5
    /// slots, slots 0 to 2 are shown and 3 to 4 hidden; with 6 rewards and 5 slots, the sixth
    /// reward is not shown.
    /// </summary>
    private void SetData(List<Goods> goodsList, List<AcUIL_AglaiaPassRewardItem> itemList)
    {
        for(int i = 0; i < goodsList.Count; ++i)
        {
            if(i < itemList.Count)
            {
                (string gridImageKey, UIAtlas gridUIAtlas, Texture gridTexture) = AcSingleton<AcAglaiaPassManager>.Instance.GetAglaiaPassRewardIcon(goodsList[i]);
                itemList[i].StandaloneSetData(new Tuple<string, UIAtlas, Texture, Goods>(gridImageKey, gridUIAtlas, gridTexture, goodsList[i]));
                itemList[i].gameObject.SetActive(true);
            }
        }
        if (goodsList.Count < itemList.Count)
        {
            for (int i = goodsList.Count; i < itemList.Count; ++i)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends the non-premium purchase (flag false) with its own text key and Close as the
    /// completion callback.
    /// </summary>
    private void OnClickBsPassButton()
    {
        if (_bindProgress != null)
        {
            AcSingleton<AcAglaiaPassManager>.Instance.PurchaseBsPass(_bindProgress, false, "AGLAIAPASS_SP_06_1_DESC", Close);
        }
    }

    /// <summary>
    /// Same as the basic purchase but with the premium flag set to true and the premium text key.
    /// </summary>
    private void OnClickPremiumBsPassButton()
    {
        if (_bindProgress != null)
        {
            AcSingleton<AcAglaiaPassManager>.Instance.PurchaseBsPass(_bindProgress, true, "AGLAIAPASS_SP_06_2_DESC", Close);
        }
    }
}
