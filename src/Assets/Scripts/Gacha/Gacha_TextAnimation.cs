/*
 * On every enable, fills this sprite from 0 by 0.05 per frame, so it is full after 20 frames.
 */
using UnityEngine;

public class Gacha_TextAnimation : MonoBehaviour 
{
	private float time;
	private UISprite sprite;

	void OnEnable()
	{
		sprite = GetComponent<UISprite>();
		sprite.fillAmount = 0;
	}

	void Update()
	{
		if(sprite.fillAmount < 1)
		{
			sprite.fillAmount += 0.05f;
		}
	}
}
