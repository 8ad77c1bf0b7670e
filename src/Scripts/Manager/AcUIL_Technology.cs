/*
 * Switches the technology screen between four parts and maps each part to the name of its tab
 * button. Every tab click goes back through the UI manager's ChangeScene with that part.
 * _ChangeScene then shows the two roulette tabs only while their schedules are open, marks just
 * the current part's tab as selected, and toggles the red dot on the bear point tab.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// UIL_Technology 화면. 시즌/아글라이아 룰렛, 마일리지 상점, 곰 포인트 룰렛 탭을 바꿔 가며 보여준다.
/// 열려 있는 룰렛의 탭만 보이고, 오늘의 무료 곰 포인트 룰렛이 남았으면 그 탭에 레드닷을 띄운다.
/// </summary>
public class AcUIL_Technology : AcUIScene
{
    /// <summary>
    /// The keys must cover the parts registered in _Awake, since _ChangeScene looks up the season,
    /// Aglaia and bear point entries by key.
    /// </summary>
    private readonly Dictionary<AcE_UI_PART, string> _tabs = new Dictionary<AcE_UI_PART, string>
    {
        { AcE_UI_PART.L_Technology_Season, "BTN_Season" },
        { AcE_UI_PART.L_Technology_Aglaia, "BTN_Aglaia" },
        { AcE_UI_PART.L_Technology_Mileage, "BTN_Mileage" },
        { AcE_UI_PART.L_Technology_BearPoint, "BTN_BearPoint" },
    };

    public override void _Awake()
    {
        FindPart<AcUIL_TechnologyPart_Roulette>(AcE_UI_PART.L_Technology_Season, "Part_Season");
        FindPart<AcUIL_TechnologyPart_Roulette>(AcE_UI_PART.L_Technology_Aglaia, "Part_Aglaia");
        FindPart<AcUIL_TechnologyPart_Mileage>(AcE_UI_PART.L_Technology_Mileage, "Part_Mileage");
        FindPart<AcUIL_TechnologyPart_BearPoint>(AcE_UI_PART.L_Technology_BearPoint, "Part_BearPoint");
        foreach (var tab in _tabs)
        {
            // Copied into a local so each click closure captures its own part.
            AcE_UI_PART part = tab.Key;
            AcUIButton.EventClick(gameObject, tab.Value, () => AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Technology, part), AcE_SOUND_FX_TYPE.UI_BTN);
        }
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        AcGameObject.FindChild(gameObject, _tabs[AcE_UI_PART.L_Technology_Season]).SetActive(GameDB.product.CheckSchedule(AcE_ROULETTE_TYPE.SEASON_ROULETTE));
        AcGameObject.FindChild(gameObject, _tabs[AcE_UI_PART.L_Technology_Aglaia]).SetActive(GameDB.product.CheckSchedule(AcE_ROULETTE_TYPE.AGLAIA_ROULETTE));
        foreach (var tab in _tabs)
            AcGameObject.FindChild(AcGameObject.FindChild(gameObject, tab.Value), "Selected").SetActive(tab.Key == partType);
        AcGameObject.FindChild(AcGameObject.FindChild(gameObject, _tabs[AcE_UI_PART.L_Technology_BearPoint]), "Sprite_RedDot").SetActive(AcRedDotChecker.IsNeed_Technology_BearPointTab());
    }
}
