/*
 * Manages one map area's minimap overlays: a trap marker, a monster marker, field sound markers
 * and skill effect icons. _Awake finds the children, initialises the sound component, and hides
 * the monster marker and trap texture. It must run before the other methods. SetTrap records which
 * trap exists, while ShowTrap decides whether it is visible. Each Show call runs its alpha tween
 * for a fixed time, after which Update hides the marker.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MiniMapIconZone : MonoBehaviour
{
    private const float TWEEN_TIME = 3;
    private const int TWEEN_COUNT = 3;

    private TweenAlpha trapTween;
    private TweenAlpha monTween;
    private UISprite trapFrame;
    private UITexture trapTexture;

    private MobFieldObject mobIconZone;
    private UIWidget mobWidget;
    private MapFieldSound fieldSound;
    private MapFieldStatusEffect fieldStatusIcon;
    
    private bool isExistTrap;
    private bool isShowingTrap;

    private float _monTwTime;
    private float _trapTwTime;

    public void _Awake()
    {
        trapTween = AcGameObject.FindComponent<TweenAlpha>(transform, "Trap");
        monTween = AcGameObject.FindComponent<TweenAlpha>(transform, "Monster");
        
        trapFrame = trapTween.transform.GetComponent<UISprite>();
        trapTexture = AcGameObject.FindComponent<UITexture>(trapTween.transform, "TrapIcon");
        mobIconZone = AcGameObject.FindComponent<MobFieldObject>(transform, "Monster");
        mobWidget = mobIconZone.gameObject.GetComponent<UIWidget>();
        fieldSound = AcGameObject.FindComponent<MapFieldSound>(transform, "Fx");
        fieldStatusIcon = AcGameObject.FindComponent<MapFieldStatusEffect>(transform, "FieldStatusEffect");

        fieldSound._Awake();

        mobWidget.alpha = 0f;
        trapTexture.mainTexture = null;

        trapTween.duration = TWEEN_TIME;
        monTween.duration = TWEEN_TIME;

        monTween.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Each timer counts down only while positive. When it crosses zero, the marker is hidden
        // once and the timer stays at or below zero.
        if(_monTwTime > 0)
        {
            _monTwTime -= Time.deltaTime;
            if (_monTwTime <= 0)
                ShowMonster(false);
        }

        if (_trapTwTime > 0)
        {
            _trapTwTime -= Time.deltaTime;
            if (_trapTwTime <= 0)
                ShowTrap(false);
        }
    }

    public void Reset()
    {
        fieldSound.Reset();
    }

    public void SetFieldStatusEffect(int skillId, float leftTime, System.Action callback)
    {
        fieldStatusIcon.AddIcon(skillId, leftTime, callback);
    }

    public void ShowFieldSound(FieldSoundType type)
    {
        fieldSound.Play(type);
    }

    public void UpdateMonster(List<int> mobs)
    {
        mobIconZone.UpdateMonster(mobs);
        // Keeps a hidden marker's tween component disabled after the refresh. ShowMonster enables
        // it again.
        if (!monTween.gameObject.activeSelf)
            monTween.enabled = false;
    }

    public void SetTrap(int itemCode)
    {
        // Item code 0 means no trap. A new trap becomes visible only if the last ShowTrap call was
        // true, and setting it does not restart the timer.
        isExistTrap = itemCode != 0;
        if (itemCode != 0)
        {
            var itemData = GameDB.item.Find(itemCode);
            trapTexture.mainTexture = itemData.GetIconTexture();
            trapTween.gameObject.SetActive(isShowingTrap);
        }
        else
        {
            trapTexture.mainTexture = null;
            trapTween.gameObject.SetActive(false);
        }
    }

    public void ShowTrap(bool isActive)
    {
        isShowingTrap = isActive;

        trapTween.gameObject.SetActive(isActive && isExistTrap);
        if (isActive && isExistTrap)
        {
            trapTween.ResetToBeginning();
            trapTween.PlayForward();
            // Visible for TWEEN_COUNT * TWEEN_TIME = 3 * 3 = 9 seconds before Update hides it.
            _trapTwTime = TWEEN_COUNT * TWEEN_TIME;
        }
    }

    public void ShowMonster(bool isActive)
    {
        monTween.gameObject.SetActive(isActive);
        if (isActive)
        {
            monTween.enabled = true;
            monTween.ResetToBeginning();
            monTween.PlayForward();
            _monTwTime = TWEEN_COUNT * TWEEN_TIME;
        }
    }
}
