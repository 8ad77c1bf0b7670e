/*
 * Popup showing one wild monster's stats, description, spawn areas and drops, with left and right
 * buttons that step through monster classes and two tabs that switch between the Lumia and Seoul
 * maps. Name, description and picture come from the Lumia record. Stats, areas and drops come from
 * the record for the selected map, and the stats fall back to Lumia when that map has no such
 * monster. _Awake maps numbered map sprites by number, and SetUI grays those where the monster
 * does not appear. _index, _type and _data hold the selection shared by the navigation and tab
 * handlers.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_Dictionary_WildAnimalsPopup : AcUIPopup
{
	private UILabel _lblName;

	private UILabel _lblHealth;

	private UILabel _lblOffence;

	private UILabel _lblDefence;

	private UILabel _lblDesc;

	private UILabel _lblAreaDesc;

	private UITexture _texMob;

	private AcUIScrollView _scr;

	private GameObject _goLumia;

	private GameObject _goSeoul;

	private GameObject _goOrgItem;

	/// <summary>
	/// Record for the selected map; null when the monster is absent there.
	/// </summary>
	private MonsterData _data;

	/// <summary>
	/// Lumia record for the current class, the source of name, description, picture and fallback
	/// stats.
	/// </summary>
	private MonsterData _orgData;

	/// <summary>
	/// Current monster class, one-based; navigation wraps it within 1.._monsterCount.
	/// </summary>
	private int _index;

	/// <summary>
	/// Counted once in _Awake from the Lumia class list; the arrows only visit classes 1 through
	/// this count.
	/// </summary>
	private int _monsterCount;

	private MapType _type = MapType.LUMIA;

	private Dictionary<int, UISprite> _dicMapLumia = new Dictionary<int, UISprite>();

	private Dictionary<int, UISprite> _dicMapSeoul = new Dictionary<int, UISprite>();

	protected override void _Awake()
	{
		AcGameObject.FindComponent(base.gameObject, "Label_Name", ref _lblName);
		AcGameObject.FindComponent(base.gameObject, "Label_Health", ref _lblHealth);
		AcGameObject.FindComponent(base.gameObject, "Label_Offence", ref _lblOffence);
		AcGameObject.FindComponent(base.gameObject, "Label_Defence", ref _lblDefence);
		AcGameObject.FindComponent(base.gameObject, "Label_MobContents", ref _lblDesc);
		AcGameObject.FindComponent(base.gameObject, "Label_AreaDesc", ref _lblAreaDesc);
		AcGameObject.FindComponent(base.gameObject, "Texture_Mob", ref _texMob);
		AcGameObject.FindComponent(base.gameObject, "ScrollView_Item", ref _scr);
		_goLumia = AcGameObject.FindChild(base.gameObject, "Lumia");
		_goSeoul = AcGameObject.FindChild(base.gameObject, "Seoul");
		_goOrgItem = AcGameObject.FindChild(base.gameObject, "WildAnimalsItem");
		_goOrgItem.AddComponent<AcUIL_Dictionary_WildAnimalsPopup_Item>();
		_scr.SetPrefab(_goOrgItem);
		_goOrgItem.SetActive(false);
		AcUIButton.EventClick(base.gameObject, "Button_Left", OnClick_Btn_Left);
		AcUIButton.EventClick(base.gameObject, "Button_Right", OnClick_Btn_Rigth);
		GameObject gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_MobArea, base.gameObject, "Tab_Classic", OnClick_Tab_Classic);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "LOBBY_START_MULTI_NAME_01");
		gameObject = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Dictionary_MobArea, base.gameObject, "Tab_Team", OnClick_Tab_Tab_Team);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label", "LOBBY_START_MULTI_NAME_02");
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Area", "출몰지역");
		AcSingleton<AcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Item", "DICTIONARY_WILDMONSTER_INFO_TITLE_01");
		// A null list counts as zero instead of throwing.
		_monsterCount = ((GameDB.monster.FindClassAll(_type) == null) ? 0 : GameDB.monster.FindClassAll(_type).Count);
		List<UISprite> components = new List<UISprite>();
		AcGameObject.FindComponentsInchild<UISprite>(_goLumia, ref components);
		foreach (UISprite item in components)
		{
			// Sprite names must parse as integers or Convert throws. Zero, negative and repeated
			// numbers are skipped, so only the first sprite for each positive number is kept.
			int num = System.Convert.ToInt32(item.gameObject.name);
			if (num > 0 && !_dicMapLumia.ContainsKey(num))
			{
				_dicMapLumia.Add(num, item);
			}
		}
		AcGameObject.FindComponentsInchild<UISprite>(_goSeoul, ref components);
		foreach (UISprite item2 in components)
		{
			int num2 = System.Convert.ToInt32(item2.gameObject.name);
			if (num2 > 0 && !_dicMapSeoul.ContainsKey(num2))
			{
				_dicMapSeoul.Add(num2, item2);
			}
		}
	}

	protected override void _SetData(object data)
	{
		// data must be a boxed int; 0 is ignored and leaves the popup as it was.
		int num = (int)data;
		if (num != 0)
		{
			// Opens on the Lumia map even if Seoul was viewed last.
			ChangeData(num, MapType.LUMIA);
			AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Dictionary_MobArea, "Tab_Classic");
		}
	}

	private void ChangeData(int mobClass, MapType type)
	{
		// The Lumia record is always fetched whatever the map type; the sound plays only when
		// SetUI found a record for the requested map.
		_orgData = GameDB.monster.Find(mobClass, MapType.LUMIA);
		SetUI(_orgData.monsterClass, type);
		if (_data != null)
		{
			AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(_data.monsterClass, AcE_CHARACTER_SITUATION.MEET);
		}
	}

	private void SetUI(int mobClass, MapType type)
	{
		// May be null; the code below treats null as "not on this map".
		MonsterData monsterData = GameDB.monster.Find(mobClass, type);
		_index = mobClass;
		_data = monsterData;
		_type = type;
		_texMob.mainTexture = _orgData.GetFullTexture();
		_lblName.text = _orgData.GetName();
		_lblDesc.text = _orgData.GetDesc();
		// With no record on this map, the Lumia attack, defence and health are shown instead.
		_lblOffence.text = ((_data != null) ? _data.attack.ToString() : _orgData.attack.ToString());
		_lblDefence.text = ((_data != null) ? _data.defence.ToString() : _orgData.defence.ToString());
		_lblHealth.text = ((_data != null) ? _data.health.ToString() : _orgData.health.ToString());
		Dictionary<int, UISprite> dictionary = ((_type == MapType.LUMIA) ? _dicMapLumia : _dicMapSeoul);
		// All sprites are reset to white first; SetMapUI then grays the areas without a spawn.
		AllSelectMap(dictionary);
		SetItemUI();
		_goLumia.SetActive(_type == MapType.LUMIA);
		_goSeoul.SetActive(_type == MapType.SEOUL);
		// No record: an empty area list grays every sprite, and the text says the monster does not
		// appear.
		if (_data == null)
		{
			SetMapUI(new List<int>(), dictionary);
			_lblAreaDesc.text = LocalizationDB.Dynamic("출현하지 않음");
			return;
		}
		string text = ((_data == null) ? string.Empty : _data.monsterPlaceDesc);
		// Two or more areas use the "one of" format, exactly one uses the "appears in" format, and
		// zero keeps the raw description; with zero areas SetMapUI is skipped, so every sprite
		// stays white.
		if (_data.appearFieldTypes.Count > 1)
		{
			text = string.Format(LocalizationDB.Dynamic("중에 한 곳에서 출현"), text);
		}
		else if (_data.appearFieldTypes.Count > 0)
		{
			text = string.Format(LocalizationDB.Dynamic("에 출현"), text);
		}
		_lblAreaDesc.text = text;
		List<int> list = new List<int>();
		for (int i = 0; i < _data.appearFieldTypes.Count; i++)
		{
			list.Add(_data.appearFieldTypes[i]);
		}
		if (list.Count > 0)
		{
			SetMapUI(list, dictionary);
		}
	}

	private void SetMapUI(List<int> place, Dictionary<int, UISprite> dic)
	{
		foreach (int key in dic.Keys)
		{
			// For place {3, 5}, sprites 3 and 5 stay white and every other sprite turns gray with
			// grayscale on; numbers in place that have no sprite are ignored.
			dic[key].color = ((!place.Contains(key)) ? Color.gray : Color.white);
			dic[key].GrayScale(!place.Contains(key));
		}
	}

	private void AllSelectMap(Dictionary<int, UISprite> dic)
	{
		foreach (UISprite value in dic.Values)
		{
			value.color = Color.white;
			value.GrayScale(false);
		}
	}

	private void SetItemUI()
	{
		List<AcUIL_Dictionary_WildAnimalsPopup_Item.InfoItemData> list = new List<AcUIL_Dictionary_WildAnimalsPopup_Item.InfoItemData>();
		if (_data == null)
		{
			// No record: the scroll view is cleared.
			_scr.SetData(new List<AcUIL_Dictionary_WildAnimalsPopup_Item.InfoItemData>());
			return;
		}
		foreach (int item2 in _data.fixedDropItem)
		{
			// Ids that are not in the item table are dropped.
			ItemData itemData = GameDB.item.Find(item2);
			if (itemData != null)
			{
				list.Add(new AcUIL_Dictionary_WildAnimalsPopup_Item.InfoItemData(itemData));
			}
		}
		// Supply box names are joined with newlines, skipping None, into one text-only entry after
		// the fixed drops; if every type is None, the entry is still added with empty text.
		if (_data.supplyBoxTypes != null && _data.supplyBoxTypes.Count > 0)
		{
			string text = string.Empty;
			foreach (SupplyBoxType supplyBoxType in _data.supplyBoxTypes)
			{
				if (supplyBoxType != SupplyBoxType.None)
				{
					if (text.Length > 0)
					{
						text += "\n";
					}
					text += LocalizationDB.Dynamic($"MonsterView/Item/{supplyBoxType.ToString()}");
				}
			}
			list.Add(new AcUIL_Dictionary_WildAnimalsPopup_Item.InfoItemData(text));
		}
		_scr.SetData(list);
		_scr.RePosition();
	}

	protected override void _Close()
	{
	}

	private void OnClick_Btn_Left()
	{
		AcUIL_Dictionary_WildAnimalsPopup acUIL_Dictionary_WildAnimalsPopup = this;
		int num;
		// The index is stepped before wrapping; ChangeData then resets _index from the loaded
		// record. Example: _index 1 becomes 0 and wraps to _monsterCount.
		int num2 = _index - 1;
		acUIL_Dictionary_WildAnimalsPopup._index = num2;
		num = num2;
		if (num <= 0)
		{
			num = _monsterCount;
		}
		// Navigation stays on the current map tab.
		ChangeData(num, _type);
	}

	private void OnClick_Btn_Rigth()
	{
		AcUIL_Dictionary_WildAnimalsPopup acUIL_Dictionary_WildAnimalsPopup = this;
		int num;
		int num2 = _index + 1;
		acUIL_Dictionary_WildAnimalsPopup._index = num2;
		num = num2;
		// With 10 classes, stepping right from 10 gives 11, which wraps to 1.
		if (num > _monsterCount)
		{
			num = 1;
		}
		ChangeData(num, _type);
	}

	private void OnClick_Tab_Tab_Team()
	{
		// Reselecting the active tab does nothing; switching keeps the same class and only changes
		// the map.
		if (_type != MapType.SEOUL)
		{
			SetUI(_index, MapType.SEOUL);
		}
	}

	private void OnClick_Tab_Classic()
	{
		if (_type != MapType.LUMIA)
		{
			SetUI(_index, MapType.LUMIA);
		}
	}
}
