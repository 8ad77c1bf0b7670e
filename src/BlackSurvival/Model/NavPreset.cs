namespace BlackSurvival.Model
{
    // 내비게이션 프리셋의 한 칸 (목표 아이템)
    public class NavPreset
    {
        public long presetId;
        public long groupId;
        public int slotNum;
        public int item;
    }
}
