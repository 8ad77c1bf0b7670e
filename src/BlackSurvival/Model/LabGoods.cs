/*
 * Holds a lab's number, type, background subtype and placed components. The background type and
 * resource are looked up from bgSubType each time the properties are read.
 */
using System.Collections.Generic;
using BlackSurvival.Resource;

namespace BlackSurvival.Model
{
    // 유저의 연구실: 배경과 놓인 재화들
    public class LabGoods
    {
        public long labNum;
        public LabType labType;
        public string bgSubType;
        public List<LabComponentGoods> labComponentList = new List<LabComponentGoods>();

        public BackgroundType Background
        {
            get { return GameDB.product.FindBackground(bgSubType); }
        }

        public GoodsResource BackGroundResource
        {
            get { return GoodsResource.Get(GoodsType.BACKGROUND, bgSubType); }
        }

        public void AddComponent(long num, Goods goods)
        {
            if (goods == null)
                return;
            // Recreates the list when it is null so that Add never fails.
            if (labComponentList == null)
                labComponentList = new List<LabComponentGoods>();
            // Each component is stored with amount 1 whatever the source amount, and num is stored
            // as its labNum.
            labComponentList.Add(new LabComponentGoods { labNum = num, goodsType = goods.goodsType, subType = goods.subType, amount = 1 });
        }

        public List<LabComponentGoods> GetComponents(GoodsType goodsType)
        {
            // Returns a new empty list rather than null when the component list is missing.
            return labComponentList == null ? new List<LabComponentGoods>() : labComponentList.FindAll(x => x.goodsType == goodsType);
        }
    }
}
