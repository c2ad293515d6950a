namespace Demo.ForestBall.Network
{
    /// <summary>
    /// Second command codes of this game (the first command is the game id). The reply codes are
    /// the numbers Controller/Proc.cs registers; each request sits just before its reply.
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
        REPORT_USER_INFO = 11,                  //UserCommonInfo
        GET_XYX_USER_INFO_REQUEST = 12,
        GET_XYX_USER_INFO_RESPONSE = 13,        //XYXUserInfo
        REPORT_XYX_USER_INFO = 14,
        REPORT_RECOVER_GAME_SCENE = 15,

        GET_INIT_GAMEDATE_REQ = 202,            //the current round's data after joining
        GET_INIT_GAMEDATE_REP = 203,            //GameData[]
        REPORT_STRAT_BET = 207,                 //betting starts, GameData[]
        REPORT_SEND_RESULT = 208,               //draw, GameResult[]
        REPROT_COUNT_RESULT = 209,              //settlement, GameUserResult[]
        BET_REQUEST = 210,                      //bet, SLWHUserBet
        BET_RESPONSE = 211,                     //SLWHUserBet
        GET_ALL_BET_GOLD_ARRAY_REQUEST = 212,
        GET_ALL_BET_GOLD_ARRAY_RESPONSE = 213,  //SLWHUserBet[]
        GET_GAME_PEOPLE_COUNT_REQUEST = 214,
        GET_GAME_PEOPLE_COUNT_RESPONSE = 215,   //int
        GET_GAME_RECORD_REQUEST = 216,
        GET_GAME_RECORD_RESPONSE = 217,         //GameResultLog[]
    }
}
