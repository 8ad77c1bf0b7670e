/*
 * Holds one custom-game waiting room as plain public fields. The room is built either empty and
 * filled field by field, or in one step through the full constructor.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 방송(커스텀 게임) 대기실
    public class BroadcastReadyRoom
    {
        public string roomKey;
        public string address;
        public string title;
        public long hostUserNum;
        public string hostUserNick;
        public bool hostObserver;
        public PlayMode playMode;
        public int leaguePoint;
        public Dictionary<int, int> prizeMap;
        public bool isChatRestricted;
        public bool enablePrize;
        public int curCapacity;
        public int maxCapacity;
        public long createdAT;
        public string password;
        /// <summary>
        /// Neither constructor sets this, so it starts false.
        /// </summary>
        public bool isSelect;

        /// <summary>
        /// Leaves every field at its default: null references, zero numbers, false flags.
        /// </summary>
        public BroadcastReadyRoom()
        {
        }

        /// <summary>
        /// Parameter order differs from field order, with password placed between hostObserver and
        /// playMode, so callers must pass arguments in this order; isSelect is not set here.
        /// </summary>
        public BroadcastReadyRoom(string roomKey, string address, string title, long hostUserNum, string hostUserNick, bool hostObserver, string password,
            PlayMode playMode, int leaguePoint, Dictionary<int, int> prizeMap, bool isChatRestricted, bool enablePrize, int curCapacity, int maxCapacity, long createdAT)
        {
            this.roomKey = roomKey;
            this.address = address;
            this.title = title;
            this.hostUserNum = hostUserNum;
            this.hostUserNick = hostUserNick;
            this.hostObserver = hostObserver;
            this.password = password;
            this.playMode = playMode;
            this.leaguePoint = leaguePoint;
            this.prizeMap = prizeMap;
            this.isChatRestricted = isChatRestricted;
            this.enablePrize = enablePrize;
            this.curCapacity = curCapacity;
            this.maxCapacity = maxCapacity;
            this.createdAT = createdAT;
        }
    }
}
