/// <summary>
/// Two spectator views, a detail view and a minimap view; DetailView is the zero value.
/// </summary>
public enum SpectatorSceneType
{
	DetailView,
	MinimapView
}
