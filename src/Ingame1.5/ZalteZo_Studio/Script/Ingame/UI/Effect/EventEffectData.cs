// 이벤트 방송 한 건의 내용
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

    public string GetSkillName()
    {
        return SkillCode == 0 ? string.Empty : GameDB.skill.GetName(SkillCode);
    }

    public string GetItemSkillName()
    {
        return SkillCode == 0 ? string.Empty : GameDB.skill.Find(SkillCode).GetColorName();
    }

    public string GetDamage()
    {
        return _damage == 0 ? string.Empty : _damage.ToString();
    }

    public bool GetHitSuccess()
    {
        return _hitSuccess;
    }
}
