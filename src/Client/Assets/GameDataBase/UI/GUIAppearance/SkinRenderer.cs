/*
 * Shows a character or monster skin either as layered NGUI textures (a main texture plus up to
 * eight pieces, with a matching overlay layer) or as a Live2D prefab instance, and drives that
 * instance's animator. SetSkin picks the mode, and renderType records it so that gray-scale,
 * motion, trigger and health calls know which path to take. Every Set call first runs Clear to
 * hide the previous layers. Live2D instances are cached per skin code in currentSkinList and are
 * only hidden on skin change, until DeleteTexture destroys them. In game, status-effect events
 * call TransformSkin and ReturnFormSkin, which fade the overlay or play transition states.
 */
using System.Collections.Generic;
using Live2D.Cubism.Rendering;
using UnityEngine;

public class SkinRenderer : MonoBehaviour
{
	public enum SkinRenderType
	{
		TEXTURE,
		LIVE2D
	}

	/// <summary>
	/// Animator state and trigger names passed to PlayMotion and SetTri; they must match the states
	/// in the Live2D prefabs' animator controllers.
	/// </summary>
	public const string ANIMATION_STATE_TOUCH = "touch";
	public const string ANIMATION_STATE_REST = "E_rest";
	public const string ANIMATION_STATE_VICTORY = "victory";
	public const string ANIMATION_STATE_FAILED = "E_failed";
	public const string ANIMATION_STATE_SUCCESS = "E_success";
	public const string ANIMATION_STATE_SURPRISE = "E_surprise";
	public const string ANIMATION_STATE_ENEMY_ATTACK = "attack";
	public const string ANIMATION_STATE_MY_ATTACK = "attack";
	public const string ANIMATION_STATE_HIT = "damage";
	public const string ANIMATION_STATE_ENEMY_HIT = "enemy_damage";
	public const string ANIMATION_STATE_IDLE = "Idle";
	public const string ANIMATION_STATE_DEAD = "dead";
	public const string ANIMATION_STATE_EXHAUSTION = "exhaustion";
	public const string ANIMATION_TRIGGER_REST = "rest";
	public const string ANIMATION_TRIGGER_IDLE = "idle";

	public const string ANIMATION_STATE_NORMAL = "Normal";
	public const string ANIMATION_STATE_NORMAL_SPECIAL = "Normal_Special";
	public const string ANIMATION_STATE_SPECIAL_NORMAL = "Special_Normal";
	public const string ANIMATION_STATE_SPECIAL = "Special";


	[SerializeField] protected UITexture textureSkin;
	[SerializeField] protected List<UITexture> textureSkinPieces = new List<UITexture>();
	[SerializeField] protected UITexture textureOverlay;
	[SerializeField] protected List<UITexture> textureOverlayPieces = new List<UITexture>();
	[SerializeField] protected Animator overlayAnimator;
	[SerializeField] protected GameObject live2DSkin;
	[SerializeField] protected UnityEngine.Rendering.SortingGroup sortingGroup;
	/// <summary>
	/// Keyed by skin code; each value is the Live2D instance's "AnimationCharacter" transform,
	/// whose parent is the instantiated prefab root that gets shown or hidden.
	/// </summary>
	protected Dictionary<int, Transform> currentSkinList = new Dictionary<int, Transform>();
	protected CubismRenderController live2DController;
	protected Animator animator;
	protected SkinRenderType renderType;
	protected bool lowhp;
	protected Shader shader;
	protected int skinCode;
	/// <summary>
	/// Awake appends SubTex_0 to SubTex_7 in order, so piece dictionary keys from the skin database
	/// must fall within 0..7.
	/// </summary>
	protected const int MAX_PIECE_COUNT = 8;

	/// <summary>
	/// Static, so setting it blocks touch and click motions on every SkinRenderer at once.
	/// </summary>
	public static bool clickCallbackBlock;

	[SerializeField] protected bool enabledOverlayTexture;
	[SerializeField] protected bool enabledOverlayAnimation;
	protected TweenAlpha overlayTween;

	private const float FADE_IN_TIME = 1.5f;
	private const float FADE_OUT_TIME = 0.7f;

	private EventDelegate OverlayClear;

