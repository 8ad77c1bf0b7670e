/*
 * Exercises the friend flows against the in-process server. Other creates extra accounts directly
 * on the server. A friend request seeded from one of them is accepted, which must make both
 * accounts friends and clear the request. The friend's info box shows the nickname and last login.
 * A search by nickname sends a request that lands in the player's sent list. Deleting the friend
 * must empty both friend lists.
 */
using System;
using System.Linq;
using GameServer;
using Xunit;

public class J15_CommunityTests
{
	const string Community = "UIL_Community/";

	// Another player the server holds, signed in once on a device of their own.
	static Account Other(string nickname)
	{
		// A fresh GUID in "N" format, 32 hex digits without dashes, gives each call its own
		// sign-in id.
		Account account = Play.Server.SignUp((int)AuthProvider.NONE, Guid.NewGuid().ToString("N"));
		// Set on the returned account after sign-up; the search and the request text both read
		// this nickname.
		account.nickname = nickname;
		return account;
	}

	[Fact]
	public void AFriendRequestAcceptedMakesFriendsOnBothAccountsASearchedPlayerIsAskedAndAFriendRemoved()
	{
		using (new Play())
		{
			Account rival = Other("Rival"), third = Other("Third");
			// Seeding the request on the rival's sent list before opening the community lets the
			// request tab list it.
			rival.sentRequests.Add(Play.Me.userNum);
			Play.Press("UIL_LobbyGlobalUI/NaviBar/BTN_Hamburger");
			Play.Press("UIL_LobbyGlobalUI/NaviBar/HamburgerWindow/BTN_Community");

			Play.Press(Community + "Btn_TabRequest");
			// The request list fills only after the server replies, hence the wait.
			Play.Until(() => Play.Shown(Community + "Part_Request/ScrollView/Grid/UIL_Community_RequestItem(Clone)0") != null);
			Assert.Equal(LocalizationDB.StringFormat("{0}님이 친구 요청을 보냈습니다.", "Rival"), Play.Text(Community + "Part_Request/ScrollView/Grid/UIL_Community_RequestItem(Clone)0/Label_Desc"));
			Play.Press(Community + "Part_Request/ScrollView/Grid/UIL_Community_RequestItem(Clone)0/Btn_Y");
			// Label_NoData appears once the only request is handled.
			Play.Until(() => Play.Shown(Community + "Part_Request/Label_NoData") != null);
			// Both accounts now hold each other, and the rival's sent request is gone.
			Assert.Equal(new[] { rival.userNum }, Play.Me.friends);
			Assert.Equal(new[] { Play.Me.userNum }, rival.friends);
			Assert.Empty(rival.sentRequests);

			Play.Press(Community + "Btn_TabFriend");
			Play.Until(() => Play.Shown(Community + "Part_Friend/ScrollView/Grid/UIL_Community_FriendItem(Clone)0") != null);
			Play.Press(Community + "Part_Friend/ScrollView/Grid/UIL_Community_FriendItem(Clone)0");
			Assert.Equal("Rival", Play.Text(Community + "Part_Friend/InfoBox/UserInfo/Info/Label_NicName"));
			// Expects the year, then two-digit month and day, then two-digit hour and minute taken
			// from the rival's last login.
			Assert.Equal(string.Format("{0}. {1:00}. {2:00} {3:00}:{4:00}", rival.lastLogin.Year, rival.lastLogin.Month, rival.lastLogin.Day, rival.lastLogin.Hour, rival.lastLogin.Minute),
				Play.Text(Community + "Part_Friend/InfoBox/UserInfo/Info/Label_Date"));

			Play.Press(Community + "Btn_TabAdd");
			Play.Type(Community + "Part_Add/Input", "Third");
			Play.Press(Community + "Part_Add/Btn_Search");
			// The apply button appears only after the search has found the player.
			Play.Until(() => Play.Shown(Community + "Part_Add/UserInfo/Button_Apply") != null);
			Play.Press(Community + "Part_Add/UserInfo/Button_Apply");
			Play.Until(() => Play.Shown(Community + "Part_Add/ScrollView/Grid/UIL_Community_AddFriendItem(Clone)0") != null);
			// The request is recorded only on the player's sent list, naming Third.
			Assert.Equal(new[] { third.userNum }, Play.Me.sentRequests);
			Assert.Equal("Third", Play.Text(Community + "Part_Add/ScrollView/Grid/UIL_Community_AddFriendItem(Clone)0/Label_NicName"));

			Play.Press(Community + "Btn_TabFriend");
			Play.Until(() => Play.Shown(Community + "Part_Friend/ScrollView/Grid/UIL_Community_FriendItem(Clone)0") != null);
			Play.Press(Community + "Part_Friend/ScrollView/Grid/UIL_Community_FriendItem(Clone)0");
			// Deletes the friend selected just above.
			Play.Press(Community + "Part_Friend/InfoBox/UserInfo/Button_Delete");
			Play.Until(() => Play.Shown(Community + "Part_Friend/Label_ListNoData") != null);
			Assert.Empty(Play.Me.friends);
			// Deletion is mutual: the rival's list is emptied too.
			Assert.Empty(rival.friends);
		}
	}
}
