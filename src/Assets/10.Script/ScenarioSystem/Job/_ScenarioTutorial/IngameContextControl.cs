/*
 * Carries out a single tutorial command chosen by the context's "type" value. Depending on that
 * value, it adds a field to the restricted or warning list, pages the tree navigator to an item,
 * gives the player an item, or overrides the player's offence and defence. Start does all the work
 * in one call, and Update returns true on every call. Values arrive from the JobContext as strings
 * and are converted to int or float where needed.
 */
using BlackSurvival.Model;
using System;
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{
    class IngameContextControl : ScenarioMethod
    {
        public override string GetID()
        {
            return "ingameContextControl";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public override void Start(JobContext context)
        {
            // An unrecognised type matches no case, so nothing happens and nothing is logged.
            switch (context.GetValue("type"))
            {
                case "fieldRestricted":
                    var restirctTypeList = Ingame.inst.game.GetRestrictedFieldTypes();
                    // The value "cur" is written back into the context as the player's current
                    // field type before the int read. For example, with the player in field 7,
                    // "num" becomes "7", and 7 is the field added to the list.
                    if (context.GetValue("num") == "cur") context.SetValue("num", Ingame.inst.player.currentFieldType.ToString());
                    restirctTypeList.Add(context.GetValue<int>("num"));
                    // Only the restricted list is passed; the other two list arguments are null.
                    Ingame.inst.game.SetFieldInfo(restirctTypeList, null, null, 1);
                    break;
                case "fieldWill":
                    var warningTypeList = Ingame.inst.game.GetWarningFieldTypes();
                    if (context.GetValue("num") == "cur") context.SetValue("num", Ingame.inst.player.currentFieldType.ToString());
                    warningTypeList.Add(context.GetValue<int>("num"));
                    Ingame.inst.game.SetFieldInfo(null, warningTypeList, null, 1);
                    // This runs after the warning list has been updated, so if "cur" added the
                    // player's own field, IsInWarningField sees it and the alert turns on. The
                    // null check lets the step run when the effect panel is absent.
                    if (Ingame_Panel<EffectManager>.inst != null) {
                        Ingame_Panel<EffectManager>.inst.SetRestrictionAlert(Ingame.inst.player.IsInWarningField(), false);
                    }
                    break;
                case "navigator":
                    var nav = MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform.FindComponent<NavigatorTargetList>("select");
                    // This block runs only when "itemCode" is present. Convert.ToInt32 throws if
                    // the value is not numeric.
                    if (context.GetValue("itemCode") != null)
                    {
                        int item = Convert.ToInt32(context.GetValue("itemCode"));
                        int itemIndex = nav.SetItemPage(item);
                        // The page index returned by SetItemPage is stored as the scenario switch
                        // "index", where later steps can read it.
                        MonoBehaviourInstance<ScenarioManager>.inst.SetSwitch("index", itemIndex.ToString());
                    }
                    break;
                case "takeItem":
                    var pInfo = new BlackSurvival.Model.FieldItem();
                    pInfo.item = context.GetValue<int>("itemCode");
                    pInfo.quantity = context.GetValue<int>("quantity");
                    ((ScenarioPlayerContext)Ingame.inst.player).AddItem(pInfo);
                    // The inventory scrolls to the slot that holds the item just added.
                    MonoBehaviourInstance<InventoryRotate>.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(pInfo.item));
                    break;
                // The context keys here are "offence" and "deffence", spelled exactly as written.
                case "characterUpdate":
                    ((ScenarioPlayerContext)Ingame.inst.player).UpdateBattleAbility(context.GetValue<float>("offence"), context.GetValue<float>("deffence"));
                    break;
                // Sets offence alone, from the single key "value"; defence is left unchanged.
                case "characterUpdateOffence": //단일
                    ((ScenarioPlayerContext)Ingame.inst.player).UpdateBattleAbilityOffence(context.GetValue<float>("value"));
                    break;
                // Sets defence alone, from the single key "value"; offence is left unchanged.
                case "characterUpdateDefence": //단일
                    ((ScenarioPlayerContext)Ingame.inst.player).UpdateBattleAbilityDefence(context.GetValue<float>("value"));
                    break;

            }
        }

        public override bool Update(JobContext context)
        {
            return true;
        }
    }
}
