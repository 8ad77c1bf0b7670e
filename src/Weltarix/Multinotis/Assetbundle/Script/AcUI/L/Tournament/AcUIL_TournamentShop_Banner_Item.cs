/*
 * Displays one banner skin product at a time, alternating between two textures so an Animator can
 * move the new skin in over the old one. SetData writes the next texture, triggers the move and
 * reports the product name through the callback 1.5 seconds later. The first product after a Clear
 * is shown and reported at once. A click opens the purchase popup only when no animation is
 * running and the press has not turned into a swipe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BlackSurvival.Model;

public class AcUIL_TournamentShop_Banner_Item : MonoBehaviour
{
    Animator _animator;
    UITexture _texture;
    UITexture _texture2;
    Product _product;

    int _nextSetTextureNum; // 현재 도착한 _textrue 넘버 담기(0 또는 1만 담기게 됨)

    bool _isShouldBeSetTheFirstData = true;
    bool _isCanOnClick = false; // 클릭 방지 (첫 인덱스로 방지 : 첫 번째 인덱스 뜰 시)

    Action<string> _cb;

    void Awake()
    {
        AcGameObject.FindComponent<Animator>(gameObject, name, ref _animator);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Skin", ref _texture);
        AcGameObject.FindComponent<UITexture>(gameObject, "Texture_Skin02", ref _texture2);
        AcUIButton.EventClick(gameObject, name, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
        Clear();
    }

    void OnDisable()
    {
        Clear();
    }

    public void SetData(object data, Action<string> cb)
    {
        // Null or non-Product data returns without changing the textures or the callback.
        if (data != null && data is Product)
        {
            _product = (data as Product);

            _cb = cb;

            if (_nextSetTextureNum == 0)
            {
                _texture.mainTexture = GameDB.character.GetSkinTexture(int.Parse(_product.goods.subType), false);
            }
            else
            {
                _texture2.mainTexture = GameDB.character.GetSkinTexture(int.Parse(_product.goods.subType), false);
            }

            // Toggles between 0 and 1: the first call fills _texture, the second fills _texture2
            // and the third fills _texture again.
            _nextSetTextureNum = (int)Mathf.Repeat(_nextSetTextureNum + 1, 2);

            if (_isShouldBeSetTheFirstData)
            {
                _isShouldBeSetTheFirstData = false;
                DelayCallback();
            }
            else
            {
                // The trigger follows the texture just filled: after _texture2 it is Move01, and
                // after _texture it is Move02.
                _animator.SetTrigger("Move" + (_nextSetTextureNum + 1).ToString("00"));
                Invoke("DelayCallback", 1.5f);
            }
            
            // Stopping and restarting the swipe watcher on each call leaves exactly one running.
            StopAllCoroutines();
            StartCoroutine(CheckingSwipe());
        }
    }


    IEnumerator CheckingSwipe()
    {
        Vector2 startPos = Vector2.zero;

        while (true)
        {
            yield return null;

            if (Input.GetMouseButtonDown(0))
            {
                // Each press marks a possible click. Dragging past CHECK_SWIPE_DIST while the
                // button is held cancels it, so a swipe on the banner does not open the purchase
                // popup.
                _isCanOnClick = true;
                startPos = Input.mousePosition;
            }

            if (Input.GetMouseButton(0))
            {
                if (Vector3.Distance(Input.mousePosition, startPos) > TouchGesture.CHECK_SWIPE_DIST)
                {
                    _isCanOnClick = false;
                }
            }
        }
    }

    void DelayCallback()
    {
        _cb(_product.goods.GetName());
    }
    
    void Clear()
    {
        _texture.mainTexture = null;
        _texture2.mainTexture = null;
        _nextSetTextureNum = 0;
        _isShouldBeSetTheFirstData = true;

        StopAllCoroutines();
    }

    bool IsPlayingAnimator()
    {
        // A normalizedTime below 1 on layer 0 means the current state has not yet finished one
        // full play.
        return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
    }

    void OnClick_Btn()
    {
        if (_product == null || IsPlayingAnimator() || _isCanOnClick == false)
        {
            return;
        }

        AcSingleton<AcUIPopupManager>.Instance.p_purchase.SetData(new AcUIL_Purchase_Popup.PopupData { product = _product });
    }
}
