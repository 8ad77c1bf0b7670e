/*
 * Provides no-op scene changes and a back handler that reports every back press as unhandled.
 */
using UnityEngine;

public class AcUIGlobal : MonoBehaviour
{
    public virtual void ChangeScene(AcE_UI_SCENE type, AcE_UI_PART part) { }
    public virtual bool OnBack()
    {
        return false;
    }
}
