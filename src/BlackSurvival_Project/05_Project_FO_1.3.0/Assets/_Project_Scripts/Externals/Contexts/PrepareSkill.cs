// 찾은 스킬 컨텍스트를 받아 처리하는 콜백
public delegate void PrepareSkill(CharacterSkillContext context);
