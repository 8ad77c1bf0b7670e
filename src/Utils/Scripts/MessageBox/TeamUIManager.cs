/*
 * An empty MonoBehaviour with an explicit parameterless constructor; it holds no state and no
 * behavior.
 */
using UnityEngine;
using BlackSurvival.Model;

public class TeamUIManager : MonoBehaviour
{
    public TeamUIManager()
    {
    }
}
