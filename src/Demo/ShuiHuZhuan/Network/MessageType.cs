namespace Demo.ShuiHuZhuan.Network
{
    /// <summary>
    /// Second command codes of this game (the first command is the game id). 0-15 are the codes
    /// every small game shares; the 2xx codes are this game's own.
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

        START_SHZ_REQUEST = 200,            //slot bet, UserSHZBet
        START_SHZ_RESPONSE = 201,           //SHZResult
        SHZ_LINE_LIST_RESPONSE = 202,       //SingleLine[] (sent with every START_SHZ_RESPONSE, may be empty)
        GAIN_GOLD_REQUEST = 203,            //collect the win
        GAIN_GOLD_RESPONSE = 204,           //GainGold
        SHAIZI_YAZHU_REQUEST = 205,         //double-up bet, UserSHAIZIBet
        SHAIZI_YAZHU_RESPONSE = 206,        //UserShaiZiResult
        MALI_REQUEST = 207,                 //bonus game
        MALI_RESPONSE = 208,                //UserMaLiResult
    }

    /// <summary>
    /// The server-to-client codes of MessageType, with the same numbers.
    /// </summary>
    public enum GBCmdSC
    {
        SELECT_GAME_SERVER_RESPONSE = (int)MessageType.SELECT_GAME_SERVER_RESPONSE,
        LEAVE_GAME_SERVER_RESPONSE = (int)MessageType.LEAVE_GAME_SERVER_RESPONSE,
        ENTER_GAME_TABLE_RESPONSE = (int)MessageType.ENTER_GAME_TABLE_RESPONSE,
        LEAVE_GAME_TABLE_RESPONSE = (int)MessageType.LEAVE_GAME_TABLE_RESPONSE,
        REPORT_USER_LEAVE_TABLE = (int)MessageType.REPORT_USER_LEAVE_TABLE,
        REPORT_USER_INFO = (int)MessageType.REPORT_USER_INFO,
        GET_XYX_USER_INFO_RESPONSE = (int)MessageType.GET_XYX_USER_INFO_RESPONSE,
        REPORT_XYX_USER_INFO = (int)MessageType.REPORT_XYX_USER_INFO,
        REPORT_RECOVER_GAME_SCENE = (int)MessageType.REPORT_RECOVER_GAME_SCENE,

        START_SHZ_RESPONSE = (int)MessageType.START_SHZ_RESPONSE,
        SHZ_LINE_LIST_RESPONSE = (int)MessageType.SHZ_LINE_LIST_RESPONSE,
        GAIN_GOLD_RESPONSE = (int)MessageType.GAIN_GOLD_RESPONSE,
        SHAIZI_YAZHU_RESPONSE = (int)MessageType.SHAIZI_YAZHU_RESPONSE,
        MALI_RESPONSE = (int)MessageType.MALI_RESPONSE,
    }

    /// <summary>
    /// Double-up bet type, sent as its int value: 0 small, 1 tie, 2 big.
    /// </summary>
    public enum SzTypeEnum
    {
        BUY_SMALL = 0,      //small
        BUY_TIE = 1,        //tie
        BUY_BIG = 2,        //big
    }
}
