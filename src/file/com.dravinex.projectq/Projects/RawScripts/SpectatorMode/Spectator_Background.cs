using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Spectator_Background : MonoBehaviourInstance<Spectator_Background>
{
    public class BackgroundMaterial
    {
        private Material noon;
        private Material night;

        public BackgroundMaterial(Material noon, Material night)
        {
            this.noon = noon;
            this.night = night;
        }

        public void SetFloat(string propertyName, float value)
        {
            if (this.noon.HasProperty(propertyName))
                this.noon.SetFloat(propertyName, value);

            if (this.night.HasProperty(propertyName))
                this.night.SetFloat(propertyName, value);
        }

        public float GetNoonAlpha()
        {
            if (this.noon.HasProperty("_MainColor"))
                return this.noon.GetColor("_MainColor").a;

            return 0.0f;
        }

        public float GetNightAlpha()
        {
            if (this.night.HasProperty("_MainColor"))
                return this.night.GetColor("_MainColor").a;

            return 0.0f;
        }

        public void SetNoonAplpha(float a)
        {
            if (this.noon.HasProperty("_MainColor"))
                this.noon.SetColor("_MainColor", new Color(1f, 1f, 1f, a));
        }

        public void SetNightAplpha(float a)
        {
            if (this.night.HasProperty("_MainColor"))
                this.night.SetColor("_MainColor", new Color(1f, 1f, 1f, a));
        }
    }

    public RawImage backgroundImage;
    public RawImage backgroundNightImage;

    public Animator fade;
    public Animator timeAnimator;

    private int currentFieldType = 23;

    private long targetUserNum;

    private bool IsNight;
    private Texture2D default_bg;
    private BackgroundMaterial material;

    private bool wasShownResult = false;
    private bool isBlendingAlpha = false;

    private const float Start_Duration = 0.3f;

    public Rect GetRectPos(int raw, int column, float _width = 0f, float _height = 0f)
    {
        return new Rect(_width * raw, _height * column, _width, _height);
    }

    void OnGUI()
    {
#if UNITY_EDITOR
        if (GUI.Button(GetRectPos(0, 0, 200f, 100f), "Search"))
            Search(0.9f);
#endif
    }

    protected override void _Awake()
    {
        if (Spectator.inst != null)
        {
            Spectator.inst.eventManager.OnUpdate += UpdateBackground;
            SpectatorBackgroundAnimation.OnChange = ChangeBackground;

            IsNight = Spectator.inst.context.MapInformation.Night;
        }

        default_bg = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("S1", true);
        material = new BackgroundMaterial(this.backgroundImage.material, this.backgroundNightImage.material);

        ResetSearchMode();
    }

    private void Update()
    {
        if(material.GetNoonAlpha() != this.backgroundImage.color.a)
        {
            material.SetNoonAplpha(this.backgroundImage.color.a);
        }

        if (material.GetNightAlpha() != this.backgroundNightImage.color.a)
        {
            material.SetNightAplpha(this.backgroundNightImage.color.a);
        }
    }

    void ChangeBackground()
    {
        var data = GameDB.fieldType.Find(currentFieldType);
        if (data == null)
        {
            this.backgroundImage.texture = default_bg;
            this.backgroundNightImage.texture = default_bg;

            if (AcSingleton<AcSoundManager>.Instance != null)
            {
                AcSingleton<AcSoundManager>.Instance.PlayBgm(23);
            }
        }
        else
        {
            if(Spectator.inst.context.MapInformation.Night != IsNight)
            {
                IsNight = Spectator.inst.context.MapInformation.Night;
            }

            this.backgroundImage.texture = data.Background;
            this.backgroundNightImage.texture = data.NightBackground;

            this.backgroundNightImage.color = new Color(1, 1, 1, IsNight ? 1 : 0);

            if (AcSingleton<AcSoundManager>.Instance != null)
            {
                AcSingleton<AcSoundManager>.Instance.PlayBgm(currentFieldType);
            }
        }
    }

    public void SetColorDark()
    {
        this.backgroundImage.color = Color.gray;
        this.backgroundImage.color = Color.gray;
    }

    protected override void _OnDestroy()
    {
        if (Spectator.inst != null)
        {
            Spectator.inst.eventManager.OnUpdate -= UpdateBackground;
        }

        SpectatorBackgroundAnimation.OnChange = null;
    }

    public void UpdateBackground()
    {
        if (Ingame_Panel<SpectateCommonUI>.inst.State == SpectateCommonUI.CurrentPanelState.DETAIL)
        {
            if (Spectator.inst.context.current != null && Spectator.inst.context.current.currentFieldType != this.currentFieldType)
            {
                fade.Play("Wait");
                this.currentFieldType = Spectator.inst.context.current.currentFieldType;
                if(targetUserNum != Spectator.inst.context.current.userNum)
                {
                    targetUserNum = Spectator.inst.context.current.userNum;
                    ChangeBackground();
                    return;
                }
                else
                {
                    fade.Play("FadeIO");
                }
            }

            if(Spectator.inst.context.MapInformation.Night != IsNight)
            {
                IsNight = Spectator.inst.context.MapInformation.Night;
                if(IsNight == true)
                {
                    timeAnimator.Play("Change_Night");
                }else
                {
                    timeAnimator.Play("Change_Day");
                }
            }
        }
        else
        {
            this.currentFieldType = 0;
            this.targetUserNum = 0L;
            this.backgroundImage.texture = default_bg;
            this.backgroundNightImage.texture = default_bg;

            if (AcSingleton<AcSoundManager>.Instance != null)
            {
                AcSingleton<AcSoundManager>.Instance.PlayBgm(23);
            }
        }
    }

    private void ResetSearchMode()
    {
        this.material.SetFloat("_Duration1", Start_Duration);
        this.material.SetFloat("_BlendTime", 0.0f);
        this.material.SetFloat("_Duration2", 0.0f);
        this.material.SetFloat("_MovingTime", 0f);

        this.material.SetFloat("_UVCorrection", 0.2f);
    }

    public void CancelSearch()
    {

    }

    public void Search(float searchTimeScale)
    {
    }

    private IEnumerator SearchStep(float searchTimeScale)
    {
        this.wasShownResult = false;
        yield return StartCoroutine(Walk1(searchTimeScale));

        if (wasShownResult == false)
        {
            yield return StartCoroutine(Walk2(searchTimeScale));
        }

        if (wasShownResult == false)
        {
            this.wasShownResult = true;
        }
    }

    private IEnumerator Walk1(float timeScale)
    {
        var currentTime = 0.0f;
        var duration = 0.7f * timeScale;
        var startBlendTime = duration * 0.643f * timeScale;
        var timeValue = 0.0f;

        if (duration > 0f) timeValue = 1f / duration;

        while (currentTime <= duration)
        {
            currentTime += Time.deltaTime;
            this.material.SetFloat("_Duration1", Mathf.Lerp(0.3f, 0.8f, currentTime * timeValue));
            yield return new WaitForFixedUpdate();
            if (currentTime > startBlendTime && isBlendingAlpha == false)
            {
                isBlendingAlpha = true;
                StartCoroutine(BlendAlpha(timeScale));
            }
        }
    }

    private IEnumerator Walk2(float timeScale)
    {
        var currentTime = 0.0f;
        var duration1 = 0.9f * timeScale;
        var duration2 = 0.1f * timeScale;
        var startMovingTime = 0.7f * timeScale;

        var timeValue1 = 0.0f;
        var timeValue2 = 0.0f;
        var timeValue3 = 0.0f;

        if (duration1 > 0f) timeValue1 = 1f / duration1;
        if (duration2 > 0f) timeValue2 = 1f / duration2;
        if (startMovingTime > 0f) timeValue3 = 1f / startMovingTime;

        while (currentTime <= duration1)
        {
            currentTime += Time.deltaTime;
            var value = currentTime * timeValue1;
            this.material.SetFloat("_Duration1", Mathf.Lerp(0.8f, 1.2f, value));
            this.material.SetFloat("_Duration2", Mathf.Lerp(0f, 0.3f, value));

            if (value > 0.8f && wasShownResult == false)
            {
                wasShownResult = true;
                this.material.SetFloat("_Duration1", 0.3f);
                yield break;
            }

            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator BlendAlpha(float timeScale)
    {
        var currentTime = 0.0f;
        var duration = 0.7f * timeScale;

        var timeValue = 0.0f;

        if (duration > 0f) timeValue = 1f / duration;

        while (currentTime <= duration)
        {
            currentTime += Time.deltaTime;
            this.material.SetFloat("_BlendTime", Mathf.Pow(currentTime * timeValue, 2f));
            yield return new WaitForFixedUpdate();
        }

        this.material.SetFloat("_BlendTime", 1.0f);
    }
}
