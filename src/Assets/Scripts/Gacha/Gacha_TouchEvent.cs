/*
 * Frame-counted hold effect. While press() has set presscheck, each Update grows the background by
 * 6, adds 0.025 to the finger fill and moves the effect down 6.2. After release, it runs the same
 * steps backward until the height is back at 8.
 */
using UnityEngine;

public class Gacha_TouchEvent : MonoBehaviour 
{

	private UISprite bg;
	private UISprite finger;
	public Animator anim;
	public ParticleSystem fx;
	private int bg_y = 8;
	private float finger_y;
	private float fx_y = 128f;
	private Transform fx_pos;
	public bool presscheck;


	// Use this for initialization
	void Start () 
	{
		bg = gameObject.transform.Find ("GlowAnimation/BgGlow").gameObject.GetComponent<UISprite> ();
		finger = gameObject.transform.Find ("GlowAnimation/FingerGlow").gameObject.GetComponent<UISprite> ();
		fx_pos = fx.gameObject.transform;
		bg.enabled = false;
	}

	public void press()
	{
		presscheck = true;
	}

	public void release()
	{
		presscheck = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// Starting at 8 in steps of 6, the height reaches exactly 260 after 42 frames of holding.
		if(presscheck == true && bg_y < 260)
		{
			if(bg.enabled == false)
				bg.enabled = true;
			fx.Play ();
			anim.Play("Gacha_Text_On");
			bg.SetDimensions(240, bg_y);
			finger.fillAmount = finger_y;
			fx_pos.localPosition = new Vector3 (0, fx_y, 0);
			fx_y -= 6.2f;
			finger_y += 0.025f;
			bg_y += 6;
		}
		else if(bg_y > 8 && bg_y < 260)
		{
			anim.Play("Gacha_Text_Off");
			bg.SetDimensions(240, bg_y);
			finger.fillAmount = finger_y;
			fx_pos.localPosition = new Vector3 (0, fx_y, 0);
			fx_y += 6.2f;
			finger_y -= 0.025f;
			bg_y -= 6;
		}
		else if(bg_y >= 250)
		{
			anim.Play("Gacha_Success");
			fx.Stop();
		}
		// Back at the start height, the background is hidden and the effect stopped.
		if(bg_y <= 8)
		{
			if(bg.enabled == true)
				bg.enabled = false;
			fx.Stop();
		}
	}

	/// <summary>
	/// Restores the starting values so the next enable begins a fresh hold.
	/// </summary>
	void OnDisable()
	{
		finger.fillAmount = 0;
		bg.SetDimensions(240, 8);
		fx_pos.localPosition = new Vector3 (0, fx_y, 0);
		fx_y = 128;
		bg_y = 8;
		finger_y = 0f;
	}
	
}
