/*
 * Four-way command picker that turns a direction into one of four slots, highlights that slot's
 * sprite and, on Execute, runs the matching Ingame_Basic action before closing. focus is the state
 * shared between SetFocus and Execute; UpdateMouse clears it when the pointer is within about
 * 0.063 of the panel's viewport position.
 */
using UnityEngine;

public class Ingame_SmartCommand : Ingame_Panel<Ingame_SmartCommand>
{
    /// <summary>
    /// Indexed by the UP/DOWN/RIGHT/LEFT constants; the elements must be assigned before SetFocus
    /// runs.
    /// </summary>
    private UISprite[] selections = new UISprite[4];

    private const int NONE = -1;
    private const int UP = 0;
    private const int DOWN = 1;
    private const int RIGHT = 2;
    private const int LEFT = 3;

    /// <summary>
    /// Either NONE (-1) or a slot index 0 to 3.
    /// </summary>
    private int focus;

    private void UpdateMouse()
    {
        // Squared viewport distance; 0.004 squared means about 0.063 in viewport units.
        float dist = (Camera.main.WorldToViewportPoint(transform.position) - Camera.main.ScreenToViewportPoint(Input.mousePosition)).sqrMagnitude;
        if (dist < 0.004f)
        {
            SetFocus(NONE);
            return;
        }

        Vector2 joyStickPos = Input.mousePosition;
        ProcessFocus(joyStickPos);
    }

    private void ProcessFocus(Vector2 joyStickPos)
    {
        // Once normalized, the vertical tests win within 60° of up or down. If both fail, |dot_x|
        // is at least 0.866, so a horizontal slot is chosen. For example, (1,1) gives dot_y 0.707,
        // which is UP. A zero vector matches nothing and leaves focus unchanged.
        joyStickPos.Normalize();

        float dot_y = Vector2.Dot(Vector2.up, joyStickPos);
        if (dot_y > 0.5f)
        {
            SetFocus(UP);
            return;
        }
        else if (dot_y < -0.5f)
        {
            SetFocus(DOWN);
            return;
        }

        float dot_x = Vector2.Dot(Vector2.right, joyStickPos);
        if (dot_x > 0.5f)
        {
            SetFocus(RIGHT);
            return;
        }
        else if (dot_x < -0.5f)
        {
            SetFocus(LEFT);
            return;
        }
    }

    public void SetFocus(int focus)
    {
        this.focus = focus;
        // All slots are reset before one is highlighted, so NONE leaves every slot unhighlighted.
        for (int i = 0; i < selections.Length; ++i)
        {
            selections[i].spriteName = "Ingame_Loading_Pic_Wifi_01";
        }

        if (this.focus >= 0)
        {
            selections[focus].spriteName = "Ingame_Loading_Pic_Wifi_03";
        }
    }

    public int GetFocus()
    {
        return focus;
    }

    private void Execute()
    {
        // NONE matches no case and only closes the panel.
        switch (focus)
        {
            case UP:
                {
                    Ingame_Panel<Ingame_Basic>.inst.OnClickMoveBtn();
                    break;
                }
            case DOWN:
                {
                    Ingame_Panel<Ingame_Basic>.inst.OnClickChangeStanceBtn();
                    break;
                }
            case RIGHT:
                {
                    Ingame_Panel<Ingame_Basic>.inst.OnClickMyInfo();
                    break;
                }
            case LEFT:
                {
                    Ingame_Panel<Ingame_Basic>.inst.OnClickRestBtn();
                    break;
                }
        }

        close();
    }

}
