// Stand-in for NGUI's UIDragScrollView: marks an item as dragging the scroll view it belongs to.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
