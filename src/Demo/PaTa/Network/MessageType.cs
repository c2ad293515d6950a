namespace Demo.PaTa.Network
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
        GET_USER_INFO_REQUEST = 12,
        GET_USER_INFO_RESPONSE = 13,            //UserInfo

        GET_PATA_CONFIG_ARRAY_REQUEST = 200,
        GET_PATA_CONFIG_ARRAY_RESPONSE = 201,   //PaTaConfigArray[], one per level
        START_PATA_REQUEST = 202,               //int level
        START_PATA_RESPONSE = 203,              //ResultResponse
        SELECT_AWARD_REQUEST = 204,             //pick a box
        SELECT_AWARD_RESPONSE = 205,            //AwardItem
        GET_AWARD_REQUEST = 206,                //collect the award
        GET_AWARD_RESPONSE = 207,               //ResultResponse
        BIBEI_REQUEST = 208,                    //int 3 big, 2 tie, 1 small
        BIBEI_RESPONSE = 209,                   //BetResponse
        SELECT_DOOR_REQUST = 210,               //pick a door
        SELECT_DOOR_RESPONSE = 211,             //ResultResponse, reasonCode = the new level
        USE_ITEM_REQUEST = 212,                 //int itemId
        USE_ITEM_RESPONSE = 213,                //ResultResponse

        REPORT_USER_INFO = 500,                 //UserInfo
    }
}
