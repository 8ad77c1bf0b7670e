/*
 * Switches root motion on the assigned Animator from an integer flag.
 */
using UnityEngine;

public class RootMotion : MonoBehaviour
{
    /// <summary>
    /// 0 disables, 1 enables; any other value leaves the setting as it was.
    /// </summary>
    public void SetRootMotion(int aa)
    {
        if (aa == 0)
        {
            this.animator.applyRootMotion = false;
            return;
        }

        if (aa == 1)
        {
            this.animator.applyRootMotion = true;
        }
    }

    public Animator animator;
}
