// Stand-in for NGUI's UITexture: a widget showing a texture; keeps texture, material, shader and UV rectangle.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public Shader shader { get; set; }
}
