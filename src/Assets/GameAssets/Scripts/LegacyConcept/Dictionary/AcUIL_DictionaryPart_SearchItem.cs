/// <summary>
/// Item entry whose info click, when data is set, opens the item detail popup for this item and its
/// list, closes the dictionary item view, and passes a callback that calls that view's
/// ExecuteGesture.
/// </summary>
public class AcUIL_DictionaryPart_SearchItem : AcUIL_Dictionary_ItemView_Item
{
	protected override void OnClick_Btn_Info()
	{
		if (_data != null)
		{
			AcSingleton<AcUIPopupManager>.Instance.p_itemDetail.SetData(new AcUIL_Dictionary_ItemDetailPopup.AcDataInfo(_listData, _data, delegate
			{
				AcSingleton<AcUIManager>.Instance.p_dictionaryUI.p_partItem.p_dicItemView.ExecuteGesture();
			}));
			AcSingleton<AcUIManager>.Instance.p_dictionaryUI.p_partItem.p_dicItemView.Close();
		}
	}
}
