using BlackSurvival.Model;

/// <summary>
/// 무기 종류의 이름, 아이콘, 타격음.
/// </summary>
public static class WeaponTypeExtension
{
    public static string GetName(this AcE_WEAPON_TYPE weaponType)
    {
        return LocalizationDB.Dynamic("WeaponType/Name/" + weaponType);
    }

    public static string GetIconName(this AcE_WEAPON_TYPE weaponType)
    {
        return "WeaponIcon_" + weaponType;
    }

    public static AcE_SOUND_FX_TYPE GetSoundFXType(this AcE_WEAPON_TYPE weaponType)
    {
        return weaponType == AcE_WEAPON_TYPE.GUN ? AcE_SOUND_FX_TYPE.EFFECT_GUN : AcE_SOUND_FX_TYPE.EFFECT_BLUNT;
    }
}
