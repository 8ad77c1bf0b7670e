/*
 * Base for one settings tab page: subclasses report their tab type, show and close, and may
 * consume back presses.
 */
using UnityEngine;

public abstract class AcUIL_SettingBase : MonoBehaviour
{
    public abstract AcUIL_SettingPopup.AcE_SettingType GetSettingType();
    public abstract void Show();
    public abstract void Close();
    public bool OnBack()
    {
        return _OnBack();
    }

    protected virtual bool _OnBack()
    {
        return false;
    }
}
