/*
 * Fills and animates the side panel that describes a targeted enemy player or monster: its name,
 * level, attack type and rank, health bar, wounds and six item slots. SetupEnemy or SetupMonster
 * writes the data. AppearUI slides the background in. DisappearUI slides the whole panel out and
 * clears the slots once the tween ends. PlayDamageEffect first shows the health before the hit.
 * After a delay it drops the green bar and drains a red bar down to the new value over about one
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using BlackSurvival.Model;

public class Ingame_EnemyInfo : Ingame_Panel<Ingame_EnemyInfo>
{
    /// <summary>
    /// Wraps six item slots, each with an icon texture, a placeholder sprite, a random-drop marker
    /// and a name label; count is the next slot AddItem fills.
    /// </summary>
    class ItemBox
    {
	    UITexture[] itemTextureList = new UITexture[6];
	    UISprite[] itemSpriteList = new UISprite[6];
        UISprite[] randomSpriteList = new UISprite[6];
	    UILabel[] itemNameList = new UILabel[6];
        int count;

	    /// <summary>
	    /// Slot children are found by a two-digit index path, so i = 3 resolves
	    /// "Itembox_03/Texture". Japanese text gets tighter spacing and a smaller font.
	    /// </summary>
	    public ItemBox(Transform boxRoot)
	    {
		    for(int i = 0; i < 6; ++i)
		    {
			    itemTextureList[i] = AcGameObject.FindComponent<UITexture>(boxRoot, string.Format("Itembox_{0}/Texture", i.ToString().PadLeft(2, '0')));
			    itemSpriteList[i] = AcGameObject.FindComponent<UISprite>(boxRoot, string.Format("Itembox_{0}/Sprite", i.ToString().PadLeft(2, '0')));
				randomSpriteList[i] = AcGameObject.FindComponent<UISprite>(boxRoot, string.Format("Itembox_{0}/Spr_Rand", i.ToString().PadLeft(2, '0')));
		        itemNameList[i] = AcGameObject.FindComponent<UILabel>(boxRoot, string.Format("Itembox_{0}/Label", i.ToString().PadLeft(2, '0')));
				if (LocalizationDB.language == SupportLanguage.Japanese)
				{
					itemNameList[i].spacingX = -2;
					itemNameList[i].fontSize = 14;
				}
			}
	    }

		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// Code 0 clears the icon and shows the random-drop marker; any other code loads that
		/// item's icon and coloured name. Each in-range call hides the placeholder and increments
		/// count, even when the index is passed explicitly. An index of 6 or more is dropped.
		/// </summary>
		public void SetItem(int index, int itemCode)
	    {
		    if(index >= itemTextureList.Length) return;

		    if(itemCode != 0)
		    {
			    itemTextureList[index].mainTexture = GameDB.item.GetIconTexture(itemCode);
			    itemNameList[index].text = GameDB.item.Find(itemCode).GetDicItemColorName().GetAddedFirstNewLine(14);
			}
			else
		    {
			    itemTextureList[index].mainTexture = null;
			    randomSpriteList[index].alpha = 1f;
			}
		    itemSpriteList[index].alpha = 0f;
			++count;
	    }

	    /// <summary>
	    /// Fills slots in call order starting from count, so a seventh call after six adds is
	    /// dropped by SetItem's bound check.
	    /// </summary>
	    public void AddItem(int itemCode)
	    {
			SetItem(count, itemCode);
	    }

	    /// <summary>
	    /// Must run before a new round of AddItem calls, because count is only set back to 0 here.
	    /// </summary>
	    public void Reset()
	    {
		    count = 0;

            for (int i = 0; i < 6; ++i)
		    {
			    itemTextureList[i].gameObject.SetActive(true);
                itemTextureList[i].mainTexture = null;
			    itemSpriteList[i].alpha = 0f;
                randomSpriteList[i].alpha = 0f;
			    itemNameList[i].text = "";
		    }
	    }

        /// <summary>
        /// Clears the slots, then shows every placeholder at half alpha; SetItem later hides the
        /// placeholder only for the slots it fills.
        /// </summary>
        public void SetDefaultItemIcon()
        {
            Reset();
            
            for (int i = 0; i < 6; ++i)
            {
                itemSpriteList[i].alpha = 0.5f;
            }
        }
	}


	Transform InfoUI;
	Transform transEnemyInfoBG;
    UILabel lbEnemyName;
    UILabel lbEnemyLevel;
    UILabel lbEnemyFamiliarity;
    UILabel lbEnemyMasteryRank;
    UISprite sprHealthGreenBar;
    UISprite sprHealthRedBar;
    UISprite sprResearchIcon;
	GameObject tagSlayer;
    ItemBox itemBox;
    EnemyStatusGrid statusGrid;
	UISprite statusGridBg = null;

	public GameObject prefabStatus = null;



    /// <summary>
    /// The child paths must match the prefab hierarchy. statusGrid.Init needs prefabStatus assigned
    /// before Awake runs.
    /// </summary>
    protected override void _Awake()
    {
        InfoUI = transform;
        transEnemyInfoBG = InfoUI.Find("Anchor_R/Spr_MainBG");
		
        lbEnemyName = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Name/Label_Name").GetComponent<UILabel>();
        lbEnemyLevel = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Level/Label_Level").GetComponent<UILabel>();
        lbEnemyFamiliarity = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Familiarity/Label_Type").GetComponent<UILabel>();
        lbEnemyMasteryRank = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Familiarity/Label_MasteryRank").GetComponent<UILabel>();
        sprHealthGreenBar = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Health/HealthResult").GetComponent<UISprite>();
        sprHealthRedBar = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Health/Health").GetComponent<UISprite>();
        sprResearchIcon = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Name/ResearchResult").GetComponent<UISprite>();
		tagSlayer = transEnemyInfoBG.Find("Obj_EnemyInfo_Status/Obj_Slayer").gameObject;
		statusGrid = transEnemyInfoBG.FindComponent<EnemyStatusGrid>("StatusGrid");
		statusGridBg = transEnemyInfoBG.FindComponent<UISprite>("StatusGridBg");
		statusGrid.Init(prefabStatus);
		itemBox = new ItemBox(transEnemyInfoBG.Find("Obj_ItemBox"));
    }

	/// <summary>
	/// Name, health, wounds, level and rank are written only when monster data is found for this
	/// class and play mode. Classes outside 1–9 leave the level and rank labels with their previous
	/// text.
	/// </summary>
	public void SetupMonster(MonsterInfomation monsterInfo)
    {
		tagSlayer.SetActive(false);

		MonsterData monsterData = GameDB.monster.Find(monsterInfo.monsterClass, Ingame.inst.game.PlayMode);
		if (monsterData != null)
		{
			SetupEnemyNickName(monsterData.GetName());
			SetupEnemyHealth(monsterInfo.health, monsterInfo.maxHealth);
			SetupEnemyWounds(null);
			switch (monsterInfo.monsterClass)
			{
				case 1:
				case 2:
					SetupEnemyLevel(2);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("부리"), "E");
					break;

				case 3:
					SetupEnemyLevel(2);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("이빨"), "D");
					break;

				case 4:
				case 5:
					SetupEnemyLevel(4);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("이빨"), "C");
					break;

				case 6:
					SetupEnemyLevel(6);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("주먹"), "B");
					break;

				case 7:
					SetupEnemyLevel(10);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("발톱"), "A");
					break;

				case 8:
					SetupEnemyLevel(15);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("찌르기"), "A+");
					break;

				case 9:
					SetupEnemyLevel(18);
					SetupEnemyFamiliarity(LocalizationDB.Dynamic("총"), "S");
					break;
			}
		}

		// Known drops fill the slots first, then one code-0 slot per random drop: 2 drops and 3
		// random gives icons in slots 0–1 and random markers in slots 2–4.
		itemBox.Reset();

        if(monsterInfo.dropItemInfo.monsterDropItems != null)
        {
            for(int i = 0; i < monsterInfo.dropItemInfo.monsterDropItems.Count; ++i)
            {
                itemBox.AddItem(monsterInfo.dropItemInfo.monsterDropItems[i].item);
            }
        }
        for(int i = 0; i < monsterInfo.dropItemInfo.monsterRandomDropCount; ++i)
        {
            itemBox.AddItem(0);
        }

        sprResearchIcon.gameObject.SetActive(false);
    }

	/// <summary>
	/// Player targets show equipment in fixed slots by type, starting from the half-alpha
	/// placeholders. The perk icon is shown only when perk data exists.
	/// </summary>
	public void SetupEnemy(EnemyInfomation _Enemy)
	{
		tagSlayer.gameObject.SetActive(_Enemy.isSlayer);
		
		SetupEnemyNickName(_Enemy.userNickname);
		SetupEnemyHealth((float)_Enemy.health, (float)_Enemy.maxHealth);
		SetupEnemyFamiliarity(((AcE_WEAPON_TYPE)_Enemy.weaponType).GetName(), _Enemy.veteranGrade.GetColorName());
		SetupEnemyLevel(_Enemy.level);
		SetupEnemyWounds(_Enemy.woundedTypes);

		itemBox.SetDefaultItemIcon();

		if (_Enemy.equipments != null)
		{
			List<FieldItem> items = _Enemy.equipments.GetAllItems();
			for (int i = 0; i < items.Count; ++i)
			{
				SetEnemyEquipment(items[i]);
			}
		}

		var perkData = _Enemy.GetPerkData();
		if (perkData == null)
		{
			sprResearchIcon.gameObject.SetActive(false);
		}
		else
		{
			sprResearchIcon.gameObject.SetActive(true);
			// The sprite name is built from the perk's category number formatted with two digits.
			sprResearchIcon.spriteName = "PerkIcon_" + perkData.GetCategoryNum("00");
		}
	}

    /// <summary>
    /// Shows the pre-hit health at once, capped at max: with health 40, damage 20 and max 100 the
    /// bar shows 60.
    /// </summary>
    public void PlayDamageEffect(float sigHealth, float maxhealth, float damage, float delay = 0f)
    {
        SetupEnemyHealth(Mathf.Min(maxhealth, sigHealth + damage), maxhealth);

        StartCoroutine(DamageEffect(sigHealth, maxhealth, damage, delay));
    }

    /// <summary>
    /// The red bar uses the raw ratio, with no 0.1 floor. Health 40 after 20 damage of 100 gives
    /// before 0.6 and current 0.4. After the delay the green bar shows Lerp(0.1, 1, 0.4) = 0.46 and
    /// the red bar eases from 0.6 to 0.4. The red bar stays visible until the next
    /// SetupEnemyHealthProgress call hides it.
    /// </summary>
    private IEnumerator DamageEffect(float health, float maxhealth, float damage, float delay = 0f)
    {
        float beforeHpAmount = (health + damage) / maxhealth;
        float currentHpAmount = 0f;
     
        if (health > 0)
        {
            currentHpAmount = (float)health / maxhealth;
        }

        yield return new WaitForSeconds(delay);

        SetupEnemyHealth(health, maxhealth);
               
        sprHealthRedBar.fillAmount = beforeHpAmount;
        sprHealthRedBar.alpha = 1f;
        float duration = 1f;
        while (duration > 0)
        {
            // The duration counts down from 1, so the lerp parameter runs from before-hit toward
            // after-hit as frames pass.
            sprHealthRedBar.fillAmount = Mathf.Lerp(currentHpAmount, beforeHpAmount, duration);
            duration -= Time.deltaTime;
            yield return null;
		}

    }

    private void SetupEnemyNickName(string _Nick)
    {
        lbEnemyName.text = _Nick;
    }

    private void SetupEnemyLevel(int _Level)
    {
        lbEnemyLevel.text = _Level.ToString();
    }

    private void SetupEnemyFamiliarity(string _AttackType, string rank)
    {
        lbEnemyFamiliarity.text = _AttackType;
        lbEnemyMasteryRank.text = rank;
    }

	/// <summary>
	/// Living targets map into 0.1–1 so a sliver stays visible (1 of 100 gives about 0.109). Zero
	/// or negative health empties the bar. Mathf.Lerp clamps the ratio to 0–1.
	/// </summary>
	private void SetupEnemyHealthProgress(float health, float maxhealth)
	{
		if (health <= 0)
		{
			sprHealthGreenBar.fillAmount = 0f;
		}
		else
	    {
			sprHealthGreenBar.fillAmount = Mathf.Lerp(0.1f, 1f, health / maxhealth);
		}
		
		sprHealthGreenBar.alpha = 1f;
	    sprHealthRedBar.alpha = 0f;
	}

    private void SetupEnemyHealth(float health, float maxhealth)
	{
		SetupEnemyHealthProgress(health, maxhealth);
	}

	/// <summary>
	/// Looks up the mastery rank for this weapon type and familiarity value and shows that rank's
	/// grade name.
	/// </summary>
	private void SetupEnemyFamiliarity(AcE_WEAPON_TYPE weaponType, float familiarity)
    {
        lbEnemyFamiliarity.text = weaponType.GetName();
        var name = GameDB.battle.GetMasteryRankDataByWeaponType(weaponType, familiarity);
        lbEnemyMasteryRank.text = name.grade.GetName();
    }

	/// <summary>
	/// Each wound becomes a Wound-type status carrying the enum's integer value. Null or empty
	/// input hides the grid background and clears the grid.
	/// </summary>
	private void SetupEnemyWounds(List<WoundType> wounds)
    {
		if (wounds == null || wounds.Count <= 0) { statusGridBg.alpha = 0f; statusGrid.Reset(); }
		else
		{
			statusGridBg.alpha = 0.625f;

			List<EnemyStatus> statusList = new List<EnemyStatus>();
			for (int i = 0; i < wounds.Count; ++i)
			{
				statusList.Add(new EnemyStatus() { statusType = EnemyStatusType.Wound, value = (int)wounds[i] });
			}

			statusGrid.SetStatus(statusList);
		}
	}

	private void SetEnemyEquipment(FieldItem _Item)
	{
		SetEnemyEquipment(_Item.ItemData.itemType, _Item.item);
	}

    /// <summary>
    /// Item types with no slot mapping are skipped, leaving that slot's placeholder visible.
    /// </summary>
    private void SetEnemyEquipment(ItemType type, int _Item)
    {
        switch (type)
        {
            case ItemType.WEAPON:
            {
                itemBox.SetItem(0, _Item);
                break;
            }
            case ItemType.HEAD_PROTECTOR:
            {
                itemBox.SetItem(1, _Item);
                break;
            }
            case ItemType.CHEST_PROTECTOR:
            {
                itemBox.SetItem(2, _Item);
                break;
            }
            case ItemType.ARM_PROTECTOR:
            {
                itemBox.SetItem(3, _Item);
                break;
            }
            case ItemType.LEG_PROTECTOR:
            {
                itemBox.SetItem(4, _Item);
                break;
            }
            case ItemType.TRINKET:
            {
                itemBox.SetItem(5, _Item);
                break;
            }
            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Set on appear and cleared only in DisappearUI, so repeated AppearUI calls do not restart the
    /// slide-in.
    /// </summary>
    bool isAppearedUI_EnemyInfo = false;
    public void AppearUI()
    {
        if (isAppearedUI_EnemyInfo == true)
            return;

        // Alpha is restored only when the panel is fully transparent.
        if (uiPanel.alpha == 0)
            SetUIAlpha(1);

        isAppearedUI_EnemyInfo = true;

        // Positions are reset before the tween. The background starts from the configured position
        // and moves to x = 0, or to x = -50 when a display cutout is reported, over 0.1 seconds.
        transEnemyInfoBG.localPosition = GlobalConfig.posV2_EnemyInfo_BG;
        transform.localPosition = GlobalConfig.posV2_Init;

        AppearInfoBG();
    }

    void SetUIAlpha(int alpha)
    {
      uiPanel.alpha = alpha;
    }

    void AppearInfoBG()
    {
		float x = AcSingleton<AcUserConfig>.Instance.GetDisplayCutout() ? -50 : 0;
        transEnemyInfoBG.DOLocalMoveX(x, 0.1f);
    }

    public void DisappearUI()
    {
        isAppearedUI_EnemyInfo = false;

        // The panel moves to x = 810 over 0.3 seconds. The slots are cleared only in the
        // completion callback, so they show random markers while hidden and count ends six higher
        // until the next setup resets it.
        InfoUI.DOLocalMoveX(810, 0.3f).OnComplete(
        () =>
        {
			for (int i = 0; i < 6; ++i)
			{
				itemBox.SetItem(i, 0);
			}
        });
        
    }
}
