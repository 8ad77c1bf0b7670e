/*
 * A screen part that its scene shows or hides by toggling the GameObject, and drives through
 * change, close and back hooks.
 */
using UnityEngine;

public abstract class AcUIPart : MonoBehaviour
{
	
	public abstract void _ChangePart();
	public abstract void _ClosePart();
    public abstract bool _OnBack();

	private AcUIScene _scene;
	public AcUIScene p_scene{ get{ return _scene; } set{ _scene = value; } }

	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}
}
