/*
 * Bow tab part: each time the part is changed to, its AcUIL_Character scene reloads the list for
 * BOW; closing does nothing and _OnBack returns false.
 */
using UnityEngine;
using BlackSurvival.Model;

//-----------------------------------------------------------------------------------------------------
public class AcUIL_CharacterPart_Bow : AcUIPart
{
    public override void _ChangePart()
    {
        (p_scene as AcUIL_Character).UpdateData(AcE_WEAPON_TYPE.BOW);
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

}
