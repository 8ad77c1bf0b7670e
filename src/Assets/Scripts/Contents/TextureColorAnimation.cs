/*
 * Each frame, writes value as the alpha of a UITexture or a UISprite, chosen by type, keeping the
 * RGB captured in Awake. Animating value therefore fades the widget. Only the component matching
 * type is fetched, so type must be set before Awake.
 */
using UnityEngine;

public class TextureColorAnimation : MonoBehaviour {

	public enum State
	{
		Texture, Sprite
	}

	UITexture _tex;
	UISprite	_sprite;
	public State type;

	/// <summary>
	/// Overwritten in Awake with the widget's own color, so an inspector value here does not
	/// survive.
	/// </summary>
	public Color _color;
	[Range(0.0f, 1.0f)]
	public float value;

	// Use this for initialization
	void Awake () {
		switch(type)
		{
			case State.Texture:
				_tex = this.gameObject.GetComponent<UITexture>();
				_color = _tex.color;
			break;
			case State.Sprite:
				_sprite = this.gameObject.GetComponent<UISprite>();
				_color = _sprite.color;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(type)
		{
			case State.Texture:
				_tex.color = new Color(_color.r, _color.g, _color.b, value);
			break;
			case State.Sprite:
				_sprite.color = new Color(_color.r, _color.g, _color.b, value);
			break;			
		}
	}
}
