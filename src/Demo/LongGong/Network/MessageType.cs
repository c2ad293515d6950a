namespace Demo.LongGong.Network
{
    /// <summary>
    /// Second command codes of this game (the first command is the game id). The reply codes are
    /// the numbers Controller/Proc.cs registers; the requests sit just before their replies.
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
        REPORT_USER_LEAVE_TABLE = 10,           //uint userId
        REPORT_USER_INFO = 11,                  //UserCommonInfo
        GET_XYX_USER_INFO_REQUEST = 12,
        GET_XYX_USER_INFO_RESPONSE = 13,
        REPORT_XYX_USER_INFO = 14,
        REPORT_RECOVER_GAME_SCENE = 15,

        REPORT_GAME_ALL_USERS_ARRAY = 200,      //UserGameInfo[]
        REPORT_ENTER_GAME_USER = 201,           //UserGameInfo
        REPORT_SKILL_PRICE = 202,               //SkillPrice
        USE_DAODAN_REQUEST = 206,               //LongGongItemInfo{missile item id, count}
        USE_DAODAN_RESPONSE = 207,              //ResultResponse
        REPORT_USER_USE_DAODAN = 208,           //UseDaoDanMsg
        USE_SKILL_REQUEST = 209,                //LongGongItemInfo{skill id 1..4, times}
        USE_SKILL_RESPONSE = 210,               //ResultResponse
        REPORT_USER_USE_ITEM = 211,             //UseSkillMsg

        REPORT_USER_COMMON_INFO = 500,          //UserRunTimeInfo
        GET_USER_COMMON_INFO_REQUEST = 501,
        REPORT_OTHER_USER_COMMON_INFO = 502,    //UserRunTimeInfo
    }
}
