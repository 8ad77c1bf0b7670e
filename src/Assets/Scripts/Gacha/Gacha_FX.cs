/*
 * Public hooks for the gacha scene effects. They play or stop particle systems by array index, set
 * the back sprite's gradient, set the finger sprites, play sounds and toggle the skip object.
 * backpanel starts backmove, which each frame sizes the back sprite and the two mark fills from
 * the y position of fxpos until the height passes 510; backpanel_end stops it. skipeffect stops
 * and clears the effect arrays and applies a final look chosen by _colorname, which colorname
 * records earlier.
 */
using UnityEngine;
using System.Collections;

public class Gacha_FX : MonoBehaviour 
{
	public ParticleSystem[] blue_fx;
	public ParticleSystem[] purple_fx;
	public ParticleSystem[] gold_fx;
	public UISprite[] finger;
	public UISprite back;
	public UISprite[] mark;
	public GameObject fxpos;
	public GameObject skip;
	public UITexture tex;

	/// <summary>
	/// Only "blue", "purple" and "gold" select a final look in skipeffect; any other value leaves
	/// just the stopped effects.
	/// </summary>
	public string _colorname;

	/// <summary>
	/// Kept so backpanel_end can stop the running backmove.
	/// </summary>
	private Coroutine backmoveCoroutine;

	public void show_blue(int fxnum)
	{
		blue_fx[fxnum].Play();
	}

	public void show_purple(int fxnum)
	{
		purple_fx[fxnum].Play();
	}

	public void show_gold(int fxnum)
	{
		gold_fx[fxnum].Play();
	}

	public void stop_blue(int fxnum)
	{
		blue_fx[fxnum].Stop();
	}

	public void stop_purple(int fxnum)
	{
		purple_fx[fxnum].Stop();
	}
	
	public void stop_gold(int fxnum)
	{
		gold_fx[fxnum].Stop();
	}

	public void backcolor_blue()
	{
		// The same gradient values are applied by the blue branch of skipeffect.
		back.gradientTop = new Color32(21, 30, 51, 255);
		back.gradientBottom = new Color32(109, 170, 255, 255);
	}
	public void backcolor_purple()
	{
		back.gradientTop = new Color32(24, 22, 49, 255);
		back.gradientBottom = new Color32(159, 135, 255, 255);
	}

	public void colorname(string cname)
	{
		_colorname = cname;
	}

	public void backpanel()
	{
		// Starts from height 8 with both marks empty before the per-frame sizing begins.
		back.height = 8;
		mark[0].fillAmount = 0;
		mark[1].fillAmount = 0;
		backmoveCoroutine = StartCoroutine(backmove());
	}

	public void backpanel_end()
	{
		back.height = 8;
		mark[0].fillAmount = 0;
		mark[1].fillAmount = 0;
		if(backmoveCoroutine != null)
		{
			StopCoroutine(backmoveCoroutine);
			backmoveCoroutine = null;
		}
	}

	public void check_gold()
	{
		// Plays gold effect index 4, sets the first two finger sprites to the same color and hides
		// the other three; reset undoes this.
		gold_fx[4].Play();
		finger[0].color = new Color32(255, 197, 71, 255);
		finger[1].color = new Color32(255, 197, 71, 255);
		finger[2].enabled = false;
		finger[3].enabled = false;
		finger[4].enabled = false;
	}

	public void reset()
	{
		// Restores the finger colors and visibility changed by check_gold and hides the skip
		// object.
		finger[0].color = new Color32(78, 178, 255, 76);
		finger[1].color = new Color32(255, 255, 255, 255);
		finger[2].enabled = true;
		finger[3].enabled = true;
		finger[4].enabled = true;
		skip.SetActive(false);
	}

	public void skipactive()
	{
		skip.SetActive(true);
	}

	public void skipeffect()
	{
		for(int i=0; i < blue_fx.Length-1; i++)
		{
			blue_fx[i].Stop();
			blue_fx[i].Clear();
		}
		
		for(int i=0; i < purple_fx.Length; i++)
		{
			purple_fx[i].Stop();
			purple_fx[i].Clear();
		}
		
		for(int i=0; i < gold_fx.Length; i++)
		{
			gold_fx[i].Stop();
			gold_fx[i].Clear();
		}

		// After clearing, plays index 2 of the matching effect array; gold hides the back sprite
		// instead of setting a gradient.
		if(_colorname == "blue")
		{
			back.gradientTop = new Color32(21, 30, 51, 255);
			back.gradientBottom = new Color32(109, 170, 255, 255);
			blue_fx[2].Play();
		}
		else if(_colorname == "purple")
		{
			back.gradientTop = new Color32(24, 22, 49, 255);
			back.gradientBottom = new Color32(159, 135, 255, 255);
			purple_fx[2].Play();
		}
		else if(_colorname == "gold")
		{
			back.enabled = false;
			gold_fx[2].Play();
		}
	}

	public void showtex()
	{
		// Forwards to the GachaShowEffect on tex, which jumps its reveal to the finished state.
		tex.GetComponent<GachaShowEffect>().Skip();
	}

	public void gachasound(string label)
	{
		// Maps an event label to a sound effect; "stop" stops sound effects and unknown labels do
		// nothing.
		switch(label)
		{
		case "id" : AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.GACHA_ID); AcLogger.Log("soundok"); break;
		case "pika" : AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.GACHA_PIKA); break;
		case "pang" : AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.GACHA_SFX); break;
		case "line" : AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.GACHA_FAKE); break;
		case "start" : AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.USE_RADAR); break;
		case "stop" : AcSingleton<AcSoundManager>.Instance.StopFx(); break;
		case "flip" : AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.ITEM_EQUIP); break;
		}
	}

	IEnumerator backmove()
	{
		back.enabled = true;
		float back_y = 0;

		// Height is 264 minus the y of fxpos; for example y -100 gives 364, and the loop ends once
		// y goes below -246.
		while(back_y <= 510)
		{
			float _y = fxpos.transform.localPosition.y;
			back_y = (-_y)+264;
			back.height = (int)back_y;
			if(back.height >= 40)
			{
				// Marks fill from height 40 to 490; for example height 265 gives 0.5.
				mark[0].fillAmount = (back.height - 40)/450f;
				mark[1].fillAmount = (back.height - 40)/450f;
			}
			yield return null;
		}
	}

	public void backfix()
	{
		// Sets the height that the backmove loop ends at.
		back.height = 510;
	}
}
