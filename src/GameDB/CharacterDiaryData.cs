using System.Collections.Generic;

/// <summary>
/// 실험체의 실험 일지 (character 테이블의 diary): 기록 종류(AcE_RECORD_TYPE) 순서의 일지들.
/// </summary>
public class CharacterDiaryData
{
    /// <summary>일지 하나: 목표 값(factor)과 기록 문구.</summary>
    public class CharacterDiary
    {
        public int code;
        public int factor;

        public string GetRecordString()
        {
            return LocalizationDB.Dynamic("Diary/Record/" + code);
        }
    }

    public List<CharacterDiary> characterDiaries = new List<CharacterDiary>();

    public int size
    {
        get { return characterDiaries.Count; }
    }

    public string GetDiaryName(int code)
    {
        return LocalizationDB.Dynamic("Diary/Name/" + code);
    }
}
