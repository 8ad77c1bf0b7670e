/*
 * Reveals a gacha product. A white texture fills in, the product texture then fades in, and after
 * half a second onOpenFinished is invoked. Init looks up the animator, both textures and the
 * product name label only while they are missing, and the public entry points call it first.
 * Enabling the object resets and plays the sequence, unless Skip set skipFlag while the object was
 * inactive. The coroutine field marks a reveal still playing and decides whether onOpenFinished
 * fires.
 */
using System;
using System.Collections;
using UnityEngine;

public class GachaShowEffect : MonoBehaviour
{
    private const int PRODUCT_MIN_SIZE = 100;
    private const int PRODUCT_MAX_SIZE = 460;
    private const float FILL_SPEED = 1f;
    private const float APPEAR_SPEED = 3f;

    private UITexture whiteTex;
    private UITexture mainTex;
    private UILabel productName;
    private Coroutine coroutine = null;
    public Action onOpenFinished;
    private Animator animator;
    /// <summary>
    /// Set by Skip while the object is inactive and consumed by the next OnEnable, so the finished
    /// look is not replayed.
    /// </summary>
    private bool skipFlag = false;

    public void Init()
    {
        if (animator == null)
        {
            animator = NGUITools.FindInParents<Animator>(transform);
        }
        if (whiteTex == null)
        {
            whiteTex = GetComponent<UITexture>();
        }
        if (mainTex == null)
        {
            mainTex = AcGameObject.FindComponent<UITexture>(transform, "Texture_Image");
        }
        if (productName == null)
        {
            // The name label is found under the technology gacha UI, not under this object.
            productName = AcGameObject.FindComponent<UILabel>(
                AcSingleton<AcUIManager>.Instance.p_technologyGachaUI.transform,
                "GachaRoot/MainContent/Product/NameBox/Label");
        }
    }

    public void OnEnable()
    {
        if (skipFlag)
        {
            skipFlag = false;
            return;
        }
        Init();
        Reset();
        Play();
    }

    public void Play()
    {
        Init();
        // Only the white layer is prepared here; mainTex alpha is left as is, which is why
        // OnEnable runs Reset first to hide it.
        whiteTex.fillAmount = 0;
        whiteTex.alpha = 1f;
        coroutine = StartCoroutine(Sequence());
    }

    /// <summary>
    /// 가챠 스킵
    /// </summary>
    public void Skip()
    {
        // While inactive, the finished look is set directly and kept for the next enable.
        if (gameObject.activeSelf == false)
        {
            if (skipFlag == false)
            {
                skipFlag = true;
                whiteTex.fillAmount = 1;
                whiteTex.alpha = 1;
                mainTex.alpha = 1;
                animator.Play("Gacha_Skip");
            }
        }
        else
        {
            // Acts only while a reveal is running; a Skip after it finished does nothing and
            // onOpenFinished is not called again.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
                whiteTex.fillAmount = 0;
                mainTex.alpha = 1;
                if (onOpenFinished != null)
                {
                    onOpenFinished();
                }
            }
        }
    }

    public void Reset()
    {
        Init();
        // Hides both textures and stops a running reveal without calling onOpenFinished.
        whiteTex.alpha = 0;
        mainTex.alpha = 0;
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }

    public void SetProductImage(Texture texture)
    {
        Init();
        if (texture == null)
        {
            // A null texture falls back to the "rainbow" texture.
            texture = AcSingleton<AcResourceManager>.Instance.LoadTexture("rainbow", true);
        }
        // Free aspect before MakePixelPerfect lets both textures take the texture's native size.
        whiteTex.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        mainTex.keepAspectRatio = UIWidget.AspectRatioSource.Free;

        whiteTex.mainTexture = null;
        whiteTex.mainTexture = texture;
        whiteTex.MakePixelPerfect();

        mainTex.mainTexture = null;
        mainTex.mainTexture = texture;
        mainTex.MakePixelPerfect();

        int size;
        // The longer side picks which dimension drives the aspect ratio, and that side is clamped
        // to 100..460; for example, native 800x400 gives width-based size 460, and 60x80 gives
        // height-based size 100.
        if (mainTex.width > mainTex.height)
        {
            whiteTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            mainTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            size = Mathf.Clamp(whiteTex.width, PRODUCT_MIN_SIZE, PRODUCT_MAX_SIZE);
        }
        else
        {
            whiteTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            mainTex.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            size = Mathf.Clamp(whiteTex.height, PRODUCT_MIN_SIZE, PRODUCT_MAX_SIZE);
        }

        whiteTex.SetDimensions(size, size);
        mainTex.SetDimensions(size, size);
    }

    public void MakeBorder()
    {
        // Makes the white texture 10 units wider and taller than mainTex; it reads the size
        // SetProductImage set, so it must be called after it.
        whiteTex.SetDimensions(mainTex.width + 10, mainTex.height + 10);
    }

    public void SetProductName(string name, Color32 nameColor)
    {
        Init();
        productName.color = nameColor;
        productName.text = name;
    }

    private IEnumerator Sequence()
    {
        // At these speeds the fill takes about one second and the fade-in about a third of a
        // second.
        while (whiteTex.fillAmount < 1)
        {
            whiteTex.fillAmount += FILL_SPEED * Time.deltaTime;
            yield return null;
        }
        while (mainTex.alpha < 1)
        {
            mainTex.alpha += APPEAR_SPEED * Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        // onOpenFinished fires only if coroutine still marks this run as current.
        if (coroutine != null)
        {
            coroutine = null;
            if (onOpenFinished != null)
            {
                onOpenFinished();
            }
        }
    }
}