	/// <summary>
	/// Must run before any Set call, because it fills the piece lists and creates the shared gray
	/// material that the later calls rely on.
	/// </summary>
	protected virtual void Awake()
	{
		skinCode = 0;
		live2DController = null;
		lowhp = false;
		shader = Shader.Find("Unlit/Transparent Colored (Gray)");
		overlayTween = textureOverlay.GetComponent<TweenAlpha>();
		// The main skin and overlay share one material here, so gray-scale changes made through it
		// affect both layers.
		if (textureSkin.material == null)
		{
			Material skinMat = new Material(shader);
			textureSkin.material = skinMat;
			textureOverlay.material = skinMat;
		}

		for (int i = 0; i < MAX_PIECE_COUNT; i++)
		{
			UITexture tex = AcGameObject.FindComponent<UITexture>(textureSkin.transform,
				string.Format("SubTex_{0}", i));
			if (tex.material == null)
			{
				Material skinMat = new Material(shader);
				tex.material = skinMat;
			}

			textureSkinPieces.Add(tex);
		}

		for (int i = 0; i < MAX_PIECE_COUNT; i++)
		{
			UITexture tex = AcGameObject.FindComponent<UITexture>(textureOverlay.transform,
				string.Format("SubTex_{0}", i));
			if (tex.material == null)
			{
				Material skinMat = new Material(shader);
				tex.material = skinMat;
			}

			textureOverlayPieces.Add(tex);
		}

		// The subscription condition must stay identical to the one in OnDestroy so that every
		// handler added here is also removed.
		if (Ingame.inst != null)
		{
			if (!(this is (IngameSkinRenderer)) && enabledOverlayTexture)
			{
				Ingame.inst.eventManager.OnStatusEffectTransform += this.TransformSkin;
				Ingame.inst.eventManager.OnStatusEffectDeactivated += this.ReturnFormSkin;
				OverlayClear = new EventDelegate(() => { Clear(textureOverlay, textureOverlayPieces); });
			}
		}

		// When overlay animation is enabled, overlayAnimator must be assigned in the inspector,
		// because this branch does not check it for null.
		if (enabledOverlayAnimation)
		{
			overlayAnimator.enabled = true;
		}
		else if (overlayAnimator != null)
		{
			overlayAnimator.enabled = false;
		}
	}

	protected virtual void OnDestroy()
	{
		DeleteTexture();

		if (Ingame.inst != null
		    && !(this is IngameSkinRenderer) && enabledOverlayTexture)
		{
			Ingame.inst.eventManager.OnStatusEffectTransform -= this.TransformSkin;
			Ingame.inst.eventManager.OnStatusEffectDeactivated -= this.ReturnFormSkin;
		}
	}

	/// <summary>
	/// Frees the Live2D mask render textures before destroying each cached instance, then empties
	/// the cache so the next SetLive2DSkin loads the prefab again.
	/// </summary>
	public void DeleteTexture()
	{
		Clear(textureSkin, textureSkinPieces);

		//Destroy RenderTexture Live2D
		if (this.live2DSkin != null && live2DSkin.transform.childCount > 0)
		{
			// Destroy is deferred to the end of the frame, so childCount stays the same while this
			// loop runs.
			for (int i = 0; i < live2DSkin.transform.childCount; i++)
			{
				GameObject child = live2DSkin.transform.GetChild(i).gameObject;

				Live2D.Cubism.Rendering.Masking.CubismMaskController[] controller =
					child.GetComponentsInChildren<Live2D.Cubism.Rendering.Masking.CubismMaskController>();
				if (controller == null)
				{
					Destroy(child);
				}
				else
				{
					for (int j = 0; j < controller.Length; j++)
					{
						controller[j].MaskTexture.DeleteRenderTexture();
					}

					Destroy(child);
				}
			}
		}

		if (currentSkinList != null)
		{
			currentSkinList.Clear();
		}
	}

	/// <summary>
	/// Live2D is used only when both the caller and the user's Live2D option allow it; otherwise
	/// the texture path runs, and the overlay layer is also set up when transformMode is true and
	/// overlays are enabled.
	/// </summary>
	public virtual void SetSkin(int skinCode, bool isLive2D = false, bool transformMode = false, bool fullTexture = true)
	{
		this.skinCode = skinCode;
		if (isLive2D && AcSingleton<AcUserConfig>.Instance.GetLive2DOption())
		{
			SetLive2DSkin(skinCode, fullTexture, transformMode);
		}
		else
		{
			SetTextureSkin(skinCode, fullTexture);
			if (transformMode && enabledOverlayTexture) SetTextureOverlaySkin(skinCode, fullTexture);
		}
	}

	public virtual void SetMonsterSkin(int monserClass)
	{
		Clear(textureSkin, textureSkinPieces);
		renderType = SkinRenderType.TEXTURE;
		Texture2D tex = GameDB.monster.GetFullTexture(monserClass);
		textureSkin.mainTexture = tex;
	}

