/*
 * Fills and shows the final result panel. A single result goes to the "One" layout, and several go
 * to the slots of the "Eleven" layout. Init finds both layouts once, and Reset hides both before
 * either is filled. Duplicated goods also get a credit reward display with their bonus rate.
 * ShowResult stops sound effects and shows the panel; CloseGacha switches the UI scene to the
 * technology season part.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GachaResult : MonoBehaviour
{
    private Transform one;
    private Transform eleven;
    private GachaResultItem oneResult;
    private List<GachaResultItem> elevenResult;

    public void Init()
    {
        if (one == null)
        {
            one = AcGameObject.FindComponent<Transform>(transform, "One");
            oneResult = one.GetComponentInChildren<GachaResultItem>();
        }

        if (eleven == null)
        {
            eleven = AcGameObject.FindComponent<Transform>(transform, "Eleven");
            elevenResult = new List<GachaResultItem>(eleven.GetComponentsInChildren<GachaResultItem>());
        }
    }

    public void ShowResult()
    {
        AcSingleton<AcSoundManager>.Instance.StopFx();
        gameObject.SetActive(true);
    }

    public void SetResult(List<BlackSurvival.Model.ProvideResult> provideResults)
    {
        if (provideResults == null || provideResults.Count <= 0)
        {
            AcLogger.LogError("Empty goodList");
            return;
        }
        // Exactly one result uses the One layout; two or more use Eleven.
        if (provideResults.Count == 1)
        {
            SetSigleProduct(provideResults[0]);
        }
        else
        {
            SetMultipleProduct(provideResults);
        }
    }

    private void SetSigleProduct(BlackSurvival.Model.ProvideResult provideResult)
    {
        Reset();
        oneResult.SetGoods(provideResult.rouletteGoods);
        // Only duplicated goods get the credit reward display.
        if (provideResult.isDuplication)
        {
            oneResult.SetCreditReward(true, provideResult.creditBonusRate);
        }
        one.gameObject.SetActive(true);
    }

    private void SetMultipleProduct(List<BlackSurvival.Model.ProvideResult> provideResults)
    {
        Reset();
        // Clears every slot first so slots unused in this run show no earlier goods.
        elevenResult.ForEach(x => x.Reset());
        // Fills from the last index down, with result i going to slot i and the start index capped
        // at 11; for example, 11 results fill slots 10 down to 0.
        for (int i = UnityEngine.Mathf.Min(provideResults.Count - 1, 11); i >= 0; i--)
        {
            elevenResult[i].SetGoods(provideResults[i].rouletteGoods);
            if (provideResults[i].isDuplication)
            {
                elevenResult[i].SetCreditReward(true, provideResults[i].creditBonusRate);
            }
        }
        eleven.gameObject.SetActive(true);
    }

    private void Reset()
    {
        Init();
        one.gameObject.SetActive(false);
        eleven.gameObject.SetActive(false);
    }

    public void CloseGacha()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Technology, AcE_UI_PART.L_Technology_Season);
    }
}
