/*
 * One teammate slot in the team chat. Init caches its widgets, and SetData resets the slot to its
 * empty look and, for a non-null user, shows the nickname and league icons.
 */
using UnityEngine;
using BlackSurvival.Model;

public class AcUIL_LobbyTeamChat_User_Item : MonoBehaviour
{
	#region UI Methods
	public void Init()
    {
        gameObject.FindComponent("Sprite_League", out _rankIconSprite);
        _rankIconSprite.gameObject.FindComponent("Sprite_Tier", out _rankNumberIconSprite);

        gameObject.FindComponent("Texture_Character", out _characterTexture);

        gameObject.FindComponent("Table", out _table);
        _table.gameObject.FindComponent("Sprite_TournamentTitle", out _tournamentTitleSprite);
        _table.gameObject.FindComponent("Label_NicName", out _nicknameLabel);

        _emptyObj = gameObject.FindChild("Sprite_Empty");
    }

    private void Clear()
    {
        _rankIconSprite.gameObject.SetActive(false);
        _characterTexture.gameObject.SetActive(false);
        _tournamentTitleSprite.gameObject.SetActive(false);
        _nicknameLabel.text = string.Empty;
        _emptyObj.SetActive(true);

        _matchingUser = null;
    }
    #endregion


    #region Method
    public void SetData(MatchingUser matchingUser)
    {
        // Clear runs on every call, so passing null leaves the slot in the empty state.
        Clear();
        if(matchingUser != null)
        {
            _matchingUser = matchingUser;
            _nicknameLabel.text = matchingUser.nickname;
            // The table is repositioned right after the nickname is set so its layout follows the
            // new label.
            _table.Reposition();

            // The league comes from the user's rank point through the league table.
            League massingLeague = (League)GameDB.league.GetLeagueByPoint(matchingUser.rankPoint);
            _rankIconSprite.gameObject.SetActive(true);
            // When batchEnd is true the icon shows League.NONE and the tier mark is hidden with an
            // empty sprite name; otherwise both come from the league found by rank point.
            _rankIconSprite.spriteName = matchingUser.batchEnd ? League.NONE.GetIconName() : massingLeague.GetIconName();
            _rankNumberIconSprite.gameObject.SetActive(!matchingUser.batchEnd);
            _rankNumberIconSprite.spriteName = matchingUser.batchEnd ? string.Empty : GameDB.league.GetLevelMarkSprite(massingLeague);
            _emptyObj.SetActive(false);
        }
    }
    #endregion


    #region UI Member
    private UISprite _rankIconSprite = null;
    private UISprite _rankNumberIconSprite = null;

    private UITexture _characterTexture = null;

    private UITable _table = null;
    private UISprite _tournamentTitleSprite = null;
    private UILabel _nicknameLabel = null;

    private GameObject _emptyObj = null;
    #endregion


    #region Member
    private MatchingUser _matchingUser = null;
    #endregion
}
