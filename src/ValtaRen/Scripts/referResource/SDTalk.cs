/*
 * Per-character talk trigger that becomes eligible after ENABLE_TALK_DELAY seconds. When its
 * trigger touches an object tagged Talk while eligible, it writes the partner's skin code, if that
 * partner is also eligible, into the shared talk manager, where SDTalkManager pairs characters.
 * Reset returns it to the ineligible state and resets the manager's record.
 */
using UnityEngine;

public class SDTalk : MonoBehaviour
{
    public int SkinCode { get; set; }
    public BoxCollider2D talkCollider;
    [SerializeField]
    private float tick;
    [SerializeField]
    private bool enableTalk;

    public bool EnableTalk
    {
        get
        {
            return enableTalk;
        }

        set
        {
            enableTalk = value;
        }
    }

    private void Awake()
    {
        Reset();
    }
    public void SetSkinCode(SDCharacter character)
    {
        if (character == null)
        {
            return;
        }
        SkinCode = character.SkinCode;
        MonoBehaviourInstance<SDTalkManager>.inst.AddTalker(character);
    }

    /// <summary>
    /// Clears the timer and eligibility and resets the manager's record for this skin, leaving the
    /// character interactable with no partner.
    /// </summary>
    public void Reset()
    {
        this.tick = 0;
        this.EnableTalk = false;
        SDTalkInformation talker = MonoBehaviourInstance<SDTalkManager>.inst.GetTalker(SkinCode);
        if (talker != null)
        {
            talker.Reset();
            MonoBehaviourInstance<SDTalkManager>.inst.UpdateTalker(talker);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Talk") && this.EnableTalk)
        {
            SDTalkInformation talker = MonoBehaviourInstance<SDTalkManager>.inst.GetTalker(SkinCode);
            if (talker == null)
            { return; }
            SDTalk otherTalk = other.transform.GetComponent<SDTalk>();
            // The partner is recorded only when it is also eligible. The record is written back
            // either way.
            if (otherTalk != null && otherTalk.EnableTalk)
            { talker.InteractSkinCode = otherTalk.SkinCode; }
            MonoBehaviourInstance<SDTalkManager>.inst.UpdateTalker(talker);
        }
    }

    public void SetActive(bool active)
    {
        talkCollider.enabled = active;
    }
    /// <summary>
    /// The timer runs only while talk is disabled: with the default 30 seconds, talk enables on the
    /// first frame past 30 seconds.
    /// </summary>
    void Update()
    {
        if (this.EnableTalk == false)
        {
            tick += Time.deltaTime;
            if (tick > MonoBehaviourInstance<SDCharacterConfig>.inst.ENABLE_TALK_DELAY)
            {
                this.EnableTalk = true;
            }
        }
    }
}
