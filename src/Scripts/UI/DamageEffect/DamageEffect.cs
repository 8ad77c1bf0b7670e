/*
 * Shows floating damage numbers for an attacker side and a hit side, each a DamageNumber run by
 * its own coroutine. SetAttackDamage and SetHitDamage set the number's content and then restart a
 * timed show: a quick fade and scale in, a punch shake, a hold, a fade out, and deactivation. A
 * new call for a side stops that side's running sequence first, so the new number replaces the old
 * one. While SetVisible(false) is in effect, the setters and Clear do nothing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DamageEffect : MonoBehaviourInstance<DamageEffect>
{
    public DamageNumber Attack;
    public DamageNumber Hit;

    private bool isVisible = true;

    private Coroutine attackCoroutine;
    private Coroutine hitCouroutine;

    protected override void _Awake()
    {

    }

    public void SetVisible(bool isVisible)
    {
        this.isVisible = isVisible;
    }

    public void Clear()
    {
        if (isVisible == false)
            return;

        StopCoroutine("StartAttackVibration");
        Attack.gameObject.SetActive(false);

        StopCoroutine("StartHitVibration");
        Hit.gameObject.SetActive(false);
    }

    public void SetAttackDamage(int nDam = 0, bool _Crit = false, bool _hitSuccess = true)
    {
        if (isVisible == false)
            return;

        Attack.SetDamage(nDam, _Crit, false, _hitSuccess);

        // Stopping the previous sequence keeps an older coroutine from deactivating the object
        // partway through the new one.
        if (attackCoroutine != null)
            StopCoroutine(attackCoroutine);
        attackCoroutine = StartCoroutine(StartAttackVibration(_Crit, _hitSuccess));
    }
    private IEnumerator StartAttackVibration(bool _Crit, bool _hitSuccess)
    {
        var showTime = 0.05f;
        Attack.gameObject.SetActive(true);

        Attack.SetFadeAlpha(_Crit, true, showTime, _hitSuccess);
        Attack.ShowChangeScale(200, 100, showTime);

        yield return new WaitForSeconds(showTime);

        Attack.ShowPunchPosition(_Crit, 0.5f);

        // Timeline: the number is visible at 0.05 s and held until the 2 s mark. It then fades
        // over 1 s and is deactivated at 3 s.
        yield return new WaitForSeconds(2f - showTime);

        Attack.SetFadeAlpha(_Crit, false, 1f, _hitSuccess);

        yield return new WaitForSeconds(1f);
        Attack.gameObject.SetActive(false);
    }

    public void OnStartRandomHit()
    {
        var _Crit = false;
        if (Random.Range(0, 5) == 0)// 20%의 확률로 크리티컬 발동
        {
            _Crit = true;
        }
        // Range(-10, 120) yields -10 to 119, and values of 0 or below show as a miss.
        SetHitDamage(Random.Range(-10, 120), _Crit, true);
    }

    public void SetHitDamage(int nDam = 0, bool _Crit = false, bool _hitSuccess = true)
    {
        if (isVisible == false)
            return;

        Hit.SetDamage(nDam, _Crit, true, _hitSuccess);

        if (hitCouroutine != null)
            StopCoroutine(hitCouroutine);
        hitCouroutine = StartCoroutine(StartHitVibration(_Crit, _hitSuccess));
    }
    private IEnumerator StartHitVibration(bool _Crit, bool _hitSuccess)
    {
        var showTime = 0.05f;
        Hit.gameObject.SetActive(true);

        Hit.SetFadeAlpha(_Crit, true, showTime, _hitSuccess);
        // Starts at 10% scale so the hit number grows in, whereas the attack number shrinks from
        // 200%.
        Hit.ShowChangeScale(10, 100, showTime);

        yield return new WaitForSeconds(showTime);

        Hit.ShowPunchPosition(_Crit, 0.5f);

        yield return new WaitForSeconds(2f - showTime);

        Hit.SetFadeAlpha(_Crit, false, 1f, _hitSuccess);

        yield return new WaitForSeconds(1f);
        Hit.gameObject.SetActive(false);
    }
}
