/*
 * Wraps the character, skin and grade tables and answers lookups by linear search. Skin queries go
 * through FindSkinData, so a missing skin gives null, the UNKNOWN grade, false or a zero vector
 * instead of an exception. Grade data is indexed by the enum's numeric value. Texture getters load
 * from Resources using a prefix plus the code. The layout getters return the full unit rect, and
 * the piece getter returns null.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// GameDB.character: 캐릭터, 스킨, 등급, 일지.
/// </summary>
public class CharacterDB
{
    public readonly List<CharacterClassData> characters;
    private readonly List<CharacterSkinData> _skins;
    private readonly List<CharacterGradeData> _grades;

    public CharacterDB(List<CharacterClassData> characters, List<CharacterSkinData> skins, List<CharacterGradeData> grades)
    {
        this.characters = characters;
        _skins = skins;
        _grades = grades;
    }

    public CharacterClassData Find(int characterClass)
    {
        // Returns the first match, or null.
        return characters.Find(x => x.characterNum == characterClass);
    }

    public CharacterSkinData FindSkinData(int skinType)
    {
        return _skins.Find(x => x.p_skinCode == skinType);
    }

    public CharacterClassData FindClassDataBySkinType(int skinType)
    {
        CharacterSkinData skin = FindSkinData(skinType);
        // Goes from skin to class through p_characterClass and gives null if either lookup misses.
        return skin == null ? null : Find(skin.p_characterClass);
    }

    public List<SkillData> FindSkillData(int characterClass)
    {
        CharacterClassData data = Find(characterClass);
        // Each skill id resolves through GameDB.skill.Find in skillIds order. An unknown class
        // gives an empty list.
        return data == null ? new List<SkillData>() : data.skillIds.ConvertAll(GameDB.skill.Find);
    }

    public CharacterDiaryData FindDiaryData(int characterClass)
    {
        CharacterClassData data = Find(characterClass);
        return data == null ? null : data.diary;
    }

    /// <summary>등급별 데이터: 테이블의 순서가 등급 값.</summary>
    public CharacterGradeData GetCharacterGradeData(CharacterGrade grade)
    {
        // Table position is the grade value, so grade 2 reads _grades[2]. Values past the end give
        // null.
        return (int)grade < _grades.Count ? _grades[(int)grade] : null;
    }

    public string GetCharacterName(int characterClass)
    {
        CharacterClassData data = Find(characterClass);
        // An unknown class gives an empty string rather than null.
        return data == null ? string.Empty : data.Name;
    }

    public string GetSkinName(int skinType)
    {
        return LocalizationDB.CharacterSkinName(skinType);
    }

    public string GetMatchingSkinName(int skinType)
    {
        return GetSkinName(skinType);
    }

    public bool IsDefaultSkin(int skinType)
    {
        CharacterClassData data = FindClassDataBySkinType(skinType);
        // A skin counts as default only when its class's defaultSkinCode equals it.
        return data != null && data.defaultSkinCode == skinType;
    }

    public bool ExistLive2D(int skinType)
    {
        CharacterSkinData skin = FindSkinData(skinType);
        return skin != null && skin.p_existLive2D;
    }

    private CharacterSkinData.AcE_GRADE GetSkinGrade(int skinType, bool isLive2D)
    {
        CharacterSkinData skin = FindSkinData(skinType);
        if (skin == null)
            return CharacterSkinData.AcE_GRADE.UNKNOWN;
        // Live2D variants carry their own grade field.
        return isLive2D ? skin.p_gradeLive2D : skin.p_grade;
    }

    public bool IsSkinGradeOverCommon(int skinType, bool isLive2D)
    {
        // Relies on the enum order None, UNKNOWN, DEFAULT, Uncommon. Only Uncommon or later
        // passes, so unknown skins fail.
        return GetSkinGrade(skinType, isLive2D) >= CharacterSkinData.AcE_GRADE.Uncommon;
    }

    public string GetSkinGradeBgSprite(CharacterSkinData.AcE_GRADE grade)
    {
        // The sprite name comes from the enum name; Uncommon gives "SkinGrade_Bg_Uncommon".
        return "SkinGrade_Bg_" + grade;
    }

    public string GetSkinGradeBgSprite(int skinType, bool isLive2D)
    {
        return GetSkinGradeBgSprite(GetSkinGrade(skinType, isLive2D));
    }

    public string GetSkinGradeLineSprite(CharacterSkinData.AcE_GRADE grade)
    {
        return "SkinGrade_Line_" + grade;
    }

    public string GetSkinGradeLineSprite(int skinType, bool isLive2D)
    {
        return GetSkinGradeLineSprite(GetSkinGrade(skinType, isLive2D));
    }

    public Texture2D GetSkinTexture(int skinCode, bool isOverlay = false)
    {
        // Skin 1001 loads "CharFull_1001", or "CharFullOverlay_1001" when isOverlay is true.
        return Resources.Load<Texture2D>((isOverlay ? "CharFullOverlay_" : "CharFull_") + skinCode);
    }

    /// <summary>나눠 그리는 스킨의 조각들: 이 데이터의 스킨은 한 장이라 없다.</summary>
    public Dictionary<int, Texture2D> GetSkinTexturePieces(int skinCode, bool isOverlay)
    {
        return null;
    }

    public Texture2D GetSkinProfileTexture(int skinType)
    {
        return Resources.Load<Texture2D>("CharProfile_" + skinType);
    }

    public Texture2D GetProfileSprite(int skinType)
    {
        return GetSkinProfileTexture(skinType);
    }

    public Texture2D GetEventStatTexture(int skinType)
    {
        return Resources.Load<Texture2D>("CharEvent_" + skinType);
    }

    /// <summary>전신 텍스처에서 보여 줄 영역: 이 데이터의 스킨은 텍스처 전체.</summary>
    public Rect GetCharacterItemRect(int skinType)
    {
        return new Rect(0f, 0f, 1f, 1f);
    }

    public Rect GetRectCharacterTeamView(int skinType)
    {
        return GetCharacterItemRect(skinType);
    }

    public Rect GetMatchingCharacterRect(int skinType)
    {
        return GetCharacterItemRect(skinType);
    }

    public Rect GetStoryCharacterRect(int skinType)
    {
        return GetCharacterItemRect(skinType);
    }

    /// <summary>시즌 리뷰의 스킨 위치: 스킨의 인게임 피벗을 텍스처 폭에 맞춘다.</summary>
    public Vector3 GetLocalPosSeasonReview(int skinCode, int width)
    {
        CharacterSkinData skin = FindSkinData(skinCode);
        // Both pivots scale by width. A pivot of (0.5, 0.2) with width 400 gives (200, 80, 0).
        return skin == null ? Vector3.zero : new Vector3(skin.p_ingamePivotX * width, skin.p_ingamePivotY * width, 0f);
    }
}
