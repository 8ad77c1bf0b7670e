/*
 * Drives the tutorial pointer. Move starts a linear slide that Update advances each frame, and the
 * setters resize the pointer, show a box, set the caption and alpha, and replay the effect.
 * ClickReady clears the click flag and enables the collider; the button handler then sets the
 * flag, which callers poll through ClickEnd.
 */
using UnityEngine;

/// <summary>
/// 튜토리얼 손가락 커서. 목표로 움직이고, 크기/설명을 바꾸고, 눌릴 때까지 기다린다.
/// </summary>
public class CursorUI : MonoBehaviour
{
    private UIWidget _widget;
    private UISprite _boxSprite;
    private UILabel _captionLabel;
    private BoxCollider2D _collider;
    private GameObject _effectObj;
    private Vector3 _moveFrom;
    private Vector3 _moveTo;
    private float _moveTime;
    private float _moveTick;
    private bool _isClicked;

    private void Awake()
    {
        _widget = GetComponent<UIWidget>();
        AcGameObject.FindComponent(gameObject, "Box", ref _boxSprite);
        AcGameObject.FindComponent(gameObject, "Label_Caption", ref _captionLabel);
        _collider = GetComponent<BoxCollider2D>();
        _effectObj = AcGameObject.FindChild(gameObject, "Effect");
        AcUIButton.EventClick(gameObject, () => _isClicked = true, AcE_SOUND_FX_TYPE.NONE);
        // The starting target equals the current position, and with a zero move time Update does
        // nothing until Move is called.
        _moveTo = transform.localPosition;
    }

    private void Update()
    {
        // Stops once the elapsed time reaches the duration; on the last frame Lerp clamps a ratio
        // above 1 to the target.
        if (_moveTick >= _moveTime)
            return;
        _moveTick += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(_moveFrom, _moveTo, _moveTick / _moveTime);
    }

    public void Move(float x, float y, float seconds)
    {
        _moveFrom = transform.localPosition;
        _moveTo = new Vector3(x, y, _moveFrom.z);
        _moveTime = seconds;
        _moveTick = 0f;
        // A zero or negative duration jumps straight to the target, since Update skips whenever
        // tick 0 is at least the move time.
        if (seconds <= 0f)
            transform.localPosition = _moveTo;
    }

    public void SetSize(int width, int height)
    {
        _widget.width = width;
        _widget.height = height;
    }

    public void ChangeToBox(int width, int height)
    {
        _boxSprite.gameObject.SetActive(true);
        _boxSprite.width = width;
        _boxSprite.height = height;
    }

    public void SetCaption(string text)
    {
        _captionLabel.text = LocalizationDB.Dynamic(text);
    }

    public void SetAlpha(float alpha)
    {
        _widget.alpha = alpha;
    }

    public void PlayEffect()
    {
        // Turning the effect off and then on restarts it even if it is already active.
        _effectObj.SetActive(false);
        _effectObj.SetActive(true);
    }

    public void DisableCollider()
    {
        _collider.enabled = false;
    }

    /// <summary>
    /// 커서가 눌리기를 기다린다. 눌리면 ClickEnd 가 true 를 돌려준다.
    /// </summary>
    public void ClickReady()
    {
        _isClicked = false;
        _collider.enabled = true;
    }

    public bool ClickEnd()
    {
        return _isClicked;
    }
}