	/// <summary>
	/// isOverlay selects the overlay artwork from the database, but the images are still placed on
	/// the main skin layer.
	/// </summary>
	public virtual void SetTextureSkin(int skinCode, bool fullTexture, bool isOverlay = false)
	{
		Clear(textureSkin, textureSkinPieces);

		renderType = SkinRenderType.TEXTURE;

		textureSkin.gameObject.SetActive(true);

		Texture2D tex;

		tex = GameDB.character.GetSkinTexture(skinCode, isOverlay);
		textureSkin.mainTexture = tex;

		Dictionary<int, Texture2D> texs = GameDB.character.GetSkinTexturePieces(skinCode, isOverlay);

		// With fullTexture false only the main texture is shown, and the pieces stay hidden from
		// the Clear call above.
		if (texs != null && fullTexture)
		{
			foreach (int i in texs.Keys)
			{
				textureSkinPieces[i].gameObject.SetActive(true);
				textureSkinPieces[i].mainTexture = texs[i];
			}
		}
	}

	/// <summary>
	/// The overlay starts at alpha 0 and is made visible later by PlayOverlay; Clear is called with
	/// false so that cached Live2D instances are not touched.
	/// </summary>
	public virtual void SetTextureOverlaySkin(int skinCode, bool fullTexture)
	{
		Clear(textureOverlay, textureOverlayPieces, false);

		renderType = SkinRenderType.TEXTURE;

		Texture2D tex;

		tex = GameDB.character.GetSkinTexture(skinCode, true);
		textureOverlay.mainTexture = tex;
		textureOverlay.alpha = 0.0f;
		textureOverlay.gameObject.SetActive(true);

		// IngameSkinRenderer는 오버레이 베이스가 1이어야함
		float overlayOriginalAlpha = this is IngameSkinRenderer ? 1.0f : 0.0f;

		Dictionary<int, Texture2D> texs = GameDB.character.GetSkinTexturePieces(skinCode, true);
		if (texs != null && fullTexture)
		{
			foreach (int i in texs.Keys)
			{
				textureOverlayPieces[i].alpha = overlayOriginalAlpha;
				textureOverlayPieces[i].gameObject.SetActive(true);
				textureOverlayPieces[i].mainTexture = texs[i];
			}
		}
	}


#region Live2d Editor
	/// <summary>
	/// Editor helper: registers the Live2D children already placed under live2DSkin, applies their
	/// test position and scale, then shows the last one through the normal Live2D path. Returns 0
	/// when there are no children.
	/// </summary>
	public virtual int TestSetSkin()
	{
		if (currentSkinList == null)
		{
			currentSkinList = new Dictionary<int, Transform>();
		}

		int lastCode = 0;

		if (this.live2DSkin != null && live2DSkin.transform.childCount > 0)
		{
			for (int i = 0; i < live2DSkin.transform.childCount; i++)
			{
				GameObject child = live2DSkin.transform.GetChild(i).gameObject;
				// int.Parse throws FormatException if the child name does not end in a number, and
				// the Add below throws ArgumentException if two children yield the same code.
				lastCode = int.Parse(StringUtil.GetLastIndexString(child.name));

				live2DController = child.transform.Find("AnimationCharacter")
					.GetComponent<CubismRenderController>();
				if (live2DController == null)
				{
					continue;
				}

				Live2DPositionForTest liveData = child.GetComponent<Live2DPositionForTest>();
				if (liveData != null)
				{
					live2DSkin.transform.localPosition = new Vector2(liveData.x, liveData.y);
					float scaleFlip = liveData.scale < 0 ? 180f : 0f;
					float scale = Mathf.Abs(liveData.scale);
					live2DController.transform.localScale = new Vector2(scale, scale);
					live2DController.transform.localRotation = Quaternion.Euler(0, scaleFlip, 0);
				}

				currentSkinList.Add(lastCode, live2DController.transform);
			}
		}

		// Because the code is already in currentSkinList, SetLive2DSkin reuses the existing child
		// and loads no prefab.
		SetSkin(lastCode, true, false, true);
		return lastCode;
	}
#endregion

#region Live2d
	/// <summary>
	/// Loads and caches the prefab on first use of a skin code, then shows that cached instance and
	/// positions it from the skin data. If the prefab is missing, it falls back to the texture
	/// skin.
	/// </summary>
	public virtual void SetLive2DSkin(int skinCode, bool fullTexture, bool transformMode = false)
	{
		// The default isHalfClear hides every cached Live2D instance, and the chosen one is shown
		// again below.
		Clear(textureSkin, textureSkinPieces);
		Clear(textureOverlay, textureOverlayPieces, false);

		renderType = SkinRenderType.LIVE2D;

		if (!currentSkinList.ContainsKey(skinCode))
		{
			// Skin code 123 loads prefab "L2D_00123", because the code is zero-padded to five
			// digits.
			GameObject prefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab("L2D_" + skinCode.ToString("00000"));
			if (prefab == null)
			{
				SetTextureSkin(skinCode, fullTexture, false);
				return;
			}

			GameObject tempChild = NGUITools.AddChild(live2DSkin, prefab);
			tempChild.name = skinCode.ToString();

			live2DController = tempChild.transform.Find("AnimationCharacter")
				.GetComponent<CubismRenderController>();

			live2DController.transform.Find("Drawables").gameObject.AddComponent<ShaderLinker>();

			currentSkinList.Add(skinCode, live2DController.transform);
		}

		// live2DController, animator and the sorting settings are reassigned on every call, so
		// they always refer to the most recently shown skin.
		live2DController = currentSkinList[skinCode].GetComponent<CubismRenderController>();
		live2DController.transform.parent.gameObject.SetActive(true);
		animator = live2DController.GetComponent<Animator>();

		if (GameDB.character != null)
		{
			CharacterSkinData data = GameDB.character.FindSkinData(skinCode);
			live2DSkin.transform.localPosition = new Vector2(data.p_live2DX, data.p_live2DY);
			// A negative scale flips the character by rotating it 180° around Y: for example, -1.2
			// gives scale 1.2 with rotation 180.
			float scaleFlip = data.p_live2DScale < 0 ? 180f : 0f;
			float scale = Mathf.Abs(data.p_live2DScale);
			live2DController.transform.localScale = new Vector2(scale, scale);
			live2DController.transform.localRotation = Quaternion.Euler(0f, scaleFlip, 0f);
		}

		SetSortingLayer();
	}

