/*
 * Shows a popup that holds a Live2D skin and mirrors it to either side of the research-room panel.
 * Open resolves the child references once (Init) and lays out frame, content and reverse button
 * against that panel's edges (Reset). It then activates the popup and sets the static
 * SkinRenderer.clickCallbackBlock, which Close clears again. Reverse flips the layout
 * horizontally, and each Play_ method asks skinRenderer for one fixed motion name.
 */
using UnityEngine;

public class Live2DPopup : MonoBehaviour
{
	public UIScrollView scrollView;

	public SkinRenderer skinRenderer;

	private Transform popupPanel;

	private Transform popupFrame;

	private UIWidget contentWidget;

	private Transform reverseButton;

	private bool isOpen;

	/// <summary>
	/// Looks up each child only while its field is still null, so repeated calls are cheap. Reset
	/// dereferences all four fields, so Init must run first.
	/// </summary>
	private void Init()
	{
		if (popupPanel == null)
		{
			popupPanel = AcGameObject.FindComponent<Transform>(base.transform, "PopupPanel");
		}
		if (reverseButton == null)
		{
			reverseButton = AcGameObject.FindComponent<Transform>(base.transform, "Reverse");
		}
		if (popupFrame == null)
		{
			popupFrame = AcGameObject.FindComponent<Transform>(base.transform, "PopupPanel/Frame");
		}
		if (contentWidget == null)
		{
			contentWidget = AcGameObject.FindComponent<UIWidget>(scrollView.transform, "WrapContent");
		}
	}

	public void Open()
	{
		Init();
		Reset();
		base.gameObject.SetActive(true);
		isOpen = true;
		scrollView.ResetPosition();
		// The flag is static and shared by every SkinRenderer, so it stays set until Close runs on
		// this popup.
		SkinRenderer.clickCallbackBlock = true;
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
		isOpen = false;
		SkinRenderer.clickCallbackBlock = false;
	}

	public bool IsOpen()
	{
		return isOpen;
	}

	public void Reset()
	{
		// NGUI orders worldCorners as bottom-left, top-left, top-right, bottom-right, so index 2
		// is the panel's right edge. Only its x is used, converted into popupPanel space with y
		// forced to 0.
		Vector3 vector = popupPanel.InverseTransformPoint(new Vector3(AcSingleton<AcUIManager>.Instance.p_researchRoom.GetComponent<UIPanel>().worldCorners[2].x, 0f));
		if (AcSingleton<AcUserConfig>.Instance.GetDisplayCutout())
		{
			// With a display cutout the frame is pulled 100 units in from that right edge.
			vector.x -= 100f;
		}
		popupFrame.localPosition = vector;
		// Sets the content's x to half its width left of the frame's x: with the frame at 500 and
		// a width of 400, the content sits at 300.
		contentWidget.transform.localPosition = new Vector3(vector.x - contentWidget.width / 2, 0f);
		// Scales go back to positive here, undoing any mirroring left by Reverse.
		popupFrame.localScale = Vector3.one;
		// The reverse button takes the x of corner 0, the panel's left edge, on the side opposite
		// the frame.
		reverseButton.localPosition = new Vector3(popupPanel.InverseTransformPoint(new Vector3(AcSingleton<AcUIManager>.Instance.p_researchRoom.GetComponent<UIPanel>().worldCorners[0].x, 0f)).x, 0f);
		reverseButton.localScale = Vector3.one;
	}

	/// <summary>
	/// Negates x and flips the x scale on frame, content and button, so a second call restores the
	/// layout from Reset. Positions passed through a Vector2 come back with z set to 0.
	/// </summary>
	public void Reverse()
	{
		Vector2 vector = popupFrame.localPosition;
		vector.x = 0f - vector.x;
		popupFrame.localPosition = vector;
		popupFrame.localScale = new Vector3(0f - popupFrame.localScale.x, 1f, 1f);
		Vector3 localPosition = contentWidget.transform.localPosition;
		localPosition.x = 0f - localPosition.x;
		contentWidget.transform.localPosition = localPosition;
		Vector2 vector2 = reverseButton.localPosition;
		vector2.x = 0f - vector2.x;
		reverseButton.localPosition = vector2;
		reverseButton.localScale = new Vector3(0f - reverseButton.localScale.x, 1f, 1f);
	}

	public void Play_Idle()
	{
		skinRenderer.PlayMotion("Idle", 0f);
	}

	public void Play_Touch()
	{
		skinRenderer.PlayMotion("touch", 0f);
	}

	public void Play_Surprise()
	{
		skinRenderer.PlayMotion("E_surprise", 0f);
	}

	public void Play_Success()
	{
		skinRenderer.PlayMotion("E_success", 0f);
	}

	public void Play_Failed()
	{
		skinRenderer.PlayMotion("E_failed", 0f);
	}

	public void Play_Attack()
	{
		skinRenderer.PlayMotion("attack", 0f);
	}

	public void Play_Damaged()
	{
		skinRenderer.PlayMotion("damage", 0f);
	}

	public void Play_Rest()
	{
		skinRenderer.PlayMotion("E_rest", 0f);
	}

	public void Play_Victory()
	{
		skinRenderer.PlayMotion("victory", 0f);
	}
}
