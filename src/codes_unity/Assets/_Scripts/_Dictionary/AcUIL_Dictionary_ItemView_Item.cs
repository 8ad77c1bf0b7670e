/*
 * Base slot for one entry of the item dictionary grid: Init finds its icon and labels and binds
 * its button, SetData fills them from an item, and subclasses decide what the click does.
 */
using UnityEngine;
using System.Collections.Generic;
using BlackSurvival.Model;

public abstract class AcUIL_Dictionary_ItemView_Item : MonoBehaviour {
	#region Variables
	// Unity
	private UITexture _texIcon;
	private UILabel _lblName;
	private UILabel _lblDesc;

	protected ItemData		_data;
	protected List<ItemData> _listData;
	#endregion

	#region Common Methods
	public void Init() {
		AcGameObject.FindComponent(gameObject, "Texture_Item", ref _texIcon);
		AcGameObject.FindComponent(gameObject, "Label_Name", ref _lblName);
		AcGameObject.FindComponent(gameObject, "Label_Desc", ref _lblDesc);

		gameObject.GetComponent<AcUIButton>().EventClick(OnClick_Btn_Info, AcE_SOUND_FX_TYPE.UI_BTN);
	}

	public void SetData(List<ItemData> data, ItemData item) {
		_listData = data;
		_data = item;

		if (_data == null) {
			return;
		}

		// The grade colour goes in square brackets before the name, so the label shows the name in
		// that colour.
		_lblName.text = string.Format("[{1}]{0}", _data.GetDicItemName(), _data.GetGradeColor(false));
		_lblDesc.text = _data.GetCompletePoint();
		_texIcon.mainTexture = _data.GetIconTexture();
	}

	protected abstract void OnClick_Btn_Info();

	void OnDestroy() {
		_texIcon = null;
	}
	#endregion
}
