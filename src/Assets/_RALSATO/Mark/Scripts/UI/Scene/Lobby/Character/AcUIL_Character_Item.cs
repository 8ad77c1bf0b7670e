/*
 * Displays one character row in the lobby list and opens the character detail scene when clicked.
 * _Init finds every child widget once; SetData then clears the row and, for a CharacterData, fills
 * portrait, name, ownership, grade stars, death countdown, tags, discount, selection mark and
 * skin-grade frame. Clear resets each of those widgets and drops the held data, so a reused row
 * shows nothing from its previous character. Row state is read from the player, product and game
 * data singletons at the moment SetData runs.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

//-----------------------------------------------------------------------------------------------------
public class AcUIL_Character_Item : AcUIScrollViewItem
{
	///---------------------------------------------------------------------------------------
	/// Field
	///---------------------------------------------------------------------------------------
	private UISprite				_liveTagSprite;
	private GameObject              _newTagObj;
	private GameObject              _updateTagObj;
	private GameObject              _easyTagObj;
	private GameObject              _discountTagObj;
	private GameObject              _haveObj;
	private UIGrid					_starGrid;
	/// <summary>
	/// Filled in _Init with the star sprites under Grid_Star; UpdateGrade turns on as many of them
	/// as the grade.
	/// </summary>
	private List<GameObject>		_starObjList = new List<GameObject>();
	private GameObject				_notHaveObj;
	private UITexture				_characterTexture;
	private UILabel					_characterNameLabel;
	private GameObject              _freeTrialObj;
	private AcUIL_DeadMark			_deadMark;
	private GameObject				_selectedObj;
	private UISprite                _skinGradeBgSprite;
	private UISprite                _skinGradeLineSprite;
	/// <summary>
	/// Set by SetData and null after Clear; OnClick_Btn and the update helpers read it.
	/// </summary>
	private CharacterData           _characterData;

	///---------------------------------------------------------------------------------------
	/// Public
	///---------------------------------------------------------------------------------------	
	protected override void _Init()
	{
		// Routes a click on the row itself to OnClick_Btn.
		AcUIButton.EventClick(gameObject, this.name, this.OnClick_Btn);

		AcGameObject.FindComponent(gameObject, "Sprite_Live", out _liveTagSprite);
		_newTagObj      = AcGameObject.FindChild(gameObject, "Sprite_New");
		_updateTagObj   = AcGameObject.FindChild(gameObject, "Sprite_Update");
		_easyTagObj     = AcGameObject.FindChild(gameObject, "Sprite_Easy");
		_discountTagObj = AcGameObject.FindChild(gameObject, "Sprite_Discount");
		_haveObj = AcGameObject.FindChild(gameObject, "Have");		
		AcGameObject.FindComponent(gameObject, "Grid_Star", out _starGrid);
		AcGameObject.FindChilds(_starGrid.gameObject, "Sprite_Star", out _starObjList);
		
		_notHaveObj = AcGameObject.FindChild(gameObject, "NotHave");
		AcGameObject.FindComponent(gameObject, "Texture_Character", out _characterTexture);
		// Gives each row its own material instance built from the texture's shader, so rows do not
		// share one material object.
		_characterTexture.material = new Material(_characterTexture.shader);
		AcGameObject.FindComponent(gameObject, "Label_CharacterName", out _characterNameLabel);

		_freeTrialObj = AcGameObject.FindChild(gameObject, "Sprite_FreeTrial");
		AcGameObject.FindComponent(gameObject, "Sprite_DeadMark", out _deadMark);
		_selectedObj = AcGameObject.FindChild(gameObject, "Sprite_Selected");
		AcGameObject.FindComponent(gameObject, "Sprite_Bg_SkinGrade", out _skinGradeBgSprite);
		AcGameObject.FindComponent(gameObject, "Sprite_Bg_SkinGrade_Line", out _skinGradeLineSprite);
	}

	///---------------------------------------------------------------------------------------
	/// Public
	///---------------------------------------------------------------------------------------	
	public override void SetData(object data)
	{
		// Clear runs first, so data that is null or not a CharacterData leaves an empty row.
		Clear();
		if (data != null && data is CharacterData)
		{
			_characterData = data as CharacterData;

			// Ownership is tested against the product manager's owned list by character class, not
			// by the character's purchase type.
			bool isOwn = AcSingleton<AcProductManager>.Instance.GetOwnCharacterList.Exists(x => x.characterClass == _characterData.character.characterClass);
			bool isRentalCharacter = _characterData.character.characterPurchaseType == CharacterPurchaseType.TRIAL;

			_characterTexture.mainTexture = GameDB.character.GetProfileSprite(_characterData.character.activeCharacterSkinType);		
			_characterNameLabel.text = _characterData.character.CharData.Name;
			SetLive2DTag(isOwn);
			_haveObj.SetActive(isOwn);
			_freeTrialObj.SetActive(isRentalCharacter);
			// Stars are set only for owned characters; Clear has already hidden them otherwise.
			if (isOwn) { UpdateGrade();	}					
			_notHaveObj.SetActive(!isOwn);
			// Runs after UpdateGrade so a dead character's star grid is hidden again.
			UpdateDeadMark();
			UpdateCharacterTag();
			// The discount tag shows when UpdateData found a promotion for this character class.
			if (_characterData.promotion != null) _discountTagObj.SetActive(true);
			// The selected mark compares the user's active character number with this character's
			// number, not its class.
			_selectedObj.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_user.activeCharacterNum == _characterData.character.characterNum);
			UpdateSkinGradeSprite();
		}
	}

	public void SetTextureGrayScale(bool gray)
	{
		_characterTexture.GrayScale(gray);
	}

	/// <summary>
	/// Shows the live tag only for an owned character whose active skin has Live2D active;
	/// otherwise hides it.
	/// </summary>
	private void SetLive2DTag(bool isOwn)
    {
		if (isOwn)
        {
			bool isActiveLive = AcSingleton<AcProductManager>.Instance.IsActiveLive2D(_characterData.character.activeCharacterSkinType);
			_liveTagSprite.gameObject.SetActive(isActiveLive);
			if (isActiveLive)
            {
				_liveTagSprite.GrayScale(!isActiveLive);
			}
        }
		else
        {
			_liveTagSprite.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// At most one tag is shown, checked in the order EASY, UPDATED, NEW; Clear has already hidden
	/// all three.
	/// </summary>
	private void UpdateCharacterTag()
    {
		NewProductLeagueType leagueType = AcSingleton<AcPlayerInfo>.Instance.IsHerbivoreLeague ? NewProductLeagueType.HERBIVORE : NewProductLeagueType.CARNIVORE;
		if (AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(_characterData.character, NewProductType.EASY, leagueType))
        {
			_easyTagObj.SetActive(true);
		}
		else if (AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(_characterData.character, NewProductType.UPDATED, leagueType))
        {
			_updateTagObj.SetActive(true);
        }
		else if (AcSingleton<AcProductManager>.Instance.IsCheckCharacterTag(_characterData.character, NewProductType.NEW, leagueType))
        {
			_newTagObj.SetActive(true);
        }
	}

	/// <summary>
	/// Shows one star per grade level and hides the grid for TRIAL characters or grades outside 0
	/// to 5. Example: grade 3 activates stars 0, 1 and 2, deactivates the rest, then the grid
	/// repositions.
	/// </summary>
	private void UpdateGrade()
    {
		int grade = (int)_characterData.character.characterGrade;
		if (grade < 0 || grade > 5 || _characterData.character.characterPurchaseType == CharacterPurchaseType.TRIAL)
		{
			_starGrid.gameObject.SetActive(false);
		}
		else
        {
			_starGrid.gameObject.SetActive(true);
			for (int i = 0; i < _starObjList.Count; ++i)
			{
				_starObjList[i].SetActive(i < grade);
			}
			_starGrid.Reposition();
		}
	}

	/// <summary>
	/// A dead character gets a gray portrait, hidden stars and a countdown; when the countdown
	/// callback runs, the character is set to NORMAL, the player info is told of the revival and
	/// the portrait color returns.
	/// </summary>
	private void UpdateDeadMark()
    {
		if (_characterData.character.IsDead())
		{
			SetTextureGrayScale(true);
			_starGrid.gameObject.SetActive(false);
			_deadMark.gameObject.SetActive(true);
			_deadMark.StartDeadMark(_characterData.character.GetRemainTimeForFinishRevival(), () =>
			{
				_characterData.character.characterStatus = CharacterStatus.NORMAL;
				AcSingleton<AcPlayerInfo>.Instance.RevivalCharacter(_characterData.character.characterClass);
				SetTextureGrayScale(false);
			});
		}
		else
        {
			SetTextureGrayScale(false);
		}
	}

	/// <summary>
	/// The skin-grade background and line show only when the game database reports the active skin
	/// above the common grade, with the Live2D state passed in to pick the sprites.
	/// </summary>
	private void UpdateSkinGradeSprite()
    {
		bool isActiveLive = AcSingleton<AcProductManager>.Instance.IsActiveLive2D(_characterData.character.activeCharacterSkinType);
		bool isSkinGradeOverCommon = GameDB.character.IsSkinGradeOverCommon(_characterData.character.activeCharacterSkinType, isActiveLive);
		_skinGradeBgSprite.gameObject.SetActive(isSkinGradeOverCommon);
		_skinGradeLineSprite.gameObject.SetActive(isSkinGradeOverCommon);
		if (isSkinGradeOverCommon)
        {
			_skinGradeBgSprite.spriteName = GameDB.character.GetSkinGradeBgSprite(_characterData.character.activeCharacterSkinType, isActiveLive);
			_skinGradeLineSprite.spriteName = GameDB.character.GetSkinGradeLineSprite(_characterData.character.activeCharacterSkinType, isActiveLive);
		}
	}

	/// <summary>
	/// Resets every widget SetData may turn on and releases the data; SetData relies on this so
	/// tags from an earlier character do not remain.
	/// </summary>
	public void Clear()
    {
		SetTextureGrayScale(false);
		_characterTexture.mainTexture = null;
		_haveObj.SetActive(false);
		_starGrid.gameObject.SetActive(false);
		_deadMark.gameObject.SetActive(false);
		_notHaveObj.SetActive(false);
		_characterNameLabel.text = string.Empty;
		_selectedObj.SetActive(false);
		SetLive2DTag(false);
		_newTagObj.SetActive(false);
		_updateTagObj.SetActive(false);
		_easyTagObj.SetActive(false);
		_discountTagObj.SetActive(false);
		_skinGradeBgSprite.gameObject.SetActive(false);
		_skinGradeLineSprite.gameObject.SetActive(false);
		_characterData = null;
	}

	/// <summary>
	/// Reserves the current scene, switches to the detail scene and selects this row's character
	/// there; it needs _characterData set by SetData.
	/// </summary>
	public void OnClick_Btn() 
	{
		AcSingleton<AcUIManager>.Instance.SetReservationScene();
		AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Character_Detail);
		AcSingleton<AcUIManager>.Instance.p_characterDetailUI.SelectCharacter(_characterData.character.characterClass, true);
    }

    private void OnDestroy()
    {
		_characterTexture = null;
	}

    /// <summary>
    /// Row payload built by AcUIL_Character.UpdateData; promotion is null when neither the GEM nor
    /// the GOLD product for the character has one.
    /// </summary>
    public class CharacterData
	{
		public Character character;
		public Promotion promotion;
	}
}
