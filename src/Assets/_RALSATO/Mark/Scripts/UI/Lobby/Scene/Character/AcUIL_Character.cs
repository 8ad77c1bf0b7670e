/*
 * Builds the lobby character list screen: a row of weapon-type tabs, eight weapon-filtered parts
 * and one scroll view of character rows. Clicking a tab asks the UI manager to change to the
 * matching part, and each part's _ChangePart calls UpdateData with its weapon type. UpdateData
 * filters the player's characters, records which purchasable ones have a promotion in
 * _promotionInfoDic, sorts them, and hands character-and-promotion pairs to the scroll view.
 * _Awake must run before _Start and UpdateData, because it locates the parts and the scroll view
 * they use.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;


//-----------------------------------------------------------------------------------------------------
public class AcUIL_Character : AcUIScene
{
	/// <summary>
	/// One part per tab, each located once in _Awake from its part id and child object name; the
	/// all part covers the NONE weapon type.
	/// </summary>
	public AcUIL_CharacterPart_All p_partAll { get; private set; }
	public AcUIL_CharacterPart_Punch p_partPunch { get; private set; }		
	public AcUIL_CharacterPart_Blunt p_partBlunt { get; private set; }		
	public AcUIL_CharacterPart_Blade p_partBlade { get; private set; }		
	public AcUIL_CharacterPart_Stab p_partStab { get; private set; }		
	public AcUIL_CharacterPart_Throw p_partThrow { get; private set; }		
	public AcUIL_CharacterPart_Gun p_partGun { get; private set; }	
	public AcUIL_CharacterPart_Bow p_partBow { get; private set; }

	/// <summary>
	/// Shared by every part; it gets its row prefab in _Start and its rows in UpdateData.
	/// </summary>
	private AcUIScrollView _scrollView;

	//---------------------------------------------------------------------------------------
	//
	public override void _Awake()
	{
		p_partAll = FindPart<AcUIL_CharacterPart_All>(AcE_UI_PART.L_Character_All, "Part_ALL");
		p_partPunch = FindPart<AcUIL_CharacterPart_Punch>(AcE_UI_PART.L_Character_Punch, "Part_PUNCH");
        p_partBlunt = FindPart<AcUIL_CharacterPart_Blunt>(AcE_UI_PART.L_Character_Blunt, "Part_BLUNT");
        p_partBlade = FindPart<AcUIL_CharacterPart_Blade>(AcE_UI_PART.L_Character_Blade, "Part_BLADE");
        p_partStab = FindPart<AcUIL_CharacterPart_Stab>(AcE_UI_PART.L_Character_Stab, "Part_STAB");
        p_partThrow = FindPart<AcUIL_CharacterPart_Throw>(AcE_UI_PART.L_Character_Throw, "Part_THROW");
        p_partGun = FindPart<AcUIL_CharacterPart_Gun>(AcE_UI_PART.L_Character_Gun, "Part_GUN");
        p_partBow = FindPart<AcUIL_CharacterPart_Bow>(AcE_UI_PART.L_Character_Bow, "Part_BOW");

        // The out parameter fills _scrollView, which _Start and UpdateData both dereference.
        AcGameObject.FindComponent<AcUIScrollView>(gameObject, "ScrollView", out _scrollView);		
	}

	////---------------------------------------------------------------------------------------
	////	
	public override void _Start()
	{
		// The order of this array is the order in which tab buttons are registered; NONE stands
		// for the all tab.
		AcE_WEAPON_TYPE[] typeArray = new AcE_WEAPON_TYPE[]
			{ AcE_WEAPON_TYPE.NONE,     // 전체
			AcE_WEAPON_TYPE.PUNCH, 
			AcE_WEAPON_TYPE.BLUNT, 
			AcE_WEAPON_TYPE.BLADE, 
			AcE_WEAPON_TYPE.STAB, 
			AcE_WEAPON_TYPE.THROW, 
			AcE_WEAPON_TYPE.GUN, 
			AcE_WEAPON_TYPE.BOW};

        for (int i = 0; i < typeArray.Length; i++)
		{
			// Declared inside the loop body, so each click lambda captures its own weapon type
			// rather than one shared variable.
			AcE_WEAPON_TYPE weaponType = typeArray[i];
			if (weaponType == AcE_WEAPON_TYPE.NONE)
			{
				// NONE gets a fixed button name, icon and localized label instead of the
				// weapon-type helpers used below.
				var obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character, gameObject, "UIL_Character_Tab_ALL", () => { OnClick_Tab(weaponType); });
				AcGameObject.FindComponent<UISprite>(obj, "Sprite_Icon").spriteName = "Icon_All";
				AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", LocalizationDB.Dynamic("전체"));
				AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", LocalizationDB.Dynamic("전체"));				
			}
			else
			{
				// Button names are built as UIL_Character_Tab_ plus the enum name, for example
				// UIL_Character_Tab_GUN, and must match the names _ChangeScene highlights.
				var obj = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character, gameObject, "UIL_Character_Tab_" + weaponType.ToString(), () => { OnClick_Tab(weaponType); });
			    AcGameObject.FindComponent<UISprite>(obj, "Sprite_Icon").spriteName = weaponType.GetIconName();
			    AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_Selected", weaponType.GetName());
			    AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label_UnSelected", weaponType.GetName());
			}
        }

        // Loads the row prefab once; the list later passed by UpdateData holds
        // AcUIL_Character_Item.CharacterData entries.
        _scrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Character_Item"));
    }

	////---------------------------------------------------------------------------------------
	////
	public override void _ChangeScene(AcE_UI_PART partType)
	{				
		// Highlights the tab whose button name matches the new part; a part id not listed here
		// leaves the tab state unchanged.
		switch (partType)
		{
			case AcE_UI_PART.L_Character_All: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_ALL"); break;			
			case AcE_UI_PART.L_Character_Punch: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_PUNCH"); break;			
			case AcE_UI_PART.L_Character_Blunt: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_BLUNT"); break;
			case AcE_UI_PART.L_Character_Blade: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_BLADE"); break;
			case AcE_UI_PART.L_Character_Stab: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_STAB"); break;
			case AcE_UI_PART.L_Character_Throw: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_THROW"); break;
			case AcE_UI_PART.L_Character_Gun: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_GUN"); break;
			case AcE_UI_PART.L_Character_Bow: AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character, "UIL_Character_Tab_BOW"); break;
		}		
	}

	////---------------------------------------------------------------------------------------
	////
	public override void _CloseScene()
	{
	}

	//---------------------------------------------------------------------------------------
	//
	public override bool _OnBack()
	{
		return false;
	}	

	/// <summary>
	/// SortCharacterList runs first because it both picks the characters and refills
	/// _promotionInfoDic, which the loop below reads. If the player has no character list, the
	/// scroll view receives an empty list.
	/// </summary>
	public void UpdateData(AcE_WEAPON_TYPE weaponType)
    {
		List<Character> characters = new List<Character>();
		SortCharacterList(weaponType, ref characters);

		List<AcUIL_Character_Item.CharacterData> dataList = new List<AcUIL_Character_Item.CharacterData>();
		foreach (var character in characters)
        {
			// Stays null for a character with no promotion, which the row shows as no discount
			// tag.
			Promotion promotion = null;
			if (_promotionInfoDic.ContainsKey(character.characterClass))
            {
				promotion = _promotionInfoDic[character.characterClass];
            }

			dataList.Add(new AcUIL_Character_Item.CharacterData { character = character, promotion = promotion });
		}

		_scrollView.SetData(dataList);
	}
	
	/// <summary>
	/// Sets characters to the player's characters for weaponType (all of them for NONE), rebuilds
	/// _promotionInfoDic, then sorts the list in place. The ref parameter lets it replace the
	/// caller's empty list.
	/// </summary>
	private void SortCharacterList(AcE_WEAPON_TYPE weaponType, ref List<Character> characters)
    {
		if (AcSingleton<AcPlayerInfo>.Instance.p_characters == null)
        {
			return;
        }

		// Cleared here so entries from an earlier tab do not affect this sort.
		_promotionInfoDic.Clear();
		if (weaponType == AcE_WEAPON_TYPE.NONE)
		{
			// For NONE this is the player's own list object, so the Sort below reorders that list
			// itself rather than a copy.
			characters = AcSingleton<AcPlayerInfo>.Instance.p_characters;
		}
		else
		{
			// Keeps a character when its main familiarities from the game database contain
			// weaponType as a key.
			characters = AcSingleton<AcPlayerInfo>.Instance.p_characters.FindAll(x => GameDB.character.Find(x.characterClass).FindMainFamiliarities().ContainsKey(weaponType));
		}

		// Only ORIGINAL and TRIAL characters are checked for promotions.
		List<Character> purchasedCharacters = characters.FindAll(x => x.characterPurchaseType == CharacterPurchaseType.ORIGINAL || x.characterPurchaseType == CharacterPurchaseType.TRIAL);
		// GEM is tried before GOLD; the first method whose product has a promotion is stored, and
		// the break skips the rest.
		List<PurchaseMethod> purchaseMethodPriority = new List<PurchaseMethod>() { PurchaseMethod.GEM, PurchaseMethod.GOLD };
        foreach (var purchasedCharacter in purchasedCharacters)
        {
            foreach (var purchaseMethod in purchaseMethodPriority)
            {
                Product purchaseAbleProduct = GameDB.product.FindCharacter(purchasedCharacter.characterClass, purchaseMethod);
                if (purchaseAbleProduct != null)
                {
                    Promotion promotion = AcSingleton<AcProductManager>.Instance.GetPromotion(purchaseAbleProduct.productId);
                    if (promotion != null)
                    {
						// The check keeps a repeated character class from throwing on Add; the
						// first promotion found for a class is kept.
						if (!_promotionInfoDic.ContainsKey(purchasedCharacter.characterClass))
                        {
							_promotionInfoDic.Add(purchasedCharacter.characterClass, promotion);
							break;
                        }						
					}
                }
            }
        }

		// 정렬 우선순위
		// 1) 구매 구분
		// 2) 신규 캐릭터
		// 3) 초보자용 캐릭터
		// 4) 신규 업데이트 캐릭터
		// 5) 할인 캐릭터
		// 6) 캐릭터 등급순 높은 순서(SSS > SS > S > A > B > NORMAL > 등급 없음(원본, 체험))(높은등급순 = > <= 에 있는 숫자가 큰 것 부터)
		// 7) 캐릭터 보유자가 많은순
		// 8) 캐릭터 고유번호 오름차순
		NewProductLeagueType leagueType = AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague ? NewProductLeagueType.HERBIVORE : NewProductLeagueType.CARNIVORE;
		// Each step applies only when every earlier step tied. Purchase type compares descending
		// with values capped at 2, so types 2 and above tie: x=0, y=3 gives 2.CompareTo(0)=1 and x
		// sorts after y. Tag checks map tagged to 0 and untagged to 1 and compare ascending, so
		// tagged characters come first. Promotion, grade and rank play count compare y against x,
		// putting discounted, higher-grade and more-played characters first; character class
		// breaks the last tie ascending.
		characters.Sort((x, y) =>
		{
			int purchaseTypeComp = Mathf.Min(2, (int)y.characterPurchaseType).CompareTo(Mathf.Min(2, (int)x.characterPurchaseType));
			int newTagComp = AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(x, NewProductType.NEW, leagueType) ? 0 : 1;
			purchaseTypeComp = purchaseTypeComp == 0 ? newTagComp.CompareTo(AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(y, NewProductType.NEW, leagueType) ? 0 : 1) : purchaseTypeComp;
			int easyTagComp = AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(x, NewProductType.EASY, leagueType) ? 0 : 1;
			purchaseTypeComp = purchaseTypeComp == 0 ? easyTagComp.CompareTo(AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(y, NewProductType.EASY, leagueType) ? 0 : 1) : purchaseTypeComp;
			int updatedTagComp = AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(x, NewProductType.UPDATED, leagueType) ? 0 : 1;
			purchaseTypeComp = purchaseTypeComp == 0 ? updatedTagComp.CompareTo(AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(y, NewProductType.UPDATED, leagueType) ? 0 : 1) : purchaseTypeComp;
			purchaseTypeComp = purchaseTypeComp == 0 ? _promotionInfoDic.ContainsKey(y.characterClass).CompareTo(_promotionInfoDic.ContainsKey(x.characterClass)) : purchaseTypeComp;
			purchaseTypeComp = purchaseTypeComp == 0 ? y.characterGrade.CompareTo(x.characterGrade) : purchaseTypeComp;
			purchaseTypeComp = purchaseTypeComp == 0 ? y.rankPlayCount.CompareTo(x.rankPlayCount) : purchaseTypeComp;
			purchaseTypeComp = purchaseTypeComp == 0 ? x.characterClass.CompareTo(y.characterClass) : purchaseTypeComp;
			return purchaseTypeComp;
		});
	}

	/// <summary>
	/// Maps a clicked tab's weapon type to its part and asks the UI manager to switch to it; NONE
	/// and any unlisted type fall to the all part.
	/// </summary>
	private void OnClick_Tab(AcE_WEAPON_TYPE weaponType)
    {
        switch (weaponType)
        {		
            case AcE_WEAPON_TYPE.BLADE:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Blade); break;
			case AcE_WEAPON_TYPE.BOW:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Bow); break;
			case AcE_WEAPON_TYPE.BLUNT:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Blunt); break;
			case AcE_WEAPON_TYPE.GUN:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Gun); break;
			case AcE_WEAPON_TYPE.STAB:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Stab); break;
			case AcE_WEAPON_TYPE.PUNCH:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Punch); break;
			case AcE_WEAPON_TYPE.THROW:			AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_Throw); break;
			default:							AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character, AcE_UI_PART.L_Character_All); break;
        }
    }

	/// <summary>
	/// Character class to promotion, rebuilt by SortCharacterList and read by its comparator and by
	/// UpdateData.
	/// </summary>
	private Dictionary<int, Promotion> _promotionInfoDic = new Dictionary<int, Promotion>();
}
