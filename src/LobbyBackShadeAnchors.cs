/*
 * Stretches the target widget to fill the UI root through anchors, grows it by 5 units in width
 * and height, and sizes an optional trigger collider to the widget or, when there is no widget, to
 * the screen.
 */
using DG.Tweening;
using UnityEngine;

public class LobbyBackShadeAnchors : MonoBehaviour
{
	private void Awake()
	{
		if (this.targetWidget != null)
		{
			this.SetAnchors(this.targetWidget);
		}
		this.SetBoxCollider(this.targetCollider, this.targetWidget);
	}

	private void SetAnchors(UIWidget sprite)
	{
		sprite.leftAnchor = new UIRect.AnchorPoint(0f)
		{
			target = this.root.transform
		};
		sprite.rightAnchor = new UIRect.AnchorPoint(1f)
		{
			target = this.root.transform
		};
		sprite.bottomAnchor = new UIRect.AnchorPoint(0f)
		{
			target = this.root.transform
		};
		sprite.topAnchor = new UIRect.AnchorPoint(1f)
		{
			target = this.root.transform
		};
		// Anchors resolve only on enable; Update applies them now, so the 5-unit growth added next
		// is not undone by later anchor updates.
		sprite.updateAnchors = UIRect.AnchorUpdate.OnEnable;
		sprite.Update();
		sprite.width += 5;
		sprite.height += 5;
	}

	private void SetBoxCollider(BoxCollider2D collider, UIWidget widget)
	{
		if (collider == null)
		{
			return;
		}
		collider.isTrigger = true;
		if (widget == null)
		{
			// With no widget, the collider covers the screen size in pixels.
			collider.size = new Vector2((float)Screen.width, (float)Screen.height);
		}
		else
		{
			collider.size = new Vector2(widget.localSize.x, widget.localSize.y);
		}
	}

	public UIRoot root;

	public UIWidget targetWidget;

	public BoxCollider2D targetCollider;

	private const int faddingValue = 5;
}
