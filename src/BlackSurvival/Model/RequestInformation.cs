/*
 * Holds one request: sender and receiver numbers, nicknames, league, batch flag, title code, mode,
 * matching key and the time it was added.
 */
using System;

namespace BlackSurvival.Model
{
    // 받은/보낸 친구 신청, 방 초대
    public class RequestInformation
    {
        public long index;
        public RequestType requestType;
        public long sendUserNum;
        public long recieveUserNum;
        public string senderNickname;
        public string nickname;
        public League league;
        public bool isBatch;
        public int researcherTitleCode;
        public int mode;
        public string requestMatchingkey;
        public DateTime addDtm;
    }
}
