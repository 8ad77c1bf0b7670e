/*
 * Reveals an item frame by frame: the white fill grows by 0.02 per frame, about 50 frames, then
 * the item alpha grows by 0.05 per frame; OnDisable resets both for the next show.
 */
using UnityEngine;

public class Gacha_Show : MonoBehaviour 
{
	private float white_y;
	private float item_a;
	private UITexture white_tex;
	private UIWidget item;

	// Use this for initialization
	void Start () 
	{
		white_tex = gameObject.GetComponent<UITexture>();
		item = gameObject.transform.Find("Texture_Widget").gameObject.GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		white_tex.fillAmount = white_y;
		white_y += 0.02f;

		if(white_y >= 1)
		{
			item.alpha = item_a;
			item_a += 0.05f;
		}
	}

	void OnDisable()
	{
		white_tex.fillAmount = 0;
		item.alpha = 0;
		white_y = 0;
		item_a = 0;

	}
}
