/*
 * Start-up step that calls End immediately and does nothing else.
 */
using UnityEngine;

public class AcUIS_Step_InitWelnonia : AcUIS_StepBase
{
    protected override void _Excute()
    {
        End();
    }
}
