namespace Demo.Buyu
{
    namespace Network
    {
        /// <summary>
        /// Only SELECT_GAME_SERVER_RESPONSE and REPORT_USER_INFO have set values. Every other
        /// member counts up from the one before it, so inserting a member renumbers all later ones.
        /// </summary>
        public enum Message_DanTou
        {
            SELECT_GAME_SERVER_RESPONSE = 0 ,    // boss select game server response

            // room
            LEAVE_GAME_SERVER_REQUEST	     ,   //离开游戏服务器请求
            LEAVE_GAME_SERVER_RESPONSE     , //离开游戏服务器响应
            GET_RACE_INFO_REQUEST          , //获取比赛列表请求
            GET_RACE_INFO_RESPONSE        ,  //获取比赛列表响应
            GET_RACE_REWARD_ARRAY_REQUEST ,  //获取比赛奖励列表请求
            GET_RACE_REWARD_ARRAY_RESPONSE,   //获取比赛奖励列表响应
            GET_TABLE_INFO_ARRAY_REQUEST, // client request to get table info of room
            GET_TABLE_INFO_ARRAY_RESPONSE, // server response to get table info of room
            
            ENTER_RACE_TABLE_REQUEST,  //进入比赛房桌子请求
            ENTER_RACE_TABLE_RESPONSE,  //进入比赛房桌子响应
            REPORT_USER_ENTER_RACE_TABLE,  //通知用户进入比赛房桌子
            LEAVE_RACE_TABLE_REQUEST ,  //离开比赛房桌子请求
            LEAVE_RACE_TABLE_RESPONSE, //离开比赛房桌子响应
            REPORT_USER_LEAVE_RACE_TABLE,//通知用户离开比赛房桌子
            ENTER_GAME_TABLE_REQUEST ,//进入赛局
            ENTER_GAME_TABLE_RESPONSE,//进入赛局响应
            REPORT_USER_ENTER_TABLE,//通知用户进入赛局
            LEAVE_GAME_TABLE_REQUEST,//离开赛局请求
            LEAVE_GAME_TABLE_RESPONSE,//离开赛局响应
            REPORT_USER_LEAVE_TABLE,//通知用户离开赛局
            READY_REQUEST,//玩家准备请求
            READY_RESPONSE, //玩家准备响应
            REPORT_USER_READY, //通知所有人玩家准备
            REPORT_RACE_START, //通知玩家比赛开始
            REPORT_RACE_END, //通知玩家比赛结束
            GET_RACE_LEAVE_TIME_REQUEST, //获取比赛剩余时间
            GET_RACE_LEAVE_TIME_RESPONSE,//获取比赛剩余时间返回
            GET_RACE_RANK_ARRAY_REQUEST,  //获取搜索排名列表
            GET_RACE_RANK_ARRAY_RESPONSE,  //获取搜索排名列表返回
            REPORT_RACE_RESULT,//返回对局结果
            /// <summary>
            /// Pinned to 31. The implicit sequence ends at REPORT_RACE_RESULT = 30, so adding a
            /// member before this one would give it 31 and duplicate the value.
            /// </summary>
            REPORT_USER_INFO = 31,  //主动推送玩家信息
        }
    }
}
