/*
 * Shows a title and message in a box that can sit next to a target object. ShowMessage activates
 * the box, hides the title when it is empty and resets the background to the local origin. With a
 * target, it snaps the background to the target's world position, then shifts it by half the box
 * size toward the given direction, plus an extra offset. Tapping the black backdrop or pressing
 * back closes the box.
 */
using UnityEngine;

/// <summary>
/// 툴팁 박스. 대상 오브젝트 옆(방향)에 제목과 설명을 보여준다.
/// </summary>
public class AcUIG_ToolTipBox : AcUIGlobal
{
    private UILabel _lblTitle;
    private UILabel _lblMessage;
    private UISprite _sprBG;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _lblTitle);
        AcGameObject.FindComponent(gameObject, "Label_Message", ref _lblMessage);
        AcGameObject.FindComponent(gameObject, "Sprite_BG", ref _sprBG);
        AcUIButton.EventClick(gameObject, "Sprite_Black", Close, AcE_SOUND_FX_TYPE.NONE);
    }

    public void ShowMessageFromGameText(string message, GameObject target = null, E_DIRECTION dir = E_DIRECTION.Center, float addX = 0, float addY = 0)
    {
        ShowMessage(string.Empty, LocalizationDB.Dynamic(message), target, dir, addX, addY);
    }

    public void ShowMessage(string title, string message, GameObject target = null, E_DIRECTION dir = E_DIRECTION.Center, float addX = 0, float addY = 0)
    {
        gameObject.SetActive(true);
        _lblTitle.gameObject.SetActive(!string.IsNullOrEmpty(title));
        _lblTitle.text = title;
        _lblMessage.text = message;

        Transform box = _sprBG.transform;
        // Resetting first means a call without a target centers the box instead of leaving it at
        // the previous target.
        box.localPosition = Vector3.zero;
        if (target == null)
            return;

        box.position = target.transform.position;
        // The direction shift and the extra offset are applied to localPosition, read after the
        // world-space snap.
        Vector3 pos = box.localPosition;
        Vector2 half = new Vector2(_sprBG.width / 2f, _sprBG.height / 2f);
        // For example, a 200x100 box with TopRight moves by (+100, +50) and then by addX and addY.
        // Center matches no case, so the box stays on the target plus the offset.
        switch (dir)
        {
            case E_DIRECTION.Left:          pos.x -= half.x; break;
            case E_DIRECTION.Right:         pos.x += half.x; break;
            case E_DIRECTION.Top:           pos.y += half.y; break;
            case E_DIRECTION.Bottom:        pos.y -= half.y; break;
            case E_DIRECTION.TopLeft:       pos += new Vector3(-half.x, half.y, 0); break;
            case E_DIRECTION.TopRight:      pos += new Vector3(half.x, half.y, 0); break;
            case E_DIRECTION.BottomLeft:    pos += new Vector3(-half.x, -half.y, 0); break;
            case E_DIRECTION.BottomRight:   pos += new Vector3(half.x, -half.y, 0); break;
        }
        box.localPosition = new Vector3(pos.x + addX, pos.y + addY, pos.z);
    }

    public override bool OnBack()
    {
        if (!gameObject.activeSelf)
            return false;
        Close();
        return true;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
