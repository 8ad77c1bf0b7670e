/*
 * Talk record for one character. It holds the character's partner and message number, plus
 * delegates bound to that character, so the talk manager can read position, facing and active
 * state and start the talk without referencing the character directly.
 */
using System;

public class SDTalkInformation
{
    public bool Interactable { get; set; }
    public int MesseageNumber { get; set; }
    public int InteractSkinCode { get; set; }
    public int SkinCode { get; set; }
    public Action<int, int> talkCallback;
    public Func<InteractDirection> interactDirectionFunc;
    public Func<float> currentPostionXFunc;
    public Func<bool> activeSelfFuc;

    public SDTalkInformation(SDCharacter character)
    {
        Reset();
        SkinCode = character.SkinCode;
        talkCallback = character.StartTalk;
        interactDirectionFunc = character.GetSDInteractDirection;
        currentPostionXFunc = character.GetCurrentPosX;
        activeSelfFuc = character.ActiveSelf;
    }

    /// <summary>
    /// Makes the character available to talk again and clears its partner and message number.
    /// </summary>
    public void Reset()
    {
        Interactable = true;
        InteractSkinCode = 0;
        MesseageNumber = 0;
    }

    public void Talk()
    {
        if (talkCallback != null)
        {
            talkCallback(InteractSkinCode, MesseageNumber);
        }
    }
}
