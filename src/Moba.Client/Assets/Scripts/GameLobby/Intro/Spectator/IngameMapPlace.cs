/*
 * Holds a private ButtonProperty field and defines no behavior.
 */
using UnityEngine;
using BlackSurvival.Model.Spectator;

public class IngameMapPlace : MonoBehaviour
{
    private ButtonProperty property;
}
