/// <summary>
/// Atlas kinds that can be requested; None comes first, valued zero.
/// </summary>
public enum AcE_ATLAS_TYPE
{
	None,
	Common,
	EffectTotal,
	IngameUI_1st,
	LobbyUI,
	LobbyUI_2nd,
	LobbyUI_4th,
	MiniMap,
	PotentialIcons,
	StatusIcons
}
