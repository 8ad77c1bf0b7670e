namespace BlackSurvival.Model
{
    // 팀 가방의 한 칸: 팀원 한 명이 올린 아이템
    public class TeamInvenBox
    {
        public long userNum;
        public int itemCode;
        public FieldItem fieldItem;

        public TeamInvenBox()
        {
        }

        public TeamInvenBox(long userNum)
        {
            this.userNum = userNum;
        }

        public bool IsEmpty()
        {
            return itemCode == 0 || fieldItem == null;
        }

        // 비어 있거나, 같은 아이템의 묶음이 한도보다 적으면 더 올릴 수 있다
        public bool IsAddable(int code)
        {
            return IsEmpty() || itemCode == code && fieldItem.quantity < fieldItem.ItemData.stackable;
        }
    }
}
