/*
 * One row in the friend scroll list. It binds a FriendInformation to the nickname, elapsed
 * last-login text, title sprite and league icon, and has a selection mark that the info and delete
 * panels toggle through SelectUI. Clicking the row passes the row itself to the friend part's
 * SelectItem.
 */
using BlackSurvival.Model;
using UnityEngine;


public class AcUIL_Community_FriendItem : AcUIScrollViewItem
{
	private GameObject		_goSelect;		// 선택 표시
	private UILabel			_lblNicName;	// 닉네임
	private UISprite		_sprTitle;		// 타이틀
	private UISprite		_sprRank;		// 리그
	private UILabel			_lblLastLogin;	// 최근 로그인시간

	private FriendInformation	_info;
	/// <summary>
	/// The panels read friendUserNum and nickname through this to key and label their selections.
	/// </summary>
	public FriendInformation	p_info => _info;

	protected override void _Init()
	{
		_goSelect = AcGameObject.FindChild(gameObject, "Sprite_Selected");
		_goSelect.SetActive(false);

		AcGameObject.FindComponent(gameObject, "Label_NicName",				ref _lblNicName);
		AcGameObject.FindComponent(gameObject, "Label_FinalConnection",		ref _lblLastLogin);
		AcGameObject.FindComponent(gameObject, "Sprite_TournamentTitle",	ref _sprTitle);
		AcGameObject.FindComponent(gameObject, "Sprite_Rank",				ref _sprRank);

		gameObject.GetComponent<AcUIButton>().EventClick(OnClick_Btn_Touch, AcE_SOUND_FX_TYPE.UI_BTN);
	}

	public override void SetData(object data)
	{
		// Data that is not a FriendInformation leaves _info null and the row's visuals unchanged.
		_info = data as FriendInformation;
		if (_info == null)
		{
			return;
		}

		// Each bind starts with the selection mark off.
		_goSelect.SetActive(false);

		ResearcherTitleType	titleData = GameDB.product.FindResearcherTitle(_info.researcherTitleCode);
		// The title sprite appears only for a title that is found with a positive code.
		if (titleData != null && titleData.p_code > 0)
		{
			_sprTitle.gameObject.SetActive(true);
			_sprTitle.spriteName = titleData.p_texture;
		}
		else
		{
			_sprTitle.gameObject.SetActive(false);
		}
		_lblNicName.text	= _info.nickname;
		_lblLastLogin.text	= DateTimeString.GetElapsedTime(_info.lastLoginDtm);

		// isBatch uses the League.NONE icon, the same rule as the info panel.
		if (_info.isBatch)
		{
			_sprRank.spriteName = LeagueExtension.GetIconName(League.NONE);
		}
		else
		{
			_sprRank.spriteName = LeagueExtension.GetIconName(_info.league);
		}
	}

	private void OnClick_Btn_Touch()
	{
		AcSingleton<AcUIManager>.Instance.p_communityUI.p_partFriend.SelectItem(this);
	}

	public void SelectUI(bool active)
	{
		_goSelect.SetActive(active);
	}
}
