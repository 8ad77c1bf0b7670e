using UnityEngine;

public class AcTutorialUI_TouchBackBG : MonoBehaviour
{
    private const float DEFAULT_ALPHA = 0.66f;

    private UIAnchor _topRight;
    private UIPanel _skipPanel;
    private GameObject _goBtnSkip;
    private UISprite _sprBG;

    public delegate void TouchBG_Handler();
    public event TouchBG_Handler Touch;

    void Awake()
    {
        AcGameObject.FindComponent<UIAnchor>(gameObject, "TopRigth", ref _topRight, false);
        AcGameObject.FindComponent<UISprite>(gameObject, "BTN_TouchBG", ref _sprBG, false);
        _topRight.uiCamera = AcSingleton<AcUIManager>.Instance.p_uiRootCamera;
        _skipPanel = _topRight.GetComponent<UIPanel>();

        AcUIButton.EventClick(gameObject, "BTN_TouchBG", OnClick, AcE_SOUND_FX_TYPE.UI_BTN);
        _goBtnSkip = AcUIButton.EventClick(gameObject, "BTN_Skip", OnSkip, AcE_SOUND_FX_TYPE.UI_BTN);

        SetDefaultAlpha();
    }

    void OnClick()
    {
        if (Touch != null)
        {
            Touch();
        }
    }

	void OnSkip()
	{
		AcSingleton<AcTutorialManager>.Instance.EndTutorial();
	}

    /// <summary>
    /// Sets the skip depth.
    /// </summary>
    /// <param name="depth">Depth.</param>
    public void SetSkipDepth(int depth)
    {
        _skipPanel.depth = depth;
    }

    /// <summary>
    /// Actives the skip button.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void ActiveSkipButton(bool active)
    {
        _goBtnSkip.SetActive(active);
    }

	/// <summary>
	/// Sets the background alpha.
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetBackgroundAlpha(float value)
	{
		_sprBG.alpha = value;
	}

	/// <summary>
	/// Sets the default alpha.
	/// </summary>
	public void SetDefaultAlpha()
	{
		_sprBG.alpha = DEFAULT_ALPHA;
	}
}
