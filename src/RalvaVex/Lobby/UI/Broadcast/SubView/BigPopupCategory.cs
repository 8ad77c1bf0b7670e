/// <summary>
/// The three big popup views, valued 0 to 2 in order.
/// </summary>
public enum BigPopupCategory
{
	BroadcastReadyView,
	BroadcastSettingView,
	MatchingReadyView
}
