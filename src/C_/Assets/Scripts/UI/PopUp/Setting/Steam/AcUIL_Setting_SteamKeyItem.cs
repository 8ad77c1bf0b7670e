/*
 * One key row in the shortcut list: a title, the key name and a frame child whose visibility is
 * the row's selection state. The edit button deselects the row if it is selected; otherwise it
 * passes the row to the callback from SetData, which decides whether to select it. SetKey shows
 * the key, colouring the unassigned marker red and every other key white.
 */
using UnityEngine;

public class AcUIL_Setting_SteamKeyItem : MonoBehaviour
{
    public const string redColor = "#eb3d3e";
    /// <summary>
    /// Category name given by SetData; rows compare it to find duplicate keys.
    /// </summary>
    public string p_catagory { get; private set; }

    GameObject _goFrame;
    UILabel _lblKey;
    UILabel _lblTitle;
    
    System.Action<AcUIL_Setting_SteamKeyItem> _call;

    void Awake()
    {
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Key", ref _lblKey);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Title", ref _lblTitle);

        AcUIButton.EventClick(gameObject, "Btn_Edit", OnClick_Btn_Edit, AcE_SOUND_FX_TYPE.UI_BTN);

        _goFrame = AcGameObject.FindChild(gameObject, "Sprite_Frame");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goFrame, "Label_Contents", "단축키를 입력하세요.");
        _goFrame.SetActive(false);
    }

    public void SetData(string catagory, string title, string code, System.Action<AcUIL_Setting_SteamKeyItem> call )
    {
        p_catagory = catagory;
        _lblTitle.text = title;
        _call = call;
        SetKey(code);
    }

    void OnClick_Btn_Edit()
    {
        if (isSelected())
        {
            Selected(false);
            return;
        }

        if(_call != null)
        {
            _call(this);
        }
    }

    public void SetKey(string key)
    {
        _lblKey.text = RenameKeyCode(key);
    }

    string RenameKeyCode(string keyCode)
    {
        if(keyCode == LocalizationDB.Dynamic("단축키 미지정"))
        {
            Color color;
            ColorUtility.TryParseHtmlString(redColor, out color);
            _lblKey.color = color;
        }
        else
        {
            _lblKey.color = Color.white;
        }

        // Names containing Alpha are cut to the one character after those five letters, so Alpha7
        // shows as 7.
        if(keyCode.Contains("Alpha"))
        {
            return keyCode.Substring(5, 1);
        }

        return keyCode;
    }

    public void Selected(bool select)
    {
        _goFrame.SetActive(select);
    }

    public bool isSelected()
    {
        return _goFrame.activeSelf;
    }
}
