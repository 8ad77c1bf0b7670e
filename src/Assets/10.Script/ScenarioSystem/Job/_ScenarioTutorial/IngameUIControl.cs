/*
 * Turns individual tutorial UI elements on or off, and shows or hides them, on command from the
 * scenario. The constructor finds every element once by hierarchy path, so these panels must
 * already exist when the method object is created. In scenario mode it also reshapes the field
 * command buttons according to the id of the first scenario entry. When no Ingame_Socket instance
 * exists, it greys out the two place-move buttons and disables their colliders. Start dispatches
 * on the "target" value. Most targets read "enable" as "true" or "false", and any other value is
 * logged as an error. Update returns true on every call.
 */
using System;
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{
    class IngameUIControl : ScenarioMethod
    {
        /// <summary>
        /// Both slots are filled only when Ingame_Socket.Instance is null; otherwise the array
        /// stays empty.
        /// </summary>
        UISprite[] makeItemPlaceBtn = new UISprite[2];
        UISprite fieldBtn1;
        UISprite fieldBtn2;
        UISprite fieldBtn3;
        UISprite itemInfoBtn1;
        UISprite itemInfoBtn2;
        UISprite itemInfoBtn3;
        UISprite potentialBtn;
        /// <summary>
        /// This is the only SkillButton reference, and no target in Start uses it.
        /// </summary>
        SkillButton combatSkillBtn;
        UISprite runBtn;
        UISprite giveUpInfo;
        UIWidget chatBtn_widget;
        UIWidget aliveBtn_widget;
        UIWidget emoji_widget;
        UISprite navigatorOpenBtn;
        UISprite navigatorOpenBtnBg;
        UISprite makeItemTargetBtn;
        UIWidget fieldCommand;
        UIPanel panelStatusIcon;

        /// <summary>
        /// Every lookup is a path under a panel's transform, so renaming a child object in the
        /// hierarchy breaks the matching target.
        /// </summary>
        public IngameUIControl()
        {
            combatSkillBtn = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<SkillButton>("CombatCommand/Skill");
            runBtn = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UISprite>("CombatCommand/Button_03");
            fieldBtn1 = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UISprite>("FieldCommand/Button_01");
            fieldBtn2 = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UISprite>("FieldCommand/Button_02");
            fieldBtn3 = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UISprite>("FieldCommand/Button_03");
            // The button reshaping applies only in SCENARIO play mode.
            if (AcSingleton<AcPlayerInfo>.Instance.p_PlayMode == PlayMode.SCENARIO)
            {
                // When the first scenario entry is "10101", the whole Buttons group is hidden. For
                // any other scenario, only the quick button and the separator line are hidden, and
                // the group is narrowed.
                if (ScenarioLoader.Instance.GetScenarioData()[0].id.Equals("10101"))
                {
                    Ingame_Panel<Ingame_Basic>.inst.transform.Find("FieldCommand/Buttons").gameObject.SetActive(false);
                }
                else
                {
                    Ingame_Panel<Ingame_Basic>.inst.transform.Find("FieldCommand/Buttons/Button_Quick").gameObject.SetActive(false);
                    Ingame_Panel<Ingame_Basic>.inst.transform.Find("FieldCommand/Buttons/Sprite_Line").gameObject.SetActive(false);
                    var rememberBtnWidget = Ingame_Panel<Ingame_Basic>.inst.transform.Find("FieldCommand/Buttons/Button_Remember").GetComponent<UIWidget>();
                    // With their anchor targets cleared, these widgets no longer follow their
                    // anchors, so the manual size set below is kept.
                    rememberBtnWidget.leftAnchor.target = null;
                    rememberBtnWidget.rightAnchor.target = null;
                    rememberBtnWidget.topAnchor.target = null;
                    rememberBtnWidget.bottomAnchor.target = null;
                    var buttons = Ingame_Panel<Ingame_Basic>.inst.transform.Find("FieldCommand/Buttons").GetComponent<UIWidget>();
                    // The width is halved with integer division; for example, 301 becomes 150. The
                    // height is unchanged.
                    buttons.SetDimensions(buttons.width / 2, buttons.height);
                    buttons.leftAnchor.target = null;
                    buttons.rightAnchor.target = null;
                    buttons.topAnchor.target = null;
                    buttons.bottomAnchor.target = null;
                }
            }
            potentialBtn = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UISprite>("FieldCommand/Potential/PotentialBtn");
            fieldCommand = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UIWidget>("FieldCommand");
            panelStatusIcon = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UIPanel>("PanelStatusIcon");

            //itemInfoPopup
            itemInfoBtn1 = Ingame_Panel<Ingame_ItemPopup>.inst.transform.FindComponent<UISprite>("ItemFrameBasic/Btn_01");
            itemInfoBtn2 = Ingame_Panel<Ingame_ItemPopup>.inst.transform.FindComponent<UISprite>("ItemFrameBasic/Btn_02");
            itemInfoBtn3 = Ingame_Panel<Ingame_ItemPopup>.inst.transform.FindComponent<UISprite>("ItemFrameBasic/Btn_03");

            navigatorOpenBtn = MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform.FindComponent<UISprite>("target/btn_select");
            // The background sprite is a child of the open button, and the "navigatorOpenBtn"
            // target toggles both of them together.
            navigatorOpenBtnBg = navigatorOpenBtn.transform.FindComponent<UISprite>("btn_select_bg");

            makeItemTargetBtn = Ingame_Panel<Ingame_MakeItem>.inst.transform.FindComponent<UISprite>("MakeParent/CurrentItem/Btn_Target");

            giveUpInfo = Ingame_Panel<Ingame_CharInfo>.inst.transform.FindComponent<UISprite>("Info/Btn_GiveUp");

            chatBtn_widget = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UIWidget>("InfoCommand/Buttons/Btn_Chat");
            aliveBtn_widget = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UIWidget>("InfoCommand/Buttons/Btn_Alive");
            emoji_widget = Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<UIWidget>("InfoCommand/Buttons/Emoji/Btn_Emoji");

            // With no socket instance, both place-move buttons are greyed and their colliders
            // disabled when the object is constructed. No target in Start re-enables them.
            if (Ingame_Socket.Instance == null)
            {
                makeItemPlaceBtn[0] = Ingame_Panel<Ingame_MakeItem>.inst.transform.FindComponent<UISprite>("MakeParent/DropInfo/Place_1/Btn_Move");
                makeItemPlaceBtn[1] = Ingame_Panel<Ingame_MakeItem>.inst.transform.FindComponent<UISprite>("MakeParent/DropInfo/Place_2/Btn_Move");

                makeItemPlaceBtn[0].GrayScale(true);
                makeItemPlaceBtn[1].GrayScale(true);
                makeItemPlaceBtn[0].GetComponent<BoxCollider2D>().enabled = false;
                makeItemPlaceBtn[1].GetComponent<BoxCollider2D>().enabled = false;

            }
        }

        public override string GetID()
        {
            return "ingameUIControl";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public override void Start(JobContext context)
        {
            // The target name chooses which cached element, or which action, the "enable" value
            // applies to.
            string target = context.GetValue("target");
            switch (target)
            {
                case "runBtn": ProcessUISprite(context, runBtn); break;
                case "fieldBtn1": ProcessUISprite(context, fieldBtn1); break;
                case "fieldBtn2": ProcessUISprite(context, fieldBtn2); break;
                case "fieldBtn3": ProcessUISprite(context, fieldBtn3); break;
                case "emoji": ProcessUIWidget(context, emoji_widget); break;
                case "itemInfoBtn1": ProcessUISprite(context, itemInfoBtn1); break;
                case "itemInfoBtn2": ProcessUISprite(context, itemInfoBtn2); break;
                case "itemInfoBtn3": ProcessUISprite(context, itemInfoBtn3); break;
                case "giveUpInfo": ProcessUISprite(context, giveUpInfo); break;
                case "chatBtn": ProcessUIWidget(context, chatBtn_widget); break;
                case "aliveBtn": ProcessUIWidget(context, aliveBtn_widget); break;
                // The button and its background receive the same "enable" value.
                case "navigatorOpenBtn": ProcessUISprite(context, navigatorOpenBtn); ProcessUISprite(context, navigatorOpenBtnBg); break;
                // The sprite is greyed and its collider toggled, then it is also made fully
                // visible or invisible. An invalid "enable" value is logged by ProcessUISprite and
                // leaves the alpha unchanged.
                case "makeItemTargetBtn": ProcessUISprite(context, makeItemTargetBtn);
                    switch (context.GetValue("enable"))
                    {
                        case "true": makeItemTargetBtn.alpha = 1; break;
                        case "false": makeItemTargetBtn.alpha = 0; break;
                    }
                    break;
                case "invenRotate":
                    switch (context.GetValue("enable"))
                    {
                        // Only "true" or "false" changes the rotation state; other values are
                        // logged.
                        case "true": MonoBehaviourInstance<InventoryRotate>.inst.SetRotateStatus(true); break;
                        case "false": MonoBehaviourInstance<InventoryRotate>.inst.SetRotateStatus(false); break;
                        default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
                    }
                    break;
                case "invenSlot":
                    // "slot" is read as an int and passed directly as the inventory position.
                    MonoBehaviourInstance<InventoryRotate>.inst.SetInventoryPosition(context.GetValue<int>("slot"));
                    break;
                case "closePopup":
                    // Closes the main collider and then the navigator target list found at
                    // "TreetNavigator/select" under the basic panel.
                    MonoBehaviourInstance<Ingame_MainCollider>.Instance.Close();
                    Ingame_Panel<Ingame_Basic>.inst.transform.FindComponent<NavigatorTargetList>("TreetNavigator/select").OnClckClose();
                    break;
                case "fakeDeadNoti":
                    // Shows an ANYONE_DIE event effect built from the int "value" and the literal
                    // "???".
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.ANYONE_DIE, context.GetValue<int>("value"), "???", 0, 0, false);
                    break;
                case "noiseSound":
                    Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.SCREAM);
                    break;
                case "invenVisible":
                    switch (context.GetValue("enable"))
                    {
                        // This sets only the inventory widget's alpha; its colliders are not
                        // touched.
                        case "true": MonoBehaviourInstance<InventoryRotate>.inst.GetComponent<UIWidget>().alpha = 1; break;
                        case "false": MonoBehaviourInstance<InventoryRotate>.inst.GetComponent<UIWidget>().alpha = 0; break;
                        default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
                    }
                    break;
                case "naviVisible":
                    switch (context.GetValue("enable"))
                    {
                        // The navigator fades to alpha 1 or 0 over 0.3.
                        case "true": EffectControl.Play_Alpha(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.gameObject, 0.3f, 1); break;
                        case "false": EffectControl.Play_Alpha(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.gameObject, 0.3f, 0); break;
                        default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
                    }
                    break;
                case "fieldBtnVisible":
                    switch (context.GetValue("enable"))
                    {
                        case "true":
                            // The field command widget and the status icon panel fade together
                            // over 0.3.
                            EffectControl.Play_Alpha(fieldCommand.gameObject, 0.3f, 1);
                            EffectControl.Play_Alpha(panelStatusIcon.gameObject, 0.3f, 1);
                            break;
                        case "false":
                            EffectControl.Play_Alpha(fieldCommand.gameObject, 0.3f, 0);
                            EffectControl.Play_Alpha(panelStatusIcon.gameObject, 0.3f, 0);
                            break;
                        default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
                    }
                    break;
                case "bloodEffect":
                    // The "health" string is upper-cased and then parsed, so "normal" becomes
                    // HealthStatus.NORMAL. A name with no matching member makes Enum.Parse throw.
                    Ingame_Panel<BloodEffect>.inst.SetStatus((BlackSurvival.Model.HealthStatus)Enum.Parse(typeof(BlackSurvival.Model.HealthStatus), context.GetValue("health").ToUpper()));
                    break;
                case "potentialBtnVisible":
                    switch (context.GetValue("enable"))
                    {
                        case "true":
                            // Both the alpha and the active state are set, so the button is fully
                            // shown or fully hidden.
                            potentialBtn.gameObject.GetComponent<UIWidget>().alpha = 1;
                            potentialBtn.gameObject.SetActive(true);
                            break;
                        case "false":
                            potentialBtn.gameObject.GetComponent<UIWidget>().alpha = 0;
                            potentialBtn.gameObject.SetActive(false);
                            break;
                        default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
                    }
                    break;
                // This target is accepted and does nothing, so it avoids the unknown-target error
                // below.
                case "rememberBtn":
                    break;
                // An unknown target is logged, and no UI change is made.
                default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 target {0}", context.GetValue("target")); break;
            }

        }
        /// <summary>
        /// Grey scale is the inverse of "enable": "true" removes the grey and enables the collider,
        /// "false" greys the sprite and disables it. The collider is toggled only if the sprite has
        /// one.
        /// </summary>
        void ProcessUISprite(JobContext context, UISprite sprite)
        {

            switch (context.GetValue("enable"))
            {
                case "true":
                    sprite.GrayScale(false);
                    BoxCollider2D collider = sprite.GetComponent<BoxCollider2D>();
                    if (collider)
                        collider.enabled = true;
                    break;
                case "false":
                    sprite.GrayScale(true);
                    BoxCollider2D collider2 = sprite.GetComponent<BoxCollider2D>();
                    if (collider2)
                        collider2.enabled = false;
                    break;
                default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
            }
        }

        /// <summary>
        /// This changes only whether the widget's collider takes input; the widget's look is left
        /// unchanged. A widget without a collider is left as it is.
        /// </summary>
        void ProcessUIWidget(JobContext context, UIWidget widget)
        {
            BoxCollider2D collider = widget.GetComponent<BoxCollider2D>();
            switch (context.GetValue("enable"))
            {
                case "true":
                    if (collider)
                        collider.enabled = true;
                    break;
                case "false":
                    if (collider)
                        collider.enabled = false;
                    break;
                default: AcLogger.LogError("[IngameUIContext] 적합하지 않은 enable {0}", context.GetValue("enable")); break;
            }
        }


        public override bool Update(JobContext context)
        {
            return true;
        }
    }
}
