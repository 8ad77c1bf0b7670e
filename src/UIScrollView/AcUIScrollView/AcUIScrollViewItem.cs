/*
 * Base for scroll view items: Init links the item to its parent UIScrollView, then runs subclass
 * setup.
 */
using UnityEngine;

public abstract class AcUIScrollViewItem : UIDragScrollView
{
    public void Init()
	{
		scrollView = NGUITools.FindInParents<UIScrollView>(transform);
		_Init();
    }
	protected abstract void _Init();
	public abstract void SetData(object data);
}
