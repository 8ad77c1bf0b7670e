/*
 * A single game-state snapshot that Newtonsoft fills from JSON. Fields with JsonProperty use the
 * named key, and public fields without one bind by their own names. The chat-restriction flag is
 * the only value kept out of serialization. It is reached through a setter and a getter that each
 * write a debug log line.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    public class MyInfoData
    {
        //Character
        [JsonProperty("averageLeague")]
        public Model.League avgLeague;
        
        //Player
        [JsonProperty("userNum")]
        public int userNum;

        [JsonProperty("allInformations")]
		public List<Model.EnemyInfomation> allInformations;
		[JsonProperty("userNick")]
        public string userNick;
        [JsonProperty("fieldCharacter")]
        public FieldCharacter fieldCharacter;
        //field status
        [JsonProperty("fieldType")]
        public int fieldType;
        [JsonProperty("fieldRestrictRemainSec")]
        public long fieldRestrictRemainSec;
        //NextFields
        [JsonProperty("restrictedFieldTypes")]
        public List<int> restrictedFieldTypes;
        [JsonProperty("willRestrictFieldTypes")]
        public List<int> willRestrictFieldTypes;
        [JsonProperty("remainRestrictionCounts")]
        public Dictionary<int, int> remainRestrictionCounts;
        //status effects
        [JsonProperty("skillEffects")]
        public List<StatusEffect> statusEffects;
        /// <summary>
        /// With no JsonProperty, these public fields bind to JSON keys that match their own names,
        /// such as "fieldStatusSet" or "isNight".
        /// </summary>
        public List<FieldStatusSet> fieldStatusSet;
        public Dictionary<int, int> monsterLocation;        //maptype, remaintime
        public int restrictionFieldStep;
        public bool isNight;
        //Logger(mode, memoryItem)
        public int mode;
        public int memoryItemSize;
        //게임모드
        public int maxTeamReviveCount;
        //관전
        [JsonProperty("observer")]
        public bool isObserverMode;
        public bool observerRoom;
        public List<PlayerInformation> observerPlayers;

        /// <summary>
        /// JsonIgnore together with private access keeps this value out of JSON, so a deserialized
        /// instance holds false until SetChatRestricted is called.
        /// </summary>
        [JsonIgnore]
        private bool isChatRestricted;

        /// <summary>
        /// Both accessors log the value on every call, so frequent polling of the getter adds log
        /// output each time.
        /// </summary>
        public void SetChatRestricted(bool isChatRestricted)
        {
            AcLogger.DebugHighlight("[MyInfoData.SetChatRestricted] this.isChatRestricted = " + isChatRestricted);
            this.isChatRestricted = isChatRestricted;
        }

        public bool GetChatRestricted()
        {
            AcLogger.DebugHighlight("[MyInfoData.GetChatRestricted] this.isChatRestricted = " + isChatRestricted);
            return isChatRestricted;
        }

        //Team
        public int teamNumber;
        [JsonProperty("teamInven")]
        public TeamInventory teamInventory;
        public int scoreRed;
        public int scoreBlue;

        [JsonProperty("pzm")]
        public readonly Dictionary<int, int> prizeMap;  // KEY: playerNo, VALUE: MonetarySize
    }
}
