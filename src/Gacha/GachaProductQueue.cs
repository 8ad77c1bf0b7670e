/*
 * Queues gacha results and shows them one by one. PlayGacha wraps each result in GachaProductInfo,
 * which picks an animator trigger from the goods grade, and opens the first product only if no run
 * is active. Each product's name, image and optional border go to GachaShowEffect, and its trigger
 * is set on the animator. The state is Busy while a reveal plays and becomes Idle when
 * onOpenFinished fires. OnClick then opens the next product, or skips the current reveal while
 * Busy. When the queue is empty, the state returns to Init and onGachaFinished fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaProductQueue : MonoBehaviour
{
    #region Gacha Effect Name
    private const string GACHA_BLUE = "gacha_blue";
    private const string GACHA_PURPLE = "gacha_purple";
    private const string GACHA_GOLD = "gacha_gold";
    private const string GACHA_PURPLE_FAKE = "gacha_purple_fake";
    private const string GACHA_GOLD_FAKE = "gacha_gold_fake";
    #endregion

    /// <summary>
    /// Pairs one result's goods with an effect trigger chosen once, when it is constructed.
    /// </summary>
    private class GachaProductInfo
    {
        /// <summary>
        /// Static, so every instance shares one Random.
        /// </summary>
        private static System.Random rand = new System.Random();

        public GachaProductInfo(RouletteGoods goods)
        {
            this.goods = goods;
            switch (goods.rouletteGoodsGrade.grade)
            {
                case "SS":
                case "S":
                    // Next(0, 2) returns 0 or 1, so SS and S goods get either the fake gold or the
                    // real gold trigger with about even odds.
                    if (rand.Next(0, 2) > 0)
                    {
                        this.effect = GACHA_GOLD_FAKE;
                    }
                    else
                    {
                        this.effect = GACHA_GOLD;
                    }
                    break;
                case "A":
                    this.effect = GACHA_PURPLE;
                    break;
                // Any grade other than SS, S or A, including unknown ones, uses blue.
                default:
                    this.effect = GACHA_BLUE;
                    break;
            }
        }

        public string GetEffectTrigger()
        {
            return effect;
        }

        public RouletteGoods GetGoods()
        {
            return goods;
        }
        private string effect;
        private RouletteGoods goods;
    }

    private Queue<GachaProductInfo> gachaProductQueue = new Queue<GachaProductInfo>();
    private GachaProductInfo currentGacha;

    private Animator animator;
    private GachaShowEffect gachaShowEffect;

    // 가챠 상태 확인 변수
    private enum State
    {
        Init, Idle, Busy
    }
    /// <summary>
    /// Init means no run or a finished run, Idle means a reveal is done and waiting for a click,
    /// and Busy means a reveal is playing.
    /// </summary>
    private State state = State.Init;
    public Action onGachaFinished;

    protected void Awake()
    {
        Init();
    }

    protected void Init()
    {
        if (animator == null)
        {
            animator = NGUITools.FindInParents<Animator>(transform);
        }
        if (gachaShowEffect == null)
        {
            gachaShowEffect = AcGameObject.FindComponent<GachaShowEffect>(transform, "Main_Panel/Texture_White");
            // Assigned only when the effect is first found, and it replaces any earlier
            // onOpenFinished.
            gachaShowEffect.onOpenFinished = () =>
            {
                // 종료되면 Idle로 변경
                state = State.Idle;
            };
        }
    }

    /// <summary>
    /// 갸차 패널 닫기 버튼시
    /// </summary>
    public void Clear()
    {
        // Returning to Init lets the next PlayGacha open a product at once; a reveal already
        // playing is not stopped here.
        state = State.Init;
        gachaProductQueue.Clear();
    }

    /// <summary>
    /// 가챠 상품 열기
    /// </summary>
    /// <param name="provideResults">제공 데이터</param>
    public void PlayGacha(List<BlackSurvival.Model.ProvideResult> provideResults)
    {
        if (provideResults == null || provideResults.Count <= 0)
        {
            AcLogger.LogError("goodList is null or empty");
            return;
        }
        Init();
        // New results are appended after any still queued.
        provideResults.ForEach(x => gachaProductQueue.Enqueue(new GachaProductInfo(x.rouletteGoods)));

        // While Idle or Busy, new results wait in the queue for clicks.
        if (state == State.Init)
        {
            OpenNextProduct();
        }
    }

    public void OnClick()
    {
        if (state == State.Idle)
        {
            OpenNextProduct();
        }
        else if (state == State.Busy)
        {
            // After a skip the state goes straight to Idle, so the next click opens the next
            // product.
            gachaShowEffect.Skip();
            state = State.Idle;
        }
    }

    #region private
    private void OpenNextProduct()
    {
        if (LoadNextProductInfo())
        {
            // The flip plays only when moving on from a finished product, not for the first one
            // opened from Init.
            if (state == State.Idle)
            {
                animator.Play("Gacha_Flip");
            }
            state = State.Busy;
        }
        else
        {
            // An empty queue ends the run.
            FinishGacha();
        }
    }

    private bool LoadNextProductInfo()
    {
        if (gachaProductQueue.Count > 0)
        {
            var productInfo = gachaProductQueue.Dequeue();
            gachaShowEffect.SetProductName(productInfo.GetGoods().GetName(), productInfo.GetGoods().rouletteGoodsGrade.GetLabelColor());
            if (productInfo.GetGoods().goodsType == BlackSurvival.Model.GoodsType.BACKGROUND)
            {
                var resource = productInfo.GetGoods().ResourceMeta<BlackSurvival.Resource.AcThumbnailGoodsResource>();
                gachaShowEffect.SetProductImage(resource.GetThumTexture());
            }
            else
            {
                var resource = productInfo.GetGoods().ResourceMeta();
                // Goods other than backgrounds use GetTexture with an empty string.
                gachaShowEffect.SetProductImage(resource.GetTexture(""));
            }

            var goodsType = productInfo.GetGoods().goodsType;
            if (goodsType == BlackSurvival.Model.GoodsType.BACKGROUND)
            {
                // Must follow SetProductImage because the border is sized from the image just set.
                gachaShowEffect.MakeBorder();
            }

            // Hides both textures and stops any earlier reveal before the new trigger is set.
            gachaShowEffect.Reset();
            SetTrigger(productInfo.GetEffectTrigger());
            return true;
        }
        return false;
    }

    private void FinishGacha()
    {
        state = State.Init;
        if (onGachaFinished != null)
        {
            onGachaFinished();
        }
    }

    /// <summary>
    /// 가챠 애니메이션 재생
    /// </summary>
    private void SetTrigger(string trigger)
    {
        // Resetting the three trigger names first drops any earlier trigger the animator has not
        // consumed yet.
        animator.ResetTrigger(GACHA_BLUE);
        animator.ResetTrigger(GACHA_PURPLE);
        animator.ResetTrigger(GACHA_GOLD);
        animator.SetTrigger(trigger);
    }
    #endregion
}
