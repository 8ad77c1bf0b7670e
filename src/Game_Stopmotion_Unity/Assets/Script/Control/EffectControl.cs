/*
 * Static helpers that reset NGUI widgets and start NGUI tweens on a GameObject, plus a few number
 * and random utilities. Each Play_ method first activates the object, adds the matching tweener
 * component if it is missing, and can hand the tweener a finish callback built by GetEventCallBack
 * from a target and a method name. It then calls the tweener's Begin with the end value and sets
 * the loop style on that same component. The from-to variants write the start value onto the
 * object before Begin, so the tween runs from that value.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public static class EffectControl
{
	/// <summary>
	/// Puts the object back into a hidden, unrotated, unit-scale state before an effect plays. A
	/// sprite or texture on it is re-enabled at full alpha. With both sizes 0 the widget is made
	/// pixel perfect; otherwise SetDimensions gets both values, even if one of them is 0.
	/// </summary>
	public static void Init_Obj_Before_Play(GameObject _gameObject, int _sizeX = 0, int _szieY = 0)
	{
		_gameObject.SetActive(false);
		// Vector3.one puts the object at (1,1,1) in local space, not at the origin.
		_gameObject.transform.localPosition = Vector3.one;
		_gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		// A Vector2 converts to a Vector3 with z set to 0, so this scale is (1,1,0).
		_gameObject.transform.localScale = Vector2.one;
		// A GameObject can carry both a UISprite and a UITexture, and each one found is reset in
		// turn.
		if ((bool)_gameObject.GetComponent<UISprite>())
		{
			_gameObject.GetComponent<UISprite>().enabled = true;
			_gameObject.GetComponent<UISprite>().alpha = 1f;
			if (_sizeX == 0 && _szieY == 0)
			{
				_gameObject.GetComponent<UISprite>().MakePixelPerfect();
			}
			else
			{
				_gameObject.GetComponent<UISprite>().SetDimensions(_sizeX, _szieY);
			}
		}
		if ((bool)_gameObject.GetComponent<UITexture>())
		{
			_gameObject.GetComponent<UITexture>().enabled = true;
			_gameObject.GetComponent<UITexture>().alpha = 1f;
			if (_sizeX == 0 && _szieY == 0)
			{
				_gameObject.GetComponent<UITexture>().MakePixelPerfect();
				// Returning here ends the method; this is the last step anyway.
				return;
			}
			_gameObject.GetComponent<UITexture>().SetDimensions(_sizeX, _szieY);
		}
	}

	/// <summary>
	/// Does the same reset as the first overload, but places the object at _localPosition and can
	/// also set its scale.
	/// </summary>
	public static void Init_Obj_Before_Play(GameObject _gameObject, Vector2 _localPosition, Vector2 _localScale = default(Vector2), int _sizeX = 0, int _szieY = 0)
	{
		_gameObject.SetActive(false);
		_gameObject.transform.localPosition = _localPosition;
		_gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		if ((bool)_gameObject.GetComponent<UISprite>())
		{
			_gameObject.GetComponent<UISprite>().enabled = true;
			_gameObject.GetComponent<UISprite>().alpha = 1f;
			if (_sizeX == 0 && _szieY == 0)
			{
				_gameObject.GetComponent<UISprite>().MakePixelPerfect();
			}
			else
			{
				_gameObject.GetComponent<UISprite>().SetDimensions(_sizeX, _szieY);
			}
		}
		if ((bool)_gameObject.GetComponent<UITexture>())
		{
			_gameObject.GetComponent<UITexture>().enabled = true;
			_gameObject.GetComponent<UITexture>().alpha = 1f;
			if (_sizeX == 0 && _szieY == 0)
			{
				_gameObject.GetComponent<UITexture>().MakePixelPerfect();
			}
			else
			{
				_gameObject.GetComponent<UITexture>().SetDimensions(_sizeX, _szieY);
			}
		}
		// default(Vector2) is (0,0), so an omitted scale and an explicit zero scale both fall back
		// to (1,1). A zero scale can't be set through this overload.
		if (_localScale == default(Vector2))
		{
			_gameObject.transform.localScale = Vector2.one;
		}
		else
		{
			_gameObject.transform.localScale = _localScale;
		}
	}

	/// <summary>
	/// _percent is a percentage of unit scale. For example, 150 gives 150 × 0.01 = 1.5 on x and y.
	/// The tween starts from the object's current scale.
	/// </summary>
	public static void Play_Scale(GameObject _gameObject, float _duration, float _percent, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenScale>())
		{
			_gameObject.AddComponent<TweenScale>();
		}
		// With no method name, the tweener keeps whatever onFinished list it already had from
		// earlier calls.
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			// Replaces the whole onFinished list with a single delegate, dropping any earlier
			// listeners.
			_gameObject.GetComponent<TweenScale>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		TweenScale.Begin(_gameObject, _duration, Vector2.one * _percent * 0.01f);
		// The style is set on the component after Begin has set it up, so it applies to the tween
		// just started.
		_gameObject.GetComponent<TweenScale>().style = _style;
	}

	public static void Play_Scale(GameObject _gameObject, float _duration, Vector2 _toScale, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenScale>())
		{
			_gameObject.AddComponent<TweenScale>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenScale>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		TweenScale.Begin(_gameObject, _duration, _toScale);
		_gameObject.GetComponent<TweenScale>().style = _style;
	}

	/// <summary>
	/// Works like Play_Scale with percentages, but first jumps to the start percentage. For
	/// example, from 0 to 100 grows the object from (0,0) to (1,1).
	/// </summary>
	public static void Play_Scale_From_To(GameObject _gameObject, float _duration, float _fromPercent, float _toPercent, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenScale>())
		{
			_gameObject.AddComponent<TweenScale>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenScale>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		// Setting the scale before Begin makes that value the tween's starting point.
		_gameObject.transform.localScale = Vector2.one * _fromPercent * 0.01f;
		TweenScale.Begin(_gameObject, _duration, Vector2.one * _toPercent * 0.01f);
		_gameObject.GetComponent<TweenScale>().style = _style;
	}

	public static void Play_Scale_From_To(GameObject _gameObject, float _duration, Vector2 _fromScale, Vector2 _toScale, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenScale>())
		{
			_gameObject.AddComponent<TweenScale>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenScale>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		// The start scale is written before Begin so the tween runs from _fromScale instead of
		// from the current scale.
		_gameObject.transform.localScale = _fromScale;
		TweenScale.Begin(_gameObject, _duration, _toScale);
		_gameObject.GetComponent<TweenScale>().style = _style;
	}

	/// <summary>
	/// The object must carry a UISprite; the width is read from and tweened on that sprite, not on
	/// any other widget.
	/// </summary>
	public static void Play_Size_Width_From_To(GameObject _gameObject, float _duration, int _fromWidth, int _toWidth, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenWidth>())
		{
			_gameObject.AddComponent<TweenWidth>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenWidth>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		// The start width goes onto the sprite before Begin, so the tween runs from _fromWidth to
		// _toWidth.
		_gameObject.GetComponent<UISprite>().width = _fromWidth;
		TweenWidth.Begin(_gameObject.GetComponent<UISprite>(), _duration, _toWidth);
		_gameObject.GetComponent<TweenWidth>().style = _style;
	}

	/// <summary>
	/// Like Play_Size_Width_From_To, but for height; the object must also carry a UISprite.
	/// </summary>
	public static void Play_Size_Height_From_To(GameObject _gameObject, float _duration, int _fromHeight, int _toHeight, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenHeight>())
		{
			_gameObject.AddComponent<TweenHeight>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenHeight>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		_gameObject.GetComponent<UISprite>().height = _fromHeight;
		TweenHeight.Begin(_gameObject.GetComponent<UISprite>(), _duration, _toHeight);
		_gameObject.GetComponent<TweenHeight>().style = _style;
	}

	/// <summary>
	/// Fades from the widget's current alpha to _toAlpha. The trailing 0f passed to Begin is a
	/// delay, so the fade starts at once.
	/// </summary>
	public static void Play_Alpha(GameObject _gameObject, float _duration, float _toAlpha, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenAlpha>())
		{
			_gameObject.AddComponent<TweenAlpha>();
		}
		// The tweener is re-enabled explicitly in case it was left disabled.
		_gameObject.GetComponent<TweenAlpha>().enabled = true;
		TweenAlpha.Begin(_gameObject, _duration, _toAlpha, 0f);
		_gameObject.GetComponent<TweenAlpha>().style = _style;
		// The callback is attached after Begin, while the tween is already running.
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenAlpha>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
	}

	/// <summary>
	/// Resets any existing alpha tweener, sets an optional easing curve, and writes _fromAlpha onto
	/// every label, sprite and texture on the object. The fade then runs from there to _toAlpha.
	/// Without a curve, the tweener keeps the one it already had.
	/// </summary>
	public static void Play_Alpha_From_To(GameObject _gameObject, float _duration, float _fromAlpha, float _toAlpha, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null, AnimationCurve _curve = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenAlpha>())
		{
			_gameObject.AddComponent<TweenAlpha>();
		}
		else
		{
			// ResetToBeginning returns a reused tweener to its start so an earlier run doesn't
			// carry over.
			_gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		}
		if (_curve != null)
		{
			AcLogger.Log("[ADD fade Curve]");
			_gameObject.GetComponent<TweenAlpha>().animationCurve = _curve;
		}
		_gameObject.GetComponent<TweenAlpha>().enabled = true;
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenAlpha>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		// The start alpha is written to each widget type present before Begin, so the fade starts
		// from _fromAlpha instead of from the current alpha.
		if ((bool)_gameObject.GetComponent<UILabel>())
		{
			_gameObject.GetComponent<UILabel>().alpha = _fromAlpha;
		}
		if ((bool)_gameObject.GetComponent<UISprite>())
		{
			_gameObject.GetComponent<UISprite>().alpha = _fromAlpha;
		}
		if ((bool)_gameObject.GetComponent<UITexture>())
		{
			_gameObject.GetComponent<UITexture>().alpha = _fromAlpha;
		}
		TweenAlpha.Begin(_gameObject, _duration, _toAlpha, 0f);
		_gameObject.GetComponent<TweenAlpha>().style = _style;
	}

	/// <summary>
	/// Tints the object from its current color to _toColor.
	/// </summary>
	public static void Play_Color(GameObject _gameObject, float _duration, Color _toColor, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenColor>())
		{
			_gameObject.AddComponent<TweenColor>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenColor>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		TweenColor.Begin(_gameObject, _duration, _toColor);
		_gameObject.GetComponent<TweenColor>().style = _style;
	}

	public static void Play_Color_From_To(GameObject _gameObject, float _duration, Color _fromColor, Color _toColor, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenColor>())
		{
			_gameObject.AddComponent<TweenColor>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenColor>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		// Begin_From_To receives both colors, so the start color isn't set separately here.
		TweenColor.Begin_From_To(_gameObject, _duration, _fromColor, _toColor);
		_gameObject.GetComponent<TweenColor>().style = _style;
	}

	/// <summary>
	/// Moves the object to _toVector, using TweenPosition.Begin's default for local or world space.
	/// </summary>
	public static void Play_Position(GameObject _gameObject, float _duration, Vector3 _toVector, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenPosition>())
		{
			_gameObject.AddComponent<TweenPosition>();
		}
		_gameObject.GetComponent<TweenPosition>().enabled = true;
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenPosition>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		TweenPosition.Begin(_gameObject, _duration, _toVector);
		_gameObject.GetComponent<TweenPosition>().style = _style;
	}

	/// <summary>
	/// Jumps to _FromVector in local space, then tweens to _toVector. The false argument keeps the
	/// tween in local coordinates, to match the start value written just before.
	/// </summary>
	public static void Play_LocalPosition_From_To(GameObject _gameObject, float _duration, Vector3 _FromVector, Vector3 _toVector, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenPosition>())
		{
			_gameObject.AddComponent<TweenPosition>();
		}
		_gameObject.GetComponent<TweenPosition>().enabled = true;
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenPosition>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		_gameObject.transform.localPosition = _FromVector;
		TweenPosition.Begin(_gameObject, _duration, _toVector, false);
		_gameObject.GetComponent<TweenPosition>().style = _style;
	}

	public static void Play_Rotation(GameObject _gameObject, float _duration, Quaternion _toQuaternion, UITweener.Style _style = UITweener.Style.Once, MonoBehaviour _evenTarget = null, string _onFinishedCallBack = null)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<TweenRotation>())
		{
			_gameObject.AddComponent<TweenRotation>();
		}
		if (!string.IsNullOrEmpty(_onFinishedCallBack))
		{
			_gameObject.GetComponent<TweenRotation>().onFinished = GetEventCallBack(_evenTarget, _onFinishedCallBack);
		}
		TweenRotation.Begin(_gameObject, _duration, _toQuaternion);
		_gameObject.GetComponent<TweenRotation>().style = _style;
	}

	/// <summary>
	/// Sets up a UISpriteAnimation on the object and enables it. Frames are picked by the
	/// sprite-name prefix and played at _frame frames per second, 60 by default. The loop,
	/// end-active and return-after-sprite flags are passed through to the component unchanged.
	/// </summary>
	public static void Play_UISprite_Animation(GameObject _gameObject, string _namePrefix, int _frame = 60, bool _isLoop = false, bool _isEndActive = false, bool _isReturnAfterSprite = false)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		if (!_gameObject.GetComponent<UISpriteAnimation>())
		{
			_gameObject.AddComponent<UISpriteAnimation>();
		}
		_gameObject.GetComponent<UISpriteAnimation>().namePrefix = _namePrefix;
		_gameObject.GetComponent<UISpriteAnimation>().framesPerSecond = _frame;
		_gameObject.GetComponent<UISpriteAnimation>().loop = _isLoop;
		_gameObject.GetComponent<UISpriteAnimation>().isReturnAfterSprite = _isReturnAfterSprite;
		_gameObject.GetComponent<UISpriteAnimation>().EndActive = _isEndActive;
		// Enabling the component comes last, so it starts with all of the settings above.
		_gameObject.GetComponent<UISpriteAnimation>().enabled = true;
	}

	/// <summary>
	/// Activates the object and swaps its sprite. The object must carry a UISprite.
	/// </summary>
	public static void Change_Sprite(GameObject _gameObject, string _spriteName)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		_gameObject.GetComponent<UISprite>().spriteName = _spriteName;
	}

	/// <summary>
	/// Activates the object and swaps its texture. The object must carry a UITexture.
	/// </summary>
	public static void Change_Texture(GameObject _gameObject, Texture _texture)
	{
		if (!_gameObject.activeSelf)
		{
			_gameObject.SetActive(true);
		}
		_gameObject.GetComponent<UITexture>().mainTexture = _texture;
	}

	/// <summary>
	/// Shows the label at 1.4× size and shrinks it back to 1 over Time seconds with a DOTween scale
	/// tween.
	/// </summary>
	public static void Text_Effect(UILabel label, float Time = 0.4f)
	{
		label.gameObject.SetActive(true);
		label.transform.localScale = new Vector3(1.4f, 1.4f);
		label.transform.DOScale(1f, Time);
	}

	/// <summary>
	/// Builds a new one-item list holding an EventDelegate that calls the named method on
	/// EvenTarget. Callers assign this list as a tweener's onFinished.
	/// </summary>
	public static List<EventDelegate> GetEventCallBack(MonoBehaviour EvenTarget, string OnFinishedCallBack)
	{
		List<EventDelegate> list = new List<EventDelegate>();
		list.Clear();
		EventDelegate item = new EventDelegate();
		item.Set(EvenTarget, OnFinishedCallBack);
		list.Add(item);
		return list;
	}

	/// <summary>
	/// Counts decimal digits by dividing by 10 until the value reaches 0. For example, 1234 → 123 →
	/// 12 → 1 → 0 gives 4. The do-while makes 0 count as one digit.
	/// </summary>
	public static int GetNumbLength(int numb)
	{
		int num = 0;
		do
		{
			numb /= 10;
			num++;
		}
		while (numb > 0);
		return num;
	}

	public static int Random(int start, int end)
	{
		// Unity's integer Range excludes its upper bound, so end + 1 makes end itself reachable.
		// For example, Random(1, 6) returns 1 through 6.
		return UnityEngine.Random.Range(start, end + 1);
	}

	public static float Random(float start, float end)
	{
		// The float overload of Range includes both bounds.
		return UnityEngine.Random.Range(start, end);
	}

	public static int Random(int count)
	{
		// Returns 0 through count − 1.
		return UnityEngine.Random.Range(0, count);
	}

	public static bool RandomHalf()
	{
		// Random(2) returns 0 or 1, so each result has about even odds.
		if (Random(2) == 0)
		{
			return true;
		}
		return false;
	}
}
