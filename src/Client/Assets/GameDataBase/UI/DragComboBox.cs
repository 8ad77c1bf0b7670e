/*
 * Forwards scroll-wheel and drag input from this UI object to the bound combo box, scaling drag
 * distance down.
 */
using UnityEngine;

public class UIDragComboBox : MonoBehaviour
{
	static float dragFactor = 0.02f;
	private ArchComboBox comboBox;

	public void Bind(ArchComboBox comboBox)
	{
		this.comboBox = comboBox;
	}

	private void OnScroll(float delta)
	{
		if (comboBox != null)
		{
			comboBox.Scroll(delta);
		}
	}

	/// <summary>
	/// Only the vertical drag component is used: a 50-unit drag becomes a scroll of 50 × 0.02 =
	/// 1.0.
	/// </summary>
	private void OnDrag(Vector2 vec)
	{
		if (comboBox != null)
		{
			comboBox.Scroll(vec.y * dragFactor);
		}
	}
}
