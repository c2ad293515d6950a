namespace Demo.NiuNiu.Network
{
    /// <summary>
    /// Second command codes of this game (the first command is the game id). 0-15 are the codes
    /// every small game shares; the 2xx codes are this game's own, a request followed by its
    /// response.
    /// </summary>
    public enum MessageType
    {
        SELECT_GAME_SERVER_RESPONSE = 0,
        LEAVE_GAME_SERVER_REQUEST = 1,
        LEAVE_GAME_SERVER_RESPONSE = 2,
        ENTER_GAME_TABLE_REQUEST = 5,
        ENTER_GAME_TABLE_RESPONSE = 6,
        LEAVE_GAME_TABLE_REQUEST = 8,
        LEAVE_GAME_TABLE_RESPONSE = 9,
        REPORT_USER_LEAVE_TABLE = 10,
        REPORT_USER_INFO = 11,
        GET_XYX_USER_INFO_REQUEST = 12,
        GET_XYX_USER_INFO_RESPONSE = 13,
        REPORT_XYX_USER_INFO = 14,
        REPORT_RECOVER_GAME_SCENE = 15,

        REPORT_STRAT_BET = 207,                     //betting starts
        REPORT_SEND_POKER_ARRAY = 208,              //cards dealt, SysUserPokers[]
        REPROT_COUNT_RESULT = 209,                  //round settled, GameWinLostResult
        BET_REQUEST = 210,                          //bet, NNUserBet
        BET_RESPONSE = 211,
        GET_ALL_BET_GOLD_ARRAY_REQUEST = 212,       //bet totals of the seats
        GET_ALL_BET_GOLD_ARRAY_RESPONSE = 213,      //SysUserBet[]
        GET_GAME_PEOPLE_COUNT_REQUEST = 214,        //players online
        GET_GAME_PEOPLE_COUNT_RESPONSE = 215,       //int
        GET_GAME_RECORD_REQUEST = 216,              //trend
        GET_GAME_RECORD_RESPONSE = 217,             //GameWinLostRecord[]
        REPORT_SELF_POKER_RESULT_ARRAY = 218,       //win or loss of each area, SelfBetResult[]
    }
}
