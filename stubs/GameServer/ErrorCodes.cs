// Stand-in for the BlackSurvival game server: the error codes and actions it answers with, as the client's
// BlackSurvival.Model.ErrorType, BattleActionErrorType and ErrorAction number them.
namespace GameServer
{
    public static class ErrorCodes
    {
        public const int OK = 200;
        public const int NOT_PURCHASABLE_GOODS = 45;
        public const int NO_RUNNING_BATTLE_EXISTS = 57;
        public const int NO_USER_EXISTS = 58;
        public const int CANNOT_SEND_SAME_REQUEST = 16;
        public const int PAYMENT_INVALID_RECEIPT = 63;
        public const int RACK_OF_GEM = 77;
        public const int RACK_OF_GOLD = 78;
        public const int SESSION_EXPIRED = 83;
        public const int UNAVAILABLE_NICKNAME = 96;
        public const int USER_NOT_REGISTERED = 99;
        public const int NO_CHARACTER_EXISTS = 51;
        public const int NO_EXIST_BROADCAST_ROOM = 52;
        public const int ALREADY_USED_COUPON = 7;
        public const int COUPON_CODE_MISSMATCHED = 21;
        public const int FULL_GAME_ROOM = 30;
        public const int INVALID_BATTLE_ROOM_PASSWORD = 32;
        public const int INVALID_BATTLE_ROOM_KEY = 31;
        public const int NO_BATTLE_WAITING_ROOM_EXISTS = 50;
        public const int ALREADY_OWN_CHARACTER = 3;
        public const int ALREADY_OWN_PERSIST_GOODS = 4;
        public const int ALREADY_OWN_SKIN = 5;
        public const int INVALID_PROMOTION = 34;
        public const int RACK_OF_BEARPOINT = 74;
        public const int RACK_OF_CREDIT = 75;
        public const int RACK_OF_EXPERIMENT_MEMORY = 76;
        public const int RACK_OF_MILEAGE = 79;
        public const int UNABLE_PURCHASE_BY_CONDITION_ONCE_A_DAY = 94;
        public const int UNABLE_TO_PURCHASE_ROULETTE = 95;

        public const int NOT_ALLOWED_FIELD_TYPE = 4000 + 23;   // a BattleActionErrorType: those count from 4000

        public const int ALREADY_CANCELED_REQUE = 1;
        public const int ALREADY_REGISTED_FRIEND = 6;
        public const int CANNOT_ADD_MYSELF = 14;
        public const int CANNOT_FIND_GAME_ROOM = 15;
        public const int FAILED_FIND_USER = 28;

        public const int ACTION_NONE = 0;
        public const int ACTION_BATTLE_RESUME = 1;
        public const int ACTION_LOGIN = 4;
    }
}
