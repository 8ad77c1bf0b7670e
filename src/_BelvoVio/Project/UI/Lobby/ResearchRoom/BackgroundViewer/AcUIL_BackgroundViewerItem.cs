using AC;

using UnityEngine;

using BlackSurvival.Define;
using BlackSurvival.Model;
using BlackSurvival.Resource;

public class AcUIL_BackgroundViewerItem : MonoBehaviour
{
}
