// Stand-in for NGUI's UIButton: a click (the OnClick message sent to its object) runs its onClick list.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected virtual void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}
