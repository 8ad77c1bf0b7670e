namespace BlackSurvival.Model
{
    // 구역에 설치된 인형
    public class InstalledDoll
    {
        public string installerNickname;
    }
}
