/*
 * Builds a fixed tutorial character and starts the in-game screen with it. Start marks field 23 as
 * a warning field and fills a FieldCharacter from the first ability entry of character record 4.
 * That character gets an empty six-slot inventory, no equipment, seven weapon familiarity entries
 * and three perks. It is handed to the scenario player context, and the game and UI panels are
 * initialised in sequence. Update returns true on every call.
 */
using BlackSurvival.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{
    class IngameLoad : ScenarioMethod
    {
        public override string GetID()
        {
            return "ingameLoad";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public override void Start(JobContext context)
        {
            //시작 위치 지하1층
            var warningTypeList = Ingame.inst.game.GetWarningFieldTypes();
            // Field 23 also sets the background and the current map place further down, so
            // changing the start field means changing all three.
            warningTypeList.Add(23);
            Ingame.inst.game.SetFieldInfo(null, warningTypeList, null, 1);

            var inpo = new BlackSurvival.Model.MyInfoData();
            Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
            inpo.allInformations = new List<EnemyInfomation>();

            //플레이어 정보                               
            var myChar = new BlackSurvival.Model.FieldCharacter();
            myChar.characterAbility = new BlackSurvival.Model.CharacterAbility();

            var data = GameDB.character.Find(4);
            // Only the first ability entry, index 0, is used for every stat and familiarity below.
            var ability = data.ability[0];
            myChar.characterAbility = ability.CreateCharacterAbility();
            // Health starts full at the ability's inherent maximum, and the level is forced to 1.
            myChar.characterAbility.maxHealth = myChar.characterAbility.inherentMaxHealth;
            myChar.potentialSkillId = 0;
            myChar.characterAbility.level = 1;
            // Offence and defence are written both to the character and to its ability object (see
            // the matching lines below).
            myChar.CharacterOffence = ability.offence;
            myChar.CharacterDefence = ability.defence;
            myChar.activeCharacterSkinType = data.defaultSkinCode;
            // A class of 4 matches the character record looked up above.
            myChar.userNickname = AcSingleton<AcPlayerInfo>.Instance.p_user.nickname; myChar.characterClass = 4;
            myChar.userNickname = AcSingleton<AcPlayerInfo>.Instance.p_user.nickname;
            myChar.characterGrade = CharacterGrade.ONE_STAR;
            myChar.characterStance = CharacterStance.BATTLE;
            myChar.characterHealthStatus = HealthStatus.NORMAL;
            myChar.inventory = new Inventory();
            // This capacity of 6 also sizes the inventory UI when initInventoryItems is called
            // later.
            myChar.inventory.capacity = 6;
            myChar.inventory.FieldItems = new List<FieldItem>();
            myChar.woundTypes = new List<WoundType>();
            myChar.characterAbility.offence = ability.offence;
            myChar.characterAbility.defence = ability.defence;

            myChar.equipments = new Equipments();
            // Equipment starts as an empty dictionary, so the character has nothing equipped.
            myChar.equipments.equips = new Dictionary<int, FieldItem>();

            //무기 숙련도
            myChar.weaponVeteranGrades = new List<FamiliarityStatus>();
            // Each of the seven weapon types gets its base familiarity from the ability and an
            // added familiarity of 0.
            var gun = new FamiliarityStatus();
            gun.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.GUN;
            gun.baseFamiliarity = ability.gunFamiliarity;
            gun.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(gun);

            var blade = new FamiliarityStatus();
            blade.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.BLADE;
            blade.baseFamiliarity = ability.bladeFamiliarity;
            blade.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(blade);

            var throwW = new FamiliarityStatus();
            throwW.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.THROW;
            throwW.baseFamiliarity = ability.throwFamiliarity;
            throwW.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(throwW);

            var punch = new FamiliarityStatus();
            punch.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.PUNCH;
            punch.baseFamiliarity = ability.punchFamiliarity;
            punch.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(punch);

            var bow = new FamiliarityStatus();
            bow.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.BOW;
            bow.baseFamiliarity = ability.bowFamiliarity;
            bow.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(bow);

            var blunt = new FamiliarityStatus();
            blunt.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.BLUNT;
            blunt.baseFamiliarity = ability.bluntFamiliarity;
            blunt.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(blunt);

            var stab = new FamiliarityStatus();
            stab.weaponType = BlackSurvival.Model.AcE_WEAPON_TYPE.STAB;
            stab.baseFamiliarity = ability.stabFamiliarity;
            stab.addFamiliarity = 0;
            myChar.weaponVeteranGrades.Add(stab);

            myChar.perkIdList = new List<int>();
            // The three perk ids are fixed for the tutorial character.
            myChar.perkIdList.Add(10001);
            myChar.perkIdList.Add(10101);
            myChar.perkIdList.Add(10201);
            inpo.fieldCharacter = myChar;
            // The punch familiarity shown in the UI is set to 70 directly, separately from the
            // value stored on the character.
            Ingame_Panel<Ingame_Basic>.inst.SetFamiliarity(BlackSurvival.Model.AcE_WEAPON_TYPE.PUNCH, 70);
            ((ScenarioPlayerContext)Ingame.inst.player).SetFieldCharacter(inpo.fieldCharacter);

            MonoBehaviourInstance<BackGroundMapEffect>.Instance.ChangeBackGround(23);
            Ingame_Panel<Ingame_Basic>.inst.SetCurMapPlace(23);
            Ingame_Panel<Ingame_Basic>.inst.initInventoryItems(inpo.fieldCharacter.inventory.capacity);
            // Ingame.Update receives the assembled data before Init is called.
            Ingame.inst.Update(inpo);
            Ingame.inst.Init();

            // The basic panel is given the same character object that the player context received.
            Ingame_Panel<Ingame_Basic>.inst.InitFieldCharacter(inpo.fieldCharacter);
            // The popups and panels arranged here are set before StartGame is called.
            SetQuestUI();
            Ingame_Panel<Ingame_Basic>.inst.StartGame(false);

            IngamePanelManager.Instance.openAllStaticPanel();
            MonoBehaviourInstance<PanelStatusIcon>.inst.InitSkillContext();
            // The experience bar starts at 0 percent.
            Ingame_Panel<Ingame_Basic>.inst.SetExpPercent(0, false);

            // The search manager is made ready as the last step of loading.
            MonoBehaviourInstance<SearchManager>.inst.Ready();

        }
        public override bool Update(JobContext context)
        {
            return true;
        }

        /*
        불필요한 UI 설정
        */
        void SetQuestUI()
        {
            // The basic panel is activated before its own methods and the other panels are used.
            if (!Ingame_Panel<Ingame_Basic>.inst.gameObject.activeSelf)
            {
                Ingame_Panel<Ingame_Basic>.inst.gameObject.SetActive(true);
            }

            // All popups are closed first, then the blood, effect and enemy-info panels are
            // opened.
            IngamePanelManager.Instance.closeAllPopupPanel();
            Ingame_Panel<BloodEffect>.inst.open();
            Ingame_Panel<EffectManager>.inst.open();
            Ingame_Panel<Ingame_EnemyInfo>.inst.open();
            Ingame_Panel<Ingame_MakeItem>.inst.ScrollActive(true);

            // The navigator and info command panel are made fully opaque, and the fake timer is
            // stopped.
            Ingame_Panel<Ingame_Basic>.inst.SetAlphaNavigator(1);
            Ingame_Panel<Ingame_Basic>.inst.SetAlphaInfoCommandPanel(1);
            Ingame_Panel<Ingame_Basic>.inst.StopFakeTimer();
            Ingame_Panel<Ingame_Basic>.inst.SetGrayScaleAliveBtn(true);

        }
    }
}
