/*
 * A tab entry that shows a label, with or without a sprite, and can stretch itself vertically to
 * fit a parent. Awake must run before setTab or setParent, because it finds the Label and Sprite
 * children.
 */
using UnityEngine;

public class ContainerTabItem : MonoBehaviour
{
	private UIWidget widget;
	private UILabel label;
	private UISprite sprite;
	private ArchTweenButton button;

	void Awake()
	{
		widget = GetComponent<UIWidget>();
		label = AcGameObject.FindComponent<UILabel>(transform, "Label");
		sprite = AcGameObject.FindComponent<UISprite>(transform, "Sprite");
		if(button == null) button = gameObject.AddComponent<ArchTweenButton>();
	}

	public void setTab(string label)
	{
		this.label.text = label;
		sprite.gameObject.SetActive(false);
	}

	public void setTab(string label, string sprite)
	{
		this.label.text = label;
		this.sprite.spriteName = sprite;
		this.sprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// Puts the top edge one unit above the parent's top and the bottom edge one unit below its
	/// bottom. Returns this so calls can be chained.
	/// </summary>
	public ContainerTabItem setParent(Transform parent)
	{
		widget.topAnchor.target = parent;
		widget.topAnchor.absolute = 1;
		widget.bottomAnchor.target = parent;
		widget.bottomAnchor.absolute = -1;
		widget.UpdateAnchors();
		return this;
	}
}
