/*
 * An item seen in a search and left by closing the popup goes into the server's Remembered list.
 * The remember button counts it only while the player stands in that item's area, and the remember
 * box lists it. Taking it from there through the ordinary item popup empties the list and hides
 * the count.
 */
using System.Linq;
using GameServer;
using Xunit;

public class J49_RememberTests
{
	[Fact]
	public void AFoundItemLeftLyingIsRememberedAndTheRememberBoxFindsItAgain()
	{
		using (new Play())
		{
			MatchState match = Play.IntoMatch();
			MatchPlayer me = match.Player(Play.Me.userNum);
			Play.Press("Basic/SearchCollider");
			Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened(), 5 * Play.Second);
			MatchItem left = match.FieldItems[me.FieldType].First();
			string name = "[FFFFFF]" + GameDB.item.GetItemName(left.Item) + "[-]";

			Play.Press("Ingame_ItemPopup/Btn_Close");
			Play.Until(() => me.Remembered.Contains(left));
			Play.Wait(0.5f);
			Assert.Equal("1", Play.Text("Basic/FieldCommand/Buttons/Button_Remember/Remember_Count"));

			// Away from the area the box is empty; back, it holds what the server still remembers there.
			foreach (int area in new[] { 14, me.FieldType })
			{
				// The array is built before the first move, so the second pass goes back to the
				// original area.
				Play.MoveTo(me, area);
				Play.Wait(0.5f);
				// Away from the item's area the count label is hidden, so Shown returns null and
				// so does the ?. chain.
				Assert.Equal(area == 14 ? null : "1", Play.Shown("Basic/FieldCommand/Buttons/Button_Remember/Remember_Count")?.GetComponent<UILabel>().text);
			}

			Play.Press("Basic/FieldCommand/Buttons/Button_Remember");
			Play.Until(() => Ingame_Panel<Ingame_RememberBox>.inst.IsOpened());
			Assert.Equal(name, Play.Text("Ingame_RememberBox/Remember_Box_Grid/Box_01/Label_Name"));
			Assert.NotNull(Play.Shown("Ingame_RememberBox/Remember_Box_Grid/Box_02/Empty"));

			Play.Press("Ingame_RememberBox/Remember_Box_Grid/Box_01/BG");
			Play.Until(() => Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened(), 5 * Play.Second);
			Assert.Equal(name, Play.Text("Ingame_ItemPopup/ItemFrameBasic/Label_Name"));
			Assert.Equal("획득", Play.Text("Ingame_ItemPopup/ItemFrameBasic/Btn_01/Label"));
			Assert.Equal("두고 가기", Play.Text("Ingame_ItemPopup/ItemFrameBasic/Btn_03/Label"));
			Play.Press("Ingame_ItemPopup/ItemFrameBasic/Btn_01");
			Play.Until(() => me.Inventory.Contains(left));
			Assert.Empty(me.Remembered);
			Play.Wait(0.5f);
			Assert.Null(Play.Shown("Basic/FieldCommand/Buttons/Button_Remember/Remember_Count"));
		}
	}
}
