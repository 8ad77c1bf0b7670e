/*
 * Abstract base for spectator item slots, which either clear or show one field item.
 */
using UnityEngine;

public abstract class SpectatePlayerItemSlot : MonoBehaviour
{
    public abstract void Clear();
    public abstract void UpdateSlot(BlackSurvival.Model.FieldItem item);
}
