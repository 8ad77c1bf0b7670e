/*
 * Holds one live streamer's room as public fields, with a constructor that sets every field and a
 * shallow copy method.
 */
using System;

namespace BlackSurvival.Model
{
    // 방송 중인 스트리머의 방
    public class BroadcastRoom
    {
        public string nickname;
        public string langCode;
        public string platformType;
        public string title;
        public string webAddress;
        public DateTime startDtm;
        public DateTime endDtm;
        public bool isBanner;
        public long userNum;
        public int rankPoint;
        public string concept;

        public BroadcastRoom()
        {
        }

        public BroadcastRoom(string nickname, string langCode, string platformType, string title, string webAddress, DateTime startDtm, DateTime endDtm,
            bool isBanner, long userNum, int rankPoint, string concept)
        {
            this.nickname = nickname;
            this.langCode = langCode;
            this.platformType = platformType;
            this.title = title;
            this.webAddress = webAddress;
            this.startDtm = startDtm;
            this.endDtm = endDtm;
            this.isBanner = isBanner;
            this.userNum = userNum;
            this.rankPoint = rankPoint;
            this.concept = concept;
        }

        /// <summary>
        /// MemberwiseClone copies fields one by one; every field is a string, DateTime or other
        /// value type, so changing a field on the copy leaves the original untouched.
        /// </summary>
        public BroadcastRoom CopyBroadcastRoom()
        {
            return (BroadcastRoom)MemberwiseClone();
        }
    }
}
