/*
 * Asset kinds: BEARPOINT 0, EXPERIMENT_MEMORY 1, GEM 2, GOLD 3.
 */
namespace BlackSurvival.Model
{
	public enum AssetType
	{
		BEARPOINT,
		EXPERIMENT_MEMORY,
		GEM,
		GOLD
	}
}
