/*
 * Each frame, moves the "Eye_FX" child to the local position of vertex vertex_num of the
 * "Drawables/eyefx" drawable, so the effect follows the deforming mesh. vertex_num must be below
 * the vertex count, or the array index throws.
 */
using UnityEngine;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework;
using Live2D.Cubism.Rendering;

public class Live2D_VertexPosition : MonoBehaviour {
    private CubismDrawable draw;
	public int vertex_num;

	private Vector3[] vector;
	private GameObject obj;

	void Start()
	{
		draw = AcGameObject.FindComponent<CubismDrawable>(this.transform, "Drawables/eyefx");
		obj = transform.Find("Eye_FX").gameObject;
	}

	void Update()
	{
		if (draw != null && obj != null)
		{
			vector = draw.VertexPositions;
			obj.transform.localPosition = new Vector3(vector[vertex_num].x, vector[vertex_num].y, vector[vertex_num].z);
		}
	}
}
