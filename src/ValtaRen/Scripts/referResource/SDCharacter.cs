using UnityEngine;

// 연구실을 돌아다니는 SD 아바타: 걷기와 쉬기를 번갈아 하고, 옆 캐릭터와 대화한다.
public class SDCharacter : MonoBehaviour
{
    private const float TALK_SECONDS = 3f;

    private SDCharacterAnimation _animation;
    private SDTalk _talk;
    private SDMessageBox _messageBox;
    private SDDirection _direction = SDDirection.NONE;
    private float _actionSeconds;
    private float _speedX;
    private float _speedY;

    public int SkinCode { get; private set; }

    public bool IsActioning
    {
        get { return _animation.State == SDState.PICKED_UP || _animation.State == SDState.FALLING || _animation.State == SDState.INTERACTING; }
    }

    public bool Create(AvatarType avatar)
    {
        GameObject prefab = AcSingleton<AcResourceManager>.Instance.LoadPrefab(string.Format("SD_{0:00000}", avatar.p_code));
        _animation = prefab == null ? null : NGUITools.AddChild(gameObject, prefab).GetComponent<SDCharacterAnimation>();
        if (_animation == null)
        {
            return false;
        }

        SkinCode = avatar.p_code;
        _talk = GetComponentInChildren<SDTalk>(true);
        _messageBox = transform.parent.GetComponentInChildren<SDMessageBox>(true);
        _talk.SetSkinCode(this);
        ResetAvatar();
        return true;
    }

    public void ResetAvatar()
    {
        transform.localPosition = Vector3.zero;
        _direction = SDDirection.NONE;
        _actionSeconds = MonoBehaviourInstance<SDCharacterConfig>.inst.IDLE_SECONDS;
        _messageBox.Clear();
        _talk.Reset();
        _animation.FirstStart();
    }

    public void StartTalk(int interactSkinCode, int messageNumber)
    {
        _direction = SDDirection.NONE;
        _actionSeconds = TALK_SECONDS;
        _animation.Talk(SkinCode, interactSkinCode, messageNumber, ShowMessage);
    }

    public InteractDirection GetSDInteractDirection()
    {
        return InteractDirection.RIGHT;
    }

    public float GetCurrentPosX()
    {
        return transform.localPosition.x;
    }

    public bool ActiveSelf()
    {
        return gameObject.activeInHierarchy;
    }

    private void ShowMessage(string message, bool isTalk)
    {
        _messageBox.ShowMessage(message, _animation.transform, isTalk);
    }

    private void Update()
    {
        if (_animation == null || IsActioning)
        {
            return;
        }

        SDCharacterConfig config = MonoBehaviourInstance<SDCharacterConfig>.inst;
        _actionSeconds -= Time.deltaTime;
        if (_actionSeconds > 0f)
        {
            transform.localPosition += new Vector3(_direction.vecterX() * _speedX, _direction.vecterY() * _speedY, 0f) * Time.deltaTime;
            return;
        }

        if (_direction != SDDirection.NONE)
        {
            _direction = SDDirection.NONE;
            _actionSeconds = config.IDLE_SECONDS;
            _messageBox.Clear();
            _animation.Idle(SkinCode, ShowMessage);
            return;
        }

        _direction = _direction.Opposite(null, false);
        _actionSeconds = config.RANDOM_MOVE_RANGE;
        _speedX = config.RANDOM_SPEED_X;
        _speedY = config.RANDOM_SPEED_Y;
        if (_direction == SDDirection.NONE)
        {
            _animation.Idle(SkinCode, ShowMessage);
            return;
        }
        _animation.transform.localRotation = _direction.rotation();
        _animation.Walk(config.GetRandomSpeed(_speedX, _speedY, _direction.vecterX(), _direction.vecterY()));
    }
}
