/*
 * Drives extra effects on a Live2D model. These include a random blink delay, a brief orange tint,
 * particle systems, and named parts under "Drawables" that can be switched on and off. The part
 * switch state is saved in PlayerPrefs under a key built from the parent's name, so every model
 * under a parent of that name shares it. OnEnable reapplies the saved state, except in the ingame
 * skin renderer, where every listed part is shown.
 */
using UnityEngine;
using System.Collections;
using Live2D.Cubism.Rendering;
using Live2D.Cubism.Framework;

public class Live2D_Effect : MonoBehaviour
{
	public string[] parts_name;
	[HideInInspector]
	public bool parts_switch;
	[HideInInspector]
	public bool parts_check;
	private Animator anim;
	private CubismEyeBlinkController blink;
	private float blinktime_min = 0.3f;
	private float blinktime_max = 0.05f;
	private float animspeed;
	[HideInInspector]
	public CubismRenderController crender;	
	private float colorchange_time = 0.2f;
	private Color colorchange_color = new Color(0.9f, 0.4f, 0.1f, 1.0f);
	private ParticleSystem fx;
	private ParticleSystem target_fx;
	private ParticleSystem[] fx_all;
	private float _resetTime;
	[HideInInspector]
	public string cha_num;

	void Awake()
	{
		this.anim = gameObject.GetComponent<Animator>();
		this.blink = gameObject.GetComponent<CubismEyeBlinkController>();
		this.fx = gameObject.GetComponentInChildren<ParticleSystem>();
		this.parts_switch = true;
		// For a parent named "Cha01" the key is "Cha01_Switch".
		cha_num = transform.parent.name + "_Switch";
	}
	void OnEnable()
	{
		this.blink.EyeOpening = 1.0f;

		// parts_check is true only when at least one part name is configured.
		if (parts_name.Length == 0)
		{
			parts_check = false;
		}
		else
		{
			parts_check = true;
		}

		// Needs three levels of ancestors, otherwise the chained parent access throws. This branch
		// shows all parts without touching the saved preference.
		if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Ingame) && transform.parent.parent.parent.name == "IngameSkinRenderer")
		{
			for (int i = 0; i < parts_name.Length; i++)
				gameObject.transform.Find("Drawables/" + parts_name[i]).gameObject.SetActive(true);
		}
		else
		{
			// With no saved key, the parts keep their current state. A saved value other than "On"
			// or "Off" is ignored.
			if (PlayerPrefs.HasKey(cha_num) == true)
			{
				if (PlayerPrefs.GetString(cha_num) == "On")
				{
					Parts_Switch_On();
					parts_switch = true;
				}
				else if (PlayerPrefs.GetString(cha_num) == "Off")
				{
					Parts_Switch_Off();
					parts_switch = false;
				}
			}
		}
	}
	void Update()
	{
		// A second reset path: startchange sets 0.5 seconds here, which runs out after the
		// coroutine's own 0.2 second reset.
		if (_resetTime > 0.0f)
		{
			_resetTime -= Time.deltaTime;
			if (_resetTime <= 0.0f)
				this.crender.RenderColor = Color.white;
		}
	}
	public void blinktime()
	{
		animspeed =  Random.Range(blinktime_min, blinktime_max);
			anim.SetFloat("blinkdelay", animspeed);
	}
	public void colorchange()
	{
		// The render controller is fetched again on every call. Update only reads crender once
		// _resetTime has been set, which happens after this assignment.
		this.crender = gameObject.GetComponent<CubismRenderController>();
		crender.RenderColor = colorchange_color;
		// The coroutine is started by its string name, so renaming startchange breaks this call.
		StartCoroutine("startchange");
	}

	IEnumerator startchange()
	{
		this._resetTime = 0.5f;
		yield return new WaitForSeconds(colorchange_time);
		crender.RenderColor = Color.white;
	}
	public void fxstart()
	{
		this.fx.Play();
	}
	public void fxstop()
	{
		this.fx.Stop();
	}
	public void fxclear()
	{
		this.fx.Stop();
		this.fx.Clear();
	}
	public void fxstart_target(string name)
	{
		// A missing child makes Find return null and throws. target_fx keeps whichever system was
		// used last.
		target_fx = transform.Find(name).gameObject.GetComponent<ParticleSystem>();
		target_fx.Play();
	}
	public void fxstop_target(string name)
	{
		target_fx = transform.Find(name).gameObject.GetComponent<ParticleSystem>();
		target_fx.Stop();
	}
	public void fxclear_target(string name)
	{
		target_fx = transform.Find(name).gameObject.GetComponent<ParticleSystem>();
		target_fx.Stop();
		target_fx.Clear();
	}
	public void fx_allclear()
	{
		// GetComponentsInChildren includes this object's own system but, by default, skips
		// inactive children.
		fx_all = this.gameObject.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < fx_all.Length; i++)
		{
			fx_all[i].Stop();
			fx_all[i].Clear();
		}
	}
	/// <summary>
	/// Flips the flag and saves the new state through the On/Off helpers.
	/// </summary>
	public void Parts_Switch()
	{
		if (this.parts_switch == true)
		{
			this.parts_switch = false;
			Parts_Switch_Off();
		}
		else if (this.parts_switch == false)
		{
			this.parts_switch = true;
			Parts_Switch_On();
		}
	}
	void Parts_Switch_On()
	{
		for (int i = 0; i < parts_name.Length; i++)
			gameObject.transform.Find("Drawables/" + parts_name[i]).gameObject.SetActive(true);
		PlayerPrefs.SetString(cha_num, "On");
	}
	void Parts_Switch_Off()
	{
		for (int i = 0; i < parts_name.Length; i++)
			gameObject.transform.Find("Drawables/" + parts_name[i]).gameObject.SetActive(false);
		PlayerPrefs.SetString(cha_num, "Off");
	}
}
