/*
 * Shows a mask texture over a UI panel, placing its UV window from the MaskScale and MaskPosition
 * tables and optionally pulsing the material's _CutOff between 1.0 and 0.7. Init caches the
 * UIPanel, so it must run before SetDepth. Play starts a self-restarting coroutine loop guarded by
 * isPlaying. Stop and Close end that loop, and Close also restores the size and rotation that the
 * Frame case changes.
 */
using UnityEngine;
using System.Collections;

public class AlphaMask : MonoBehaviour {

    public UITexture    texture;
    public bool         isFocusingAni = false;
    private UIPanel     uiPanel;
    private bool        isPlaying = false;


    #region INIT
    public void Init()
    {
        uiPanel = GetComponent<UIPanel>();
    }

    public void SetDepth(int depth)
    {
        uiPanel.depth = depth;
    }
    #endregion

    private void SetMask(float rectX, float rectY, float width, float height, bool isPlay)
    {
        AcLogger.Debug("[SetMask] rectX = {0} / rectY = {1} / width = {2} / height = {3}", rectX, rectY, width, height);

        texture.gameObject.SetActive(true);
        texture.uvRect = new Rect(rectX, rectY, width, height);
        texture.enabled = true;

        if (isPlay)
        {
            Play();
        }
        else
        {
            isPlaying = false;
            SetProperty("_CutOff", 1.0f);
        }
    }

    public void SetMask(MaskScale maskType, MaskPosition maskPosition, bool isPlay = true)
    {
        // Frame is the only scale that resizes and tilts the texture; other scales rely on the
        // 1280x720 size and zero rotation that Close puts back.
        if (maskType == MaskScale.Frame)
        {
            texture.SetDimensions(1500, 900);
            texture.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -2.32f));
        }

        SetMask(maskPosition.GetRextX(), maskPosition.GetRextY(), maskType.GetWidth(), maskType.GetHight(), isPlay);
    }

    public void Play()
    {
        if (isPlaying == true)
        {
            return;
        }

        isPlaying = true;

        StartCoroutine(PlayPingPong());
    }

    /// <summary>
    /// One cycle lasts about one second: half a second taking _CutOff from 1.0 down to 0.7, then
    /// half a second back up; it restarts only while isPlaying is still true.
    /// </summary>
    private IEnumerator PlayPingPong()
    {
        yield return StartCoroutine(PalyAlpha(0.5f, false));
        yield return StartCoroutine(PalyAlpha(0.5f, true));

        if (isPlaying == true)
        {
            StartCoroutine(PlayPingPong());
        }
    }

    private IEnumerator PalyAlpha(float duration, bool isBright)
    {
        float currentDuration = 0.0f;
        // timeValue turns elapsed seconds into a 0..1 fraction; with duration 0.5 it is 2, so 0.25
        // s elapsed gives 0.5, halfway between from and to.
        float timeValue = 1.0f / duration;

        float from = 0.0f;
        float to = 0.0f;

        if (isBright)
        {
            from = 0.7f;
            to = 1.0f;
        }
        else
        {
            from = 1.0f;
            to = 0.7f;
        }

        while (currentDuration <= duration)
        {
            currentDuration += Time.deltaTime;

            yield return new WaitForFixedUpdate();

            // The last step can push the fraction past 1, but Mathf.SmoothStep clamps it, so the
            // final value lands exactly on to.
            SetProperty("_CutOff", Mathf.SmoothStep(from, to, currentDuration * timeValue));
        }
    }

    private void SetProperty(string propertyName, float value)
    {
        if (texture.material.HasProperty(propertyName) == false)
        {
            AcLogger.LogError("[AlhpaMask] SetProperty : does not exist property = {0} / shader name = {1}", propertyName, texture.material.shader.name);
            return;
        }

        texture.enabled = false;
        texture.material.SetFloat(propertyName, value);
        texture.enabled = true;
    }

    public void Stop()
    {
        isPlaying = false;
        texture.enabled = false;

        StopAllCoroutines();
    }

    public void Close()
    {
        Stop();
        texture.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        texture.SetDimensions(1280, 720);
        texture.gameObject.SetActive(false);
    }
}
