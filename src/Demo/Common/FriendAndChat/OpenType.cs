namespace Demo.Common.FriendAndChat
{
    /// <summary>
    /// These are numbered by position, with onlineChat = 0, onlineFriends = 1 and privateChat = 2.
    /// </summary>
    public enum OpenType
    {
        /// <summary>
        /// 在线玩家
        /// </summary>
        onlineChat,
        /// <summary>
        /// 在线好友
        /// </summary>
        onlineFriends,
        /// <summary>
        /// 私聊
        /// </summary>
        privateChat,
    }
}
