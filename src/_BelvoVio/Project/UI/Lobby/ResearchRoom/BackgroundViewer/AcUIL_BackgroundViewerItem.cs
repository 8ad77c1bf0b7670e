
using UnityEngine;

using BlackSurvival.Model;
using BlackSurvival.Resource;

public class AcUIL_BackgroundViewerItem : MonoBehaviour
{
}
