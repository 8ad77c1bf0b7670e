/*
 * Shrinks this object on screens whose height-to-width ratio is at least 0.65, always starting
 * from the scale recorded in Awake.
 */
using UnityEngine;

public class Gacha_FxResize : MonoBehaviour 
{
	private float size_x;
	private float size_y;
	private float size_z;
	private float res_x;
	private float res_y;
	private float res;
	private float math;

	void Awake()
	{
		size_x = gameObject.transform.localScale.x;
		size_y = gameObject.transform.localScale.y;
		size_z = gameObject.transform.localScale.z;
	}


	// Use this for initialization
	void OnEnable () 
	{
		res_x = Screen.width;
		res_y = Screen.height;
		res = (float)res_y / res_x;	
		// For example, 1024x768 gives ratio 0.75 and factor 0.75; at 1920x1080 the ratio is 0.5625
		// and the scale is left unchanged.
		math = 1 - (res - 0.5f);

		if(res >= 0.65)
		{
			transform.localScale = new Vector3(size_x*math,size_y*math,size_z*math);
		}
	}
	

}
