/*
 * Derives a weapon type's display name, icon sprite name and hit sound. The name and icon are
 * built from the enum member's name, and the sound is chosen by a switch.
 */
using BlackSurvival.Model;

/// <summary>
/// 무기 종류의 이름, 아이콘, 타격음.
/// </summary>
public static class WeaponTypeExtension
{
    public static string GetName(this AcE_WEAPON_TYPE weaponType)
    {
        // The key uses the enum's name; for example, BLADE looks up "WeaponType/Name/BLADE".
        return LocalizationDB.Dynamic("WeaponType/Name/" + weaponType);
    }

    public static string GetIconName(this AcE_WEAPON_TYPE weaponType)
    {
        return "WeaponIcon_" + weaponType;
    }

    public static AcE_SOUND_FX_TYPE GetSoundFXType(this AcE_WEAPON_TYPE weaponType, bool useSilencer)
    {
        switch (weaponType)
        {
            case AcE_WEAPON_TYPE.BLUNT: return AcE_SOUND_FX_TYPE.WEAPON_BLUNT;
            case AcE_WEAPON_TYPE.BOW: return AcE_SOUND_FX_TYPE.WEAPON_BOW;
            case AcE_WEAPON_TYPE.BLADE: return AcE_SOUND_FX_TYPE.WEAPON_BLADE;
            // GUN is the only type whose sound depends on the silencer flag.
            case AcE_WEAPON_TYPE.GUN: return useSilencer ? AcE_SOUND_FX_TYPE.USE_SILENCER : AcE_SOUND_FX_TYPE.WEAPON_GUN;
            case AcE_WEAPON_TYPE.STAB: return AcE_SOUND_FX_TYPE.WEAPON_PIERCE;
            case AcE_WEAPON_TYPE.THROW: return AcE_SOUND_FX_TYPE.WEAPON_THROW;
            // Any type not listed, including new ones, uses the punch sound.
            default: return AcE_SOUND_FX_TYPE.WEAPON_PUNCH;
        }
    }
}
