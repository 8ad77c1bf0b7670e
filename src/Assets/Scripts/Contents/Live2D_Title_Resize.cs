/*
 * Fits the "title_jackie" Live2D child to the screen aspect, recomputing only when the screen size
 * changes. Screens taller than a 0.6 height-to-width ratio get a larger scale and a lower
 * position. OnDestroy releases the render textures of the model's mask controllers.
 */
using UnityEngine;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework;
using Live2D.Cubism.Rendering;
using Live2D.Cubism.Rendering.Masking;

public class Live2D_Title_Resize : MonoBehaviour
{
	public Transform _parent;
	private GameObject live2d;
	private float pre_width;
	private float pre_height;

	void Awake()
	{
		live2d = transform.Find("title_jackie").gameObject;
	}

	void OnDestroy()
	{
		if (this.live2d == null)
			return;
		CubismMaskController[] csmmasks = this.live2d.GetComponentsInChildren<CubismMaskController>();
		if (csmmasks == null)
			return;
		foreach (CubismMaskController denString in csmmasks)
		{
			// Frees each mask controller's render texture.
			denString.MaskTexture.DeleteRenderTexture();
		}
	}

	void Update ()
	{
		// The cached size starts at zero, so the first frame always computes.
		if (pre_width == Screen.width && pre_height == Screen.height)
			return;

		pre_width = Screen.width;
		pre_height = Screen.height;

		float height_ratio = (pre_height / pre_width);

		if (height_ratio > 0.6f)
		{
			// Example at 1024x768 with parent y 0: the ratio is 0.75 and the scale is
			// 2.7*0.75/0.56 ≈ 3.62. ratio_y is 200-75=125, so y is 125-51.25=73.75.
			float scale_ratio = 2.7f * (height_ratio / 0.56f);
			float parent_y = _parent.transform.localPosition.y;
			float ratio_y = 200.0f - (height_ratio * 100) + parent_y;

			gameObject.transform.localPosition = new Vector3(0f, ratio_y - (ratio_y * 0.41f), 0f);
			live2d.transform.localScale = new Vector3(scale_ratio, scale_ratio, 1f);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			// Ratios up to 0.6, such as 1920x1080 at 0.5625, use the base scale 2.7 at the origin.
			live2d.transform.localScale = new Vector3(2.7f, 2.7f, 1f);
		}
	}
}
