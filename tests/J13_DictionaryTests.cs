/*
 * Walks the dictionary's three tabs. Item 101's detail names the field it appears in and its
 * crafting line. Map node 14 opens the hospital area with its items, and the right arrow steps to
 * area 15. Node 23's map label matches its popup title. The first wild animal's detail shows its
 * health, offence and defence.
 */
using System.Linq;
using Xunit;

public class J13_DictionaryTests
{
	[Fact]
	public void TheDictionaryShowsWhereAnItemIsFoundWhatAnAreaHoldsAndAWildAnimalsStats()
	{
		using (new Play())
		{
			Play.Press("UIL_Lobby/BTN_Dictionary");
			Play.Press("UIL_Dictionary/Part_Item/Grid_SearchItem/SearchItem_0");
			// Contains rather than Equal, since the label may hold more than the bare item name.
			Assert.Contains(GameDB.item.GetItemName(101), Play.Text("UIL_Dictionary_ItemDetailPopup/Table_Info/Label_CurrentItemName"));
			// The localized suffix is filled in with field 1's name through string.Format.
			Assert.Equal(string.Format(LocalizationDB.Dynamic("에 등장합니다."), LocalizationDB.FieldName(1)), Play.Text("UIL_Dictionary_ItemDetailPopup/Label_FindDescDetail"));
			Assert.Equal("제작 : 식칼로 만들기", Play.Text("UIL_Dictionary_ItemDetailPopup/Label_HighRank"));
			Play.Press("UIL_Dictionary_ItemDetailPopup/Button_Close");

			Play.Press("UIL_Dictionary/Btn_Area");
			Play.Press("UIL_Dictionary/Part_Area/LumiaMap/14");
			// The short wait lets the area popup fill its title and item list before they are
			// read.
			Play.Wait(0.1f);
			Assert.Equal(LocalizationDB.Dynamic("Concept/Map_Name/HOSPITAL"), Play.Text("UIL_Dictionary_AreaDetailPopup/Label_Title"));
			// Only labels named Label_Name are kept, and they must list items 201 and 301 in that
			// order.
			Assert.Equal(new[] { GameDB.item.GetItemName(201), GameDB.item.GetItemName(301) }, Play.Shown("UIL_Dictionary_AreaDetailPopup/ItemView/ScrollView/Table")
				.GetComponentsInChildren<UILabel>().Where(x => x.name == "Label_Name").Select(x => x.text));
			// Bread is no quiver: its detail has no loading line. The next area's title is its name.
			Play.Press("UIL_Dictionary_AreaDetailPopup/ItemView/ScrollView/Table/CategoryItem/Table_Category/Item", GameDB.item.GetItemName(301));
			Assert.Equal(string.Empty, Play.Text("UIL_Dictionary_ItemDetailPopup/Table_Info/Label_Bullet"));
			Play.Press("UIL_Dictionary_ItemDetailPopup/Button_Close");
			// The right arrow moves the open popup to the next area, whose title is field 15's
			// name.
			Play.Press("UIL_Dictionary_AreaDetailPopup/Button_Right");
			Assert.Equal(LocalizationDB.FieldName(15), Play.Text("UIL_Dictionary_AreaDetailPopup/Label_Title"));
			Play.Press("UIL_Dictionary_AreaDetailPopup/Button_Close");
			Play.Press("UIL_Dictionary/Part_Area/LumiaMap/23");
			// Both the map node's own label and the popup title must show field 23's name.
			Assert.Equal(new[] { LocalizationDB.FieldName(23), LocalizationDB.FieldName(23) },
				new[] { Play.Text("UIL_Dictionary/Part_Area/LumiaMap/23/Label_MapName"), Play.Text("UIL_Dictionary_AreaDetailPopup/Label_Title") });
			Play.Press("UIL_Dictionary_AreaDetailPopup/Button_Close");

			Play.Press("UIL_Dictionary/Btn_WildAnimals");
			// Gives the wild animal tab time to build its grid before an item is pressed.
			Play.Wait(0.1f);
			Play.Press("UIL_Dictionary/Part_WildAnimals/Grid/WildAnimalsItem(Clone)");
			Assert.Equal(LocalizationDB.Dynamic("Monster/1/Name"), Play.Text("UIL_Dictionary_WildAnimalsDetailPopup/Label_Name"));
			// Each stat label is read by the suffix Label_Health, Label_Offence or Label_Defence.
			Assert.Equal(new[] { "60", "8", "4" }, new[] { "Health", "Offence", "Defence" }.Select(x => Play.Text("UIL_Dictionary_WildAnimalsDetailPopup/Label_" + x)));
		}
	}
}
