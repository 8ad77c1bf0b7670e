/*
 * Renders one damage popup: SetDamage chooses which child objects show (miss, critical, guard,
 * number), and the other methods animate them. DamageEffect calls SetDamage first, then
 * SetFadeAlpha, ShowChangeScale and ShowPunchPosition in timed order, so the animations act on
 * whatever SetDamage enabled.
 */
using DG.Tweening;
using UnityEngine;

public class DamageNumber : MonoBehaviour
{
    public UILabel damageLabel;
    public GameObject critical;
    public GameObject miss;
    public GameObject damageSprite;
    public GameObject guard;

    public void SetDamage(int nDam, bool isCritical, bool isHit, bool hitSuccess)
    {
        // A failed hit with a guard object shows the number beside the guard marker and hides miss
        // and critical, leaving damageSprite as it was.
        if (hitSuccess == false)
        {
            if (guard != null)
            {
                miss.SetActive(false);
                critical.SetActive(false);
                // isHit negates the text, so a hit of 25 reads -25 while an attack of 25 reads 25.
                damageLabel.text = isHit ? (-nDam).ToString() : nDam.ToString();
                guard.SetActive(true);
                return;
            }
        }
        else if (nDam <= 0)
        {
            miss.SetActive(true);
            critical.SetActive(false);
            if (guard != null)
                guard.SetActive(false);

            // Zero or negative damage on a successful hit shows only the miss marker with an empty
            // label.
            damageLabel.text = "";
            if (damageSprite != null)
                damageSprite.SetActive(false);
        }
        else
        {
            miss.SetActive(false);
            critical.SetActive(isCritical);
            if (guard != null)
                guard.SetActive(false);

            damageLabel.text = isHit ? (-nDam).ToString() : nDam.ToString();
            if (damageSprite != null)
                damageSprite.SetActive(true);
        }
    }

    public void SetFadeAlpha(bool _Crit, bool fadeIn = true, float fadeTime = 0.3f, bool _hitSuccess = true)
    {
        // The label always fades, while critical and guard fade only under the same flags that
        // made SetDamage show them.
        if (fadeIn)
        {
            if (_Crit)
                EffectControl.Play_Alpha_From_To(critical, fadeTime, 0f, 1f);

            if (_hitSuccess == false && guard != null)
                EffectControl.Play_Alpha_From_To(guard, fadeTime, 0f, 1f);

            EffectControl.Play_Alpha_From_To(damageLabel.gameObject, fadeTime, 0f, 1f);
        }
        else
        {
            if (_Crit)
                EffectControl.Play_Alpha_From_To(critical, fadeTime, 1, 0);

            if (_hitSuccess == false && guard != null)
                EffectControl.Play_Alpha_From_To(guard, fadeTime, 1, 0);

            EffectControl.Play_Alpha_From_To(damageLabel.gameObject, fadeTime, 1, 0);
        }
    }

    public void ShowPunchPosition(bool _Crit, float _time = 0.3f)
    {
        // Critical punches wider and with twice the vibrato of the label.
        if (_Crit)
            critical.transform.DOPunchPosition(new Vector3(30, 30, 0), _time, 32, 50);
        damageLabel.transform.DOPunchPosition(new Vector3(20, 20, 0), _time, 16, 50);
    }

    public void ShowChangeScale(float _fromScalePercent, float _toScalePercent, float _time = 0.3f)
    {
        EffectControl.Play_Scale_From_To(damageLabel.gameObject, _time, _fromScalePercent, _toScalePercent);
    }
}
