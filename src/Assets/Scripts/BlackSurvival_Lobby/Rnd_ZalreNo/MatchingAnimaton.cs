/*
 * Plays the matching-search animation on a Live2D model, placing it in the same sorting order as
 * the given SortingGroup, and fades the panel out when matching ends. Awake caches the Animator
 * and render controller on this object and the TweenAlpha on animPanel, which must exist.
 */
using UnityEngine;

using Live2D.Cubism.Rendering.Masking;

/// <summary>
/// 검색중... 글자 붙이는 애니메이션
/// </summary>
public class MatchingAnimaton : MonoBehaviour
{
    public GameObject animPanel;
    public UnityEngine.Rendering.SortingGroup sortingGroup;

    private Animator animator;
    private Live2D.Cubism.Rendering.CubismRenderController rc;
    private TweenAlpha tween;

    private const string ANIMATION_START = "StartAnim";
    
    void Awake()
    {
        this.animator = GetComponent<Animator>();
        this.rc = GetComponent<Live2D.Cubism.Rendering.CubismRenderController>();
        this.tween = animPanel.GetComponent<TweenAlpha>();
    }

    public void StartAnim()
    {
        this.animator.Play(ANIMATION_START);
        // The Live2D renderer takes the group's order so it draws in the same layer as the
        // surrounding UI.
        this.rc.SortingOrder = sortingGroup.sortingOrder;
        this.rc.SortingMode = Live2D.Cubism.Rendering.CubismSortingMode.BackToFrontOrder;


        AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.MATCHING_ICON);
    }

    public void FinishAnim()
    {
        // The panel is deactivated only after the reverse fade finishes.
        this.tween.SetOnFinished( ()=>
        {
            this.animPanel.SetActive(false);                
        });
        this.tween.PlayReverse();
    }

    void OnDestroy()
    {
        // The mask's render texture is released only when a render controller was found in Awake.
        if( this.rc != null )
            GetComponent<CubismMaskController>().MaskTexture.DeleteRenderTexture();
    }
}
