/// <summary>
/// Maps each MaskScale to a width and height, and each MaskPosition to an x and y, which
/// AlphaMask.SetMask uses as the texture's UV rectangle. Every lookup is a switch over fixed
/// constants, and any value not listed falls back to 0. For example, Frame scale with Frame
/// position gives a rectangle at (-0.056, 0.25) sized 1.054 by 0.545. LargeButton returns 0 for
/// both width and height. A new scale or position needs a case in both of its methods, or the
/// missing axis quietly becomes 0.
/// </summary>
public static class MaskExtension
{
    public static float GetWidth(this MaskScale maskType)
    {
        switch (maskType)
        {
            case MaskScale.Profile:
                return 3.26f;

            case MaskScale.SmallButton:
                return 2.358f;

            case MaskScale.MiddleButton:
                return 1.7f;

            case MaskScale.LargeButton:
                return 0f;

            case MaskScale.MailBox:
                return 3.5f;

            case MaskScale.PopUp:
                return 0.688f;

            case MaskScale.Frame:
                return 1.054f;

            case MaskScale.Record:
                return 1.25f;

            default:
                return 0f;
        }
    }

    public static float GetHight(this MaskScale maskType)
    {
        switch (maskType)
        {
            case MaskScale.Profile:
                return 1.396f;

            case MaskScale.SmallButton:
                return 2.765f;

            case MaskScale.MiddleButton:
                return 2.9f;

            case MaskScale.LargeButton:
                return 0f;

            case MaskScale.MailBox:
                return 2.65f;

            case MaskScale.PopUp:
                return 0.6f;

            case MaskScale.Frame:
                return 0.545f;

            case MaskScale.Record:
                return 2.9f;

            default:
                return 0f;
        }
    }

    public static float GetRextX(this MaskPosition maskPosition)
    {
        switch (maskPosition)
        {
            case MaskPosition.MainCharacter:
                return -0.9667f;

            case MaskPosition.SelectCharacter1:
                return -0.5064f;
                
            case MaskPosition.Upgrade:
                return -1.05f;

            case MaskPosition.MailBox:
                return 0.05f;

            case MaskPosition.Dictionary:
                return -0.33f;

            case MaskPosition.Frame:
                return -0.056f;

            case MaskPosition.PopUp:
                return 0.1567f;

            case MaskPosition.Revival:
                return -1.047f;

            case MaskPosition.Record:
                return -0.57f;

            default:
                return 0;
        }
    }

    public static float GetRextY(this MaskPosition maskPosition)
    {
        switch (maskPosition)
        {
            case MaskPosition.MainCharacter:
                return -1.4f;

            case MaskPosition.SelectCharacter1:
                return -0.3155f;

            case MaskPosition.Upgrade:
                return -0.192f;

            case MaskPosition.MailBox:
                return -1.6f;

            case MaskPosition.Dictionary:
                return -1.6f;

            case MaskPosition.Frame:
                return 0.25f;

            case MaskPosition.PopUp:
                return 0.199f;

            case MaskPosition.Revival:
                return -0.192f;

            case MaskPosition.Record:
                return -2.2f;

            default:
                return 0;
        }
    }
}
