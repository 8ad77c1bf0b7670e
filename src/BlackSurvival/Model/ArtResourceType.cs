/*
 * Art resource kinds: Sprite is 0 and Texture is 1.
 */
namespace BlackSurvival.Model
{
	public enum ArtResourceType
	{
		Sprite,
		Texture
	}
}
