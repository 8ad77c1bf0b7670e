/*
 * Shows a rest panel that loads per-second healing rates and a bandage time, writes them into
 * three labels, and starts a timed rest cast when a button is pressed. OnOpen obtains a
 * RestResult, either from the server or from the field defaults, and InitRest stores it. StartRest
 * later reads those same fields to work out the cast length, so the numbers on screen match the
 * duration used. A rest only starts when CastingUI reports none in progress; otherwise an action
 * log line is posted instead.
 */
using UnityEngine;
using BlackSurvival.Model;
using System;
using DG.Tweening;

public class Ingame_Rest : Ingame_Panel<Ingame_Rest>
{
    /// <summary>
    /// Starting rates used only when no socket instance exists; with a socket, InitRest overwrites
    /// them with server values.
    /// </summary>
    float healthTic = 2;
    float staminaTic = 3;
    float cureTime = 12;
    UILabel lbTitle;
    UILabel lbHealth;
    UILabel lbStamina;
    UILabel lbInjury;

    override protected void _Awake()
    {
        SetOption(Options.Closable);
        lbTitle = transform.Find("TitleLabel").GetComponent<UILabel>();
        lbStamina = transform.Find("Box_01/Label").GetComponent<UILabel>();
        lbHealth = transform.Find("Box_02/Label").GetComponent<UILabel>();
        lbInjury = transform.Find("Box_03/Label").GetComponent<UILabel>();

    }

    override protected void OnOpen ()
    {
        lbTitle.text = LocalizationDB.Dynamic("휴식이 필요해...");
        if(Ingame_Socket.Instance != null)
        {
            // InitRest runs only when the server answers, so until then StartRest uses the rates
            // from an earlier open or the defaults.
            Ingame_Socket.Instance.GetRestInfomation(new Action<RestResult>((restData )=> 
            { 
                InitRest(restData);
            }));
        }
        else
        {
            InitRest(new RestResult{healthTic = healthTic, staminaTic = staminaTic , cureTime= cureTime });
        }
    }

    public void Vibration(string _Text)
    {
        // Title turns red and the panel shakes only while fully visible (alpha exactly 1); a
        // hidden or fading panel ignores the call.
        if (this.getAlpha() == 1)
        {
            lbTitle.text = string.Format("[FF0000]{0}[-]", _Text);
            this.transform.DOShakePosition(0.5f, 5, 10, 90, false, true);
        }
    }

    public void OnClickStartRest(ButtonProperty property)
    {
        // Button option 1 is stamina, 2 is health and 3 is bandage; any other number maps to NONE,
        // which StartRest logs as a warning and ignores.
        switch (property.optionNumber)
        {
            case 1: StartRest(CastingType.ST_CURE); break;
            case 2: StartRest(CastingType.HP_CURE); break;
            case 3: StartRest(CastingType.BANDAGE); break;
            default: StartRest(CastingType.NONE); break;
        }
    }

    public void StartRest(CastingType restType)
    {
        AcLogger.Debug("[START REST] = " + restType);
        float castingDuration = 0;

        switch (restType)
        {
            case CastingType.ST_CURE:
                castingDuration = GetRestRemainTime(restType, GetStaminaTick()); break;
            case CastingType.HP_CURE:
                castingDuration = GetRestRemainTime(restType, GetHealthTick()); break;
            case CastingType.BANDAGE:
                castingDuration = GetCureTime(); break;
            default:
                AcLogger.LogWarning("[Ingame_Rest.OnClickStartRest] catingType is not rest");
                return;
        }
        if (!CastingUI.inst.GetRestStatus(false))
        {
            // With a socket, the panel closes and the cast appears only after the server confirms,
            // and the rest animation is triggered; offline, the cast shows at once with no
            // animation trigger.
            if (Ingame_Socket.Instance != null)
                Ingame_Socket.Instance.StartRest(restType, new Action(() =>
                {
                    Ingame_MainCollider.Instance.Close();
                    CastingUI.inst.ShowUI(restType, castingDuration, null, null);
                    Ingame.inst.eventManager.AnimationSetTrigger("rest");
                }));
            else
            {
                CastingUI.inst.ShowUI(restType, castingDuration, null, null);
                Ingame_MainCollider.Instance.Close();
            }
        }
        else
            Ingame.inst.eventManager.MakeActionLog((AllLogType.LOG), LocalizationDB.Dynamic("이미회복중이야!") , "");
    }

    /// <summary>
    /// Seconds needed to refill, as the missing amount divided by the per-second tick and rounded
    /// up: health 70 of 100 with tick 2 gives 15, and stamina 95 of 100 with tick 3 gives 5/3,
    /// rounded up to 2.
    /// </summary>
    private int GetRestRemainTime(CastingType type, float tick)
    {
        float current =0;
        float max =0;

        switch (type)
        {
            case CastingType.HP_CURE:
                current = Ingame.inst.player.GetHealth();
                max = Ingame.inst.player.GetMaxHealth();
            break;

            case CastingType.ST_CURE:
                current = Ingame.inst.player.GetStamina();
                max = Ingame.inst.player.GetMaxStamina();
            break;

            default: return 0;
        }
        return Mathf.CeilToInt((max - current) / tick);
    }

    /// <summary>
    /// Each setter stores its value and rewrites its label, keeping the shown text in step with
    /// what StartRest reads.
    /// </summary>
    private void InitRest(RestResult restData)
    {
        SetHealTic(restData.healthTic);
        SetStaminaTic(restData.staminaTic);
        SetCureTime(restData.cureTime);
    }

    private void SetHealTic(float tic)
    {
        healthTic = tic;
        lbHealth.text = LocalizationDB.StringFormat("[38FF29]체력을 회복한다[-]\\n1초마다 [38FF29]{0}[-]회복", healthTic);
    }
    private void SetStaminaTic(float tic)
    {
        staminaTic = tic;
        lbStamina.text = LocalizationDB.StringFormat("[1BD9F3]스테미너를 회복한다[-]\\n1초마다  [1BD9F3]{0}[-]회복", staminaTic);
    }
    private void SetCureTime(float time)
    {
        cureTime = time;
        lbInjury.text  = LocalizationDB.StringFormat("[D973ED]{0}초에 걸쳐 부상을 치료한다[-]", cureTime);
    }
    public float GetCureTime() { return cureTime; }
    public float GetHealthTick() { return healthTic; }
    public float GetStaminaTick() { return staminaTic; }
}
