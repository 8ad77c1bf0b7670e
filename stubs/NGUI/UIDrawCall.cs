// Stand-in for NGUI's UIDrawCall: the batch a widget is drawn in; only its material is read.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public Material dynamicMaterial { get; set; }
}
