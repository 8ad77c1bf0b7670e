// Stand-in for NGUI's UIRoot: the top of a UI hierarchy; the active roots are listed.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	protected virtual void OnEnable() { list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }
}
