/*
 * Gives server-to-client names for the MessageType codes. Each member is defined as a cast of the
 * matching MessageType value, so the numbers always follow MessageType.
 */
namespace Demo.NiuNiu.Network
{
    /// <summary>
    /// The server-to-client (SUB_S_) names of the codes in MessageType, with the same numbers.
    /// </summary>
    public enum MessageHead
    {
        /// <summary>
        /// The cast to int is needed because enum members cannot be initialized directly from
        /// another enum's values.
        /// </summary>
        SUB_S_SELECT_GAME_SERVER_RESPONSE = (int)MessageType.SELECT_GAME_SERVER_RESPONSE,
        SUB_S_LEAVE_GAME_SERVER_RESPONSE = (int)MessageType.LEAVE_GAME_SERVER_RESPONSE,
        SUB_S_ENTER_GAME_TABLE_RESPONSE = (int)MessageType.ENTER_GAME_TABLE_RESPONSE,
        SUB_S_LEAVE_GAME_TABLE_RESPONSE = (int)MessageType.LEAVE_GAME_TABLE_RESPONSE,
        SUB_S_REPORT_USER_INFO = (int)MessageType.REPORT_USER_INFO,
        SUB_S_GET_XYX_USER_INFO_RESPONSE = (int)MessageType.GET_XYX_USER_INFO_RESPONSE,
        SUB_S_REPORT_XYX_USER_INFO = (int)MessageType.REPORT_XYX_USER_INFO,
        SUB_S_REPORT_RECOVER_GAME_SCENE = (int)MessageType.REPORT_RECOVER_GAME_SCENE,

        SUB_S_REPORT_STRAT_BET = (int)MessageType.REPORT_STRAT_BET,
        SUB_S_REPORT_SEND_POKER_ARRAY = (int)MessageType.REPORT_SEND_POKER_ARRAY,
        /// <summary>
        /// The name keeps the REPROT spelling because it must match the MessageType member it
        /// refers to.
        /// </summary>
        SUB_S_REPROT_COUNT_RESULT = (int)MessageType.REPROT_COUNT_RESULT,
        SUB_S_BET_RESPONSE = (int)MessageType.BET_RESPONSE,
        SUB_S_GET_ALL_BET_GOLD_ARRAY_RESPONSE = (int)MessageType.GET_ALL_BET_GOLD_ARRAY_RESPONSE,
        SUB_S_GET_GAME_PEOPLE_COUNT_RESPONSE = (int)MessageType.GET_GAME_PEOPLE_COUNT_RESPONSE,
        SUB_S_GET_GAME_RECORD_RESPONSE = (int)MessageType.GET_GAME_RECORD_RESPONSE,
        /// <summary>
        /// Only codes listed here have a SUB_S_ name; any other MessageType value has no
        /// counterpart.
        /// </summary>
        SUB_S_REPORT_SELF_POKER_RESULT_ARRAY = (int)MessageType.REPORT_SELF_POKER_RESULT_ARRAY,
    }
}
