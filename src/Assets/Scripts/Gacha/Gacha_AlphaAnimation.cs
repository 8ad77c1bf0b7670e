using UnityEngine;

public class Gacha_AlphaAnimation : MonoBehaviour 
{
	private UIWidget textwid;
	private float alp;
	private bool turn;

	// Use this for initialization
	void Start () 
	{
		textwid = gameObject.GetComponent<UIWidget>();
		alp = 1;
		turn = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		textwid.alpha = alp;

		if(turn == false && alp > 0.4f)
		{
			alp -= 0.025f;
			if(alp <= 0.4f)
			{
				turn = true;
			}
		}

		if(turn == true)
		{
			alp += 0.025f;
			if(alp >= 1)
			{
				turn = false;
			}
		}
	}

}
