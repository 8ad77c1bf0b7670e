/*
 * Shows a two-item consent panel and hides it once both items are accepted. Show wires the two
 * toggle buttons and fills each section's title and localized description. Every click flips that
 * item's flag and recolors its button, and the recolor step checks both flags, so the finish
 * callback runs from whichever call first sees both accepted.
 */
using UnityEngine;

public class AcUIS_AccessTerms : MonoBehaviour
{
	private const string _btnAccessTerms_1 = "";

	private const string _btnAccessTerms_2 = "";

	private GameObject _goBTN_1;

	private GameObject _goBTN_2;

	private bool _bTerms_1;

	private bool _bTerms_2;

	private Callback _call;

	private void Awake()
	{
		// The panel starts hidden; only Show makes it visible.
		base.gameObject.SetActive(false);
	}

	public void Show(Callback finishCallBack)
	{
		base.gameObject.SetActive(true);
		// The callback is stored for SetButtonColor, which invokes it without a null check, so
		// Show must be given a non-null callback.
		this._call = finishCallBack;
		this._goBTN_1 = AcUIButton.EventClick(base.gameObject, "BTN_AccessTerms_1", new Callback(this.OnClick_AccessTerms_1), AcE_SOUND_FX_TYPE.NONE);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._goBTN_1, "Label", "동의합니다", true);
		this._goBTN_2 = AcUIButton.EventClick(base.gameObject, "BTN_AccessTerms_2", new Callback(this.OnClick_AccessTerms_2), AcE_SOUND_FX_TYPE.NONE);
		AcSingleton<AcUIManager>.Instance.SetUILabel(this._goBTN_2, "Label", "동의합니다", true);
		GameObject gameObject = AcGameObject.FindChild(base.gameObject, "AccessTerms_1");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_AccessTerms_Subtitle", "이용약관", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_AccessTerms_Desc", LocalizationControl.GetTextData(eTextPath_01.Lobby_LUI, eTextPath_02.Setting_Info, "Terms_Desc"), false);
		gameObject = AcGameObject.FindChild(base.gameObject, "AccessTerms_2");
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_AccessTerms_Subtitle", "개인정보 보호정책", true);
		AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_AccessTerms_Desc", LocalizationControl.GetTextData(eTextPath_01.Lobby_LUI, eTextPath_02.Setting_Info, "Personal_Desc"), false);
		// Colors reflect flags kept from any earlier Show; if both are already true, the first of
		// these calls fires the callback and hides the panel at once.
		this.SetButtonColor(this._goBTN_1, this._bTerms_1);
		this.SetButtonColor(this._goBTN_2, this._bTerms_2);
	}

	private void OnClick_AccessTerms_1()
	{
		this._bTerms_1 = !this._bTerms_1;
		this.SetButtonColor(this._goBTN_1, this._bTerms_1);
	}

	private void OnClick_AccessTerms_2()
	{
		this._bTerms_2 = !this._bTerms_2;
		this.SetButtonColor(this._goBTN_2, this._bTerms_2);
	}

	private void SetButtonColor(GameObject go, bool active)
	{
		UISprite component = go.GetComponent<UISprite>();
		if (active)
		{
			component.spriteName = "Btn_Main";
		}
		else
		{
			component.spriteName = "Btn_Gray";
		}
		// The sprite is set before this check, so the last accepted button shows Btn_Main before
		// the panel hides.
		if (this._bTerms_1 && this._bTerms_2)
		{
			this._call();
			base.gameObject.SetActive(false);
		}
	}
}