	/// <summary>
	/// Applies only while the Live2D object is active in the hierarchy; it copies the
	/// SortingGroup's layer and order so the Live2D parts draw in the same place in the sort.
	/// </summary>
	public void SetSortingLayer()
	{
		if (live2DController != null && live2DController.gameObject.activeInHierarchy)
		{
			// Live2D Sorting
			live2DController.SortingLayer = sortingGroup.sortingLayerName;
			live2DController.SortingOrder = sortingGroup.sortingOrder;
			live2DController.SortingMode = CubismSortingMode.BackToFrontOrder;
		}
	}
#endregion

	public void ClearSkin()
	{
		Clear(textureSkin, textureSkinPieces);
	}

	/// <summary>
	/// Hides the main texture and empties and hides each piece. When isHalfClear is true it also
	/// hides every cached Live2D instance without destroying it.
	/// </summary>
	protected virtual void Clear(UITexture mainTexture, List<UITexture> pieceTextures, bool isHalfClear = true)
	{
		mainTexture.gameObject.SetActive(false);
		for (int i = 0; i < pieceTextures.Count; i++)
		{
			pieceTextures[i].mainTexture = null;
			pieceTextures[i].gameObject.SetActive(false);
		}

		if (currentSkinList == null)
		{
			return;
		}

		if (isHalfClear)
		{
			foreach (Transform script in currentSkinList.Values)
			{
				script.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// On the texture path only the visible pieces are grayed. On the Live2D path, graying also
	/// stops the animator through DeadMotion, which freezes the current pose.
	/// </summary>
	public void GrayScale(bool gray)
	{
		if (renderType == SkinRenderType.TEXTURE)
		{
			textureSkin.GrayScale(gray);
			foreach (UITexture tex in textureSkinPieces)
			{
				if (tex.gameObject.activeSelf)
					tex.GrayScale(gray);
			}
		}
		else
		{
			if (live2DController == null)
			{
				return;
			}
			live2DController.GrayScale(gray);

			DeadMotion(gray);
		}
	}

	/// <summary>
	/// Needs animator to have been set by SetLive2DSkin.
	/// </summary>
	public void DeadMotion(bool enabled)
	{
		animator.enabled = !enabled;
	}

	/// <summary>
	/// In Live2D mode this reads live2DController, which is null until a Live2D skin has been
	/// shown.
	/// </summary>
	public bool IsGrayScale()
	{
		if (renderType == SkinRenderType.TEXTURE)
			return textureSkin.IsGrayScale();
		else
		{
			return live2DController.IsGrayScale();
		}
	}

	/// <summary>
	/// Gray (dead) skins do not react to touch.
	/// </summary>
	public void PlayMotion_Touch()
	{
		if (clickCallbackBlock) return;
		if (IsGrayScale())
		{
			return;
		}

		PlayMotion(ANIMATION_STATE_TOUCH);
	}

	public void OnClickPlay(ButtonProperty property)
	{
		if (clickCallbackBlock) return;
		if (IsGrayScale())
		{
			return;
		}

		PlayMotion(property.optionText);
	}

	/// <summary>
	/// Has no effect on texture skins; otherwise it sets the animator's float parameter
	/// "healthStatus".
	/// </summary>
	public void UpdateHealthStatus(float low_hp)
	{
		if (renderType == SkinRenderType.TEXTURE)
			return;

		if (animator == null)
		{
			AcLogger.LogWarning("Live2D Skin Animator is NULL!!");
			return;
		}

		animator.SetFloat("healthStatus", low_hp);
	}

	/// <summary>
	/// blend is the normalized transition time passed to Animator.CrossFade; 0 switches instantly.
	/// </summary>
	public void PlayMotion(string stateName, float blend = 0.03f)
	{
		if (renderType == SkinRenderType.TEXTURE)
			return;

		if (animator == null)
		{
			AcLogger.LogWarning("Live2D Skin Animator is NULL!!");
			return;
		}

		if (string.IsNullOrEmpty(stateName))
		{
			AcLogger.LogWarning("stateName is Null or Empty");
			return;
		}

		animator.CrossFade(stateName, blend);
	}

	public void SetTri(string statsname)
	{
		if (renderType == SkinRenderType.TEXTURE)
			return;

		if (animator == null)
		{
			AcLogger.LogWarning("Live2D Skin Animator is NULL!!");
			return;
		}

		if (string.IsNullOrEmpty(statsname))
		{
			AcLogger.LogWarning("stateName is Null or Empty");
			return;
		}

		animator.SetTrigger(statsname);
	}

	/// <summary>
	/// Status-effect handler. Live2D skins switch straight to the special state. Texture skins
	/// reload the player's skin with the overlay layer and then fade it in over 1.5 seconds or play
	/// the twinkle animation. ctx is used only for the log line.
	/// </summary>
	public void TransformSkin(StatusEffectContext ctx)
	{
		AcLogger.Debug("[IngameSkinRender.TransformSkin] SkillCode : {0}", ctx.data.skillId);

		if (!enabledOverlayTexture) return;

		if (renderType == SkinRenderType.LIVE2D)
		{
			this.PlayMotion(ANIMATION_STATE_NORMAL_SPECIAL, 0f);
			return;
		}

		if (enabledOverlayAnimation)
		{
			overlayAnimator.enabled = true;
		}

		{
			// isLive2D is false here, so SetSkin always takes the texture path and builds the
			// overlay.
			SetSkin(Ingame.inst.player.SkinType, false, true, true);
			PlayOverlay(FADE_IN_TIME);
		}
	}

	/// <summary>
	/// Acts only if the player's status effect for this skill is still an active transform, and for
	/// texture skins only while the overlay is visible.
	/// </summary>
	public void ReturnFormSkin(int skillCode)
	{
		StatusEffectContext status = Ingame.inst.player.FindStatusEffect(skillCode);

		if (status == null || !status.IsActiveTransform()) return;

		if (renderType == SkinRenderType.LIVE2D)
		{
			this.PlayMotion(ANIMATION_STATE_SPECIAL_NORMAL);
			return;
		}

		if (!textureOverlay.gameObject.activeSelf)
		{
			return;
		}

		if (enabledOverlayAnimation)
		{
			overlayAnimator.enabled = false;
		}

		// SetOnFinished replaces any earlier callback, so the overlay layer is cleared once the
		// tween ends.
		overlayTween.SetOnFinished(new EventDelegate(() => { Clear(textureOverlay, textureOverlayPieces); }));
		PlayOverlay(FADE_OUT_TIME);
	}

	/// <summary>
	/// The overlay animation takes priority over the alpha tween; the tween starts with no delay.
	/// </summary>
	protected void PlayOverlay(float fadeinTime = 1f, float targetAlpha = 1f)
	{
		if (enabledOverlayAnimation)
		{
			overlayAnimator.Play("OverlaySkinTwinkle");
		}
		else
		{
			TweenAlpha.Begin(textureOverlay.gameObject, fadeinTime, targetAlpha, 0f);
		}
	}

	/// <summary>
	/// Places the main texture at the season-review position, which the database derives from the
	/// skin code and the texture width.
	/// </summary>
	public void SetSkinForSeasonReview(int skinCode, bool isLive2D, bool transformMode = false, bool fullTexture = true)
	{
		SetSkin(skinCode, isLive2D, transformMode, fullTexture);
		this.textureSkin.transform.localPosition = GameDB.character.GetLocalPosSeasonReview(skinCode, textureSkin.width);
	}
}
