/// <summary>
/// 이벤트 방송(공격받음, 사망, 무기 파손, 소음 ...) 하나의 내용.
/// </summary>
public class EventEffectData
{
    private readonly EventEffectType _type;
    private readonly int _charNum;
    private readonly string _nickName;
    private readonly int _damage;
    private readonly bool _hitSuccess;

    public int SkillCode { get; private set; }

    public EventEffectData(EventEffectType type, int charNum, string nickName, int damage, int skillCode, bool hitSuccess)
    {
        _type = type;
        _charNum = charNum;
        _nickName = nickName;
        _damage = damage;
        SkillCode = skillCode;
        _hitSuccess = hitSuccess;
    }

    public EventEffectType GetEventType()
    {
        return _type;
    }

    public int GetCharNum()
    {
        return _charNum;
    }

    public string GetNickName()
    {
        return _nickName;
    }

    /// <summary>
    /// 공격에 쓰인 스킬 이름. 스킬이 없으면 빈 글자.
    /// </summary>
    public string GetSkillName()
    {
        return SkillCode == 0 ? string.Empty : GameDB.skill.Find(SkillCode).GetName();
    }

    /// <summary>
    /// 아이템 스킬도 스킬 표에 있다.
    /// </summary>
    public string GetItemSkillName()
    {
        return GetSkillName();
    }

    /// <summary>
    /// 입은 피해. 피해가 없으면 빈 글자.
    /// </summary>
    public string GetDamage()
    {
        return _damage > 0 ? _damage.ToString() : string.Empty;
    }

    public bool GetHitSuccess()
    {
        return _hitSuccess;
    }
}
