/*
 * Empty class, so it carries only what the AcSingleton base provides.
 */
using UnityEngine;

public class HelpShiftObject : AcSingleton<HelpShiftObject>
{

}
