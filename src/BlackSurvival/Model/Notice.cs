/*
 * Data for a notice entry: an integer id and an image URL.
 */
namespace BlackSurvival.Model
{
    // 공지/프로모션 배너
    public class Notice
    {
        public int id;
        public string imageUrl;
    }
}
