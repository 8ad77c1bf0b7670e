/*
 * Drives the Animator on the child named Char_Anim. Initialize must run first to find it. SetHit
 * raises the Hit bool for 0.1 seconds, and SetNextIdle picks a random IdleType.
 */
using System;
using UnityEngine;
using System.Collections;


public class CharAnimationControl : MonoBehaviour
{
    private Animator AniController;
    public int MaxIdleCount = 1;

    private string IdleType = "IdleType";
    private string Hit = "Hit";

    public void Initialize()
    {
        AniController = transform.Find("Char_Anim").GetComponent<Animator>();
    }

    public void SetHit()
    {
        StartCoroutine(SetBoolParameter(Hit));
    }

    IEnumerator SetBoolParameter(string _Name)
    {
        AniController.SetBool(_Name, true);
        yield return new WaitForSeconds(0.1f);
        AniController.SetBool(_Name, false);
    }

    public void SetNextIdle()
    {
        AniController.SetInteger(IdleType, MakeRandomIdle());
    }

    //Idle 모션을 다양하게 하기 위함.
    private int MakeRandomIdle()
    {
        if (MaxIdleCount == 1)
            return 1;

        // The integer Range excludes its maximum, so adding one gives 1 to MaxIdleCount inclusive.
        // For example, 3 yields 1, 2 or 3.
        return UnityEngine.Random.Range(1, MaxIdleCount + 1);
    }

}
