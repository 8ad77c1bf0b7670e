/*
 * Builds the nickname change popup on Awake. It loads the Common, LobbyUI and LobbyUI_4th atlases
 * and assigns their sprites to named child Images. It then wires the nickname InputField and the
 * confirm button and loads the decoration texture. The edit handlers only trace. Confirm reads the
 * typed text and passes it to AcNickCheckManager.IsException.
 */
using AglaiaPass.Story;
using UnityEngine;
using UnityEngine.UI;


public class AcUIT_NickChangePopup : MonoBehaviour
{
	private InputField			_inputField;
	
	/// <summary>
	/// Sprite name used for the sliced background boxes.
	/// </summary>
	private const string		BOX		= "8x8_Box";


	public void Awake()
	{
		Init();
	}

	private void Init()
	{
		var commonAtlas			=	AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.Common);
		var lobbyAtlas			=	AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI);
		var lobby4thAtlas		=	AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI_4th);

		SetSprite("Sprite_Bg_01",			BOX,			commonAtlas,			true);
		SetSprite("Sprite_Bg_01",			BOX,			commonAtlas,			true);
		SetSprite("Sprite_Bg_Top",			"RP_Bg",		commonAtlas,			true);
		SetSprite("Sprite_Logo_01",			"BS_Mark",		lobbyAtlas,				false);
		SetSprite("Sprite_Logo_02",			"BS_Mark",		lobbyAtlas,				false);
		SetSprite("Sprite_Bg_03",			BOX,			commonAtlas,			true);
		SetSprite("ProductSprite",			"Lobby_Shop_Item_NCGM001",		lobby4thAtlas,		false);
		SetSprite("Button_Close",			"Btn_X",		commonAtlas,			false);

		// 닉네임 입력
		_inputField				=	AcGameObject.FindComponent<InputField>(this.gameObject, "InputField");
		// Both input listeners only log a trace.
		_inputField.onValueChanged.AddListener(OnValueChangeName);
		_inputField.onEndEdit.AddListener(OnEndEditName);
		SetSprite(_inputField.gameObject,	"Hexagon_Box",	commonAtlas,			true);
		
		// 닉네임 변경 버튼
		NaniCustomUIButton confirmButton		=	AcGameObject.FindComponent<NaniCustomUIButton>(this.gameObject, "ConfirmButton");
		// Sets the confirm button's label text before hooking its click handler.
		AcSingleton<AcUIManager>.Instance.SetUILabel(confirmButton.gameObject,		"확인");
		confirmButton.onClick.AddListener(OnClickConfirmButton);
		SetSprite(confirmButton.gameObject, "Btn_Price",	lobbyAtlas,				true);

		var deco_BT = AcGameObject.FindComponent<RawImage>(this.gameObject, "Tx_Deco");
		deco_BT.texture	= AcSingleton<AcResourceManager>.Instance.LoadTexture2D("Deco_BT");
	}

	/// <summary>
	/// Each overload finds the Image, by child name or on a given GameObject, and passes it to the
	/// Image overload. There the atlas sprite is converted for the UI Image, and isSliced chooses
	/// Sliced over Simple so the box can stretch without distorting its edges.
	/// </summary>
	private void SetSprite(string objectName, string spriteName, INGUIAtlas atlas, bool isSliced = false)
	{
		var image								=	AcGameObject.FindComponent<Image>(this.gameObject,	objectName);
		SetSprite(image,			spriteName,		atlas,				isSliced);
	}

	private void SetSprite(GameObject go,		string	spriteName,		INGUIAtlas	atlas,		bool isSliced = false)
	{
		var image								=	go.GetComponent<Image>();
		SetSprite(image,			spriteName,		atlas,				isSliced);
	}

	private void SetSprite(Image image,	string	spriteName,		INGUIAtlas	atlas,		bool isSliced)
    {
		image.sprite						=	AcSingleton<NaniEngineResourceConverter>.Instance.ConvertSprite(spriteName, atlas);
		image.type							=	isSliced ? Image.Type.Sliced : Image.Type.Simple;
	}

    private void OnValueChangeName(string input)
    {
		AcLogger.SimpleTrace();
	}

	private void OnEndEditName(string input)
	{
		AcLogger.SimpleTrace();
	}

	private void OnClickConfirmButton()
    {
		AcLogger.SimpleTrace();
		// The text is read when the button is clicked, not from the edit handlers.
		string input										=	_inputField.text;
		var desiredNickname									=	AcSingleton<AcNickCheckManager>.Instance.IsException(input);
	}
}
