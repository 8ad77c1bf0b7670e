using UnityEngine;

/// <summary>
/// 연구실의 SD 아바타. 아바타의 스킨으로 만들어지고, 다른 아바타와 마주치면 말풍선으로 대화한다.
/// </summary>
public class SDCharacter : MonoBehaviour
{
    private SDCharacterAnimation _animation;
    private SDMessageBox _messageBox;

    public int SkinCode { get; private set; }

    /// <summary>
    /// 집히거나 떨어지거나 대화하는 중인지.
    /// </summary>
    public bool IsActioning
    {
        get { return _animation.State == SDState.PICKED_UP || _animation.State == SDState.FALLING || _animation.State == SDState.INTERACTING; }
    }

    /// <summary>
    /// 아바타 상품의 subType 이 SD 스킨 코드다. 스킨을 알 수 없으면 false.
    /// </summary>
    public bool Create(AvatarType avatar)
    {
        int skinCode;
        _animation = GetComponent<SDCharacterAnimation>();
        if (!int.TryParse(avatar.p_type, out skinCode) || _animation == null)
            return false;

        SkinCode = skinCode;
        _messageBox = AcGameObject.FindComponent<SDMessageBox>(transform.parent, "MessageBox");
        SDTalk talk = GetComponent<SDTalk>();
        if (talk != null)
            talk.SetSkinCode(this);
        ResetAvatar();
        return true;
    }

    public void ResetAvatar()
    {
        _animation.FirstStart();
    }

    public void StartTalk(int interactSkinCode, int messageNumber)
    {
        _animation.Interact();
        _animation.Talk(SkinCode, interactSkinCode, messageNumber, (message, isTalk) => _messageBox.ShowMessage(message, transform, isTalk));
    }

    public InteractDirection GetSDInteractDirection()
    {
        return transform.localRotation == Quaternion.identity ? InteractDirection.RIGHT : InteractDirection.LEFT;
    }

    public float GetCurrentPosX()
    {
        return transform.localPosition.x;
    }

    public bool ActiveSelf()
    {
        return gameObject.activeSelf;
    }
}
