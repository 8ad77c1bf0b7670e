// Stand-in for NGUI's UIPlayAnimation: plays an animation when its object is hovered or clicked; the game only
// switches it on and off.
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
}
