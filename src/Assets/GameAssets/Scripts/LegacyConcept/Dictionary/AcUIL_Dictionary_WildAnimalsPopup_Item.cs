/*
 * Scroll-view row for the popup's drop list, filled from InfoItemData that holds either an item
 * record or a block of supply-box text. An item row shows its icon texture and the "select"
 * caption. A text row shows the random sprite and the "random" caption. Clicking a row shows a
 * tooltip above it with the item name or the text block.
 */
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_Dictionary_WildAnimalsPopup_Item : AcUIScrollViewItem
{
	/// <summary>
	/// Each constructor sets only one field, so a null p_itemData marks a text-only row.
	/// </summary>
	public class InfoItemData
	{
		private ItemData _itemData;

		private string _typeContents = string.Empty;

		public ItemData p_itemData => _itemData;

		public string p_typeContents => _typeContents;

		public InfoItemData(ItemData data)
		{
			_itemData = data;
		}

		public InfoItemData(string typeContents)
		{
			_typeContents = typeContents;
		}
	}

	private UITexture _texIcon;

	private UISprite _sprIcon;

	private UILabel _lblName;

	private InfoItemData _data;

	private string _contents;

	private string _textRandom = string.Empty;

	private string _textSelect = string.Empty;

	protected override void _Init()
	{
		AcGameObject.FindComponent(base.gameObject, "Texture_Icon", ref _texIcon);
		AcGameObject.FindComponent(base.gameObject, "Spr_RandomIcon", ref _sprIcon);
		AcGameObject.FindComponent(base.gameObject, "Label_Figure", ref _lblName);
		base.gameObject.GetComponent<AcUIButton>().EventClick(OnClick_Btn_Info);
		// Both captions are looked up once per row, in _Init.
		_textSelect = LocalizationDB.Dynamic("DICTIONARY_WILDMONSTER_INFO_01");
		_textRandom = LocalizationDB.Dynamic("DICTIONARY_WILDMONSTER_INFO_02");
	}

	public override void SetData(object data)
	{
		_data = data as InfoItemData;
		// Anything other than InfoItemData is ignored and leaves the row's previous display and
		// tooltip text in place.
		if (_data == null)
		{
			return;
		}
		// flag is true for a text-only row.
		bool flag = _data.p_itemData == null;
		_sprIcon.gameObject.SetActive(flag);
		_texIcon.gameObject.SetActive(!flag);
		_contents = (flag ? _data.p_typeContents : _data.p_itemData.GetItemName());
		_lblName.text = (flag ? _textRandom : _textSelect);
		_texIcon.mainTexture = ((!flag) ? _data.p_itemData.GetIconTexture() : null);
	}

	private void OnClick_Btn_Info()
	{
		AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessage(string.Empty, _contents, base.gameObject, E_DIRECTION.Top);
	}
}
