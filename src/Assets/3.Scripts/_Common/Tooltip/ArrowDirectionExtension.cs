/*
 * Extension methods for PanelTooltip.ArrowDirection. They turn an arrow direction into a fixed 2D
 * offset and into the matching UpDownEffect direction. Any direction without a case gives a zero
 * offset and Direction.NONE.
 */
using UnityEngine;

public static class TooltipArrowDirectionExtension
{
	/// <summary>
	/// Each case returns a fixed offset. LEFT and RIGHT mirror each other across the vertical axis.
	/// </summary>
	public static Vector2 GetPosition (this PanelTooltip.ArrowDirection arrow)
	{
		switch (arrow) {
		case PanelTooltip.ArrowDirection.BOTTOM:
			return new Vector2 (0f, -150f);
		case PanelTooltip.ArrowDirection.TOP:
			return new Vector2 (0f, -65f);
		case PanelTooltip.ArrowDirection.LEFT:
			return new Vector2 (-179.5f, -106.4f);
		case PanelTooltip.ArrowDirection.RIGHT:
			return new Vector2 (179.5f, -106.4f);
		case PanelTooltip.ArrowDirection.BOTTOM_LEFT:
			return new Vector2 (-139.2f, -150.7f);
		default:
			return Vector2.zero;
		}
	}

	public static UpDownEffect.Direction GetDirection (this PanelTooltip.ArrowDirection arrow)
	{
		switch (arrow) {
		case PanelTooltip.ArrowDirection.BOTTOM:
		// BOTTOM_LEFT uses the same DOWN direction as BOTTOM, although its offset is different.
		case PanelTooltip.ArrowDirection.BOTTOM_LEFT:
			return UpDownEffect.Direction.DOWN;
		case PanelTooltip.ArrowDirection.TOP:
			return UpDownEffect.Direction.UP;
		case PanelTooltip.ArrowDirection.LEFT:
			return UpDownEffect.Direction.LEFT;
		case PanelTooltip.ArrowDirection.RIGHT:
			return UpDownEffect.Direction.RIGHT;
		default:
			return UpDownEffect.Direction.NONE;
		}
	}
}
