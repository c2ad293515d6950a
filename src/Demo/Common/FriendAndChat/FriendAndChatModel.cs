/*
 * Holds the client's friend, request, blacklist and chat state in one MonoSingleton that the
 * network handlers fill and the chat windows read. The friend dictionaries are rebuilt wholesale
 * by the Set...Dic methods or edited one key at a time. Scene chat goes into two capped lists.
 * Private chat keeps a history per partner plus a summary per partner, which SortLstFromDic turns
 * into a newest-first list. The static has... flags are recomputed by the ...Tisp methods after
 * changes and are polled each frame by Window_FriendAndChat.Update to drive its red dots.
 */
using System;
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class FriendAndChatModel : MonoSingleton<FriendAndChatModel>
    {
        /// <summary>
        /// Current friends keyed by UserId; AddPrivateChat and SortPrivateFriendsLst index it
        /// directly, so a private chat partner must be present here.
        /// </summary>
        public Dictionary<uint, FriendsCommonStruct> friendsListDic = new Dictionary<uint, FriendsCommonStruct>();
        /// <summary>
        /// Pending friend requests keyed by UserId; its count alone decides hasNewFriendRequest.
        /// </summary>
        public Dictionary<uint, FriendsCommonStruct> friendsRequestDic = new Dictionary<uint, FriendsCommonStruct>();
        /// <summary>
        /// Blacklisted users keyed by UserId; AddItemToChattingLst drops scene chat from any of
        /// them.
        /// </summary>
        public Dictionary<uint, FriendsCommonStruct> friendBlacklistDic = new Dictionary<uint, FriendsCommonStruct>();
        /// <summary>
        /// The last 30 GLOBAL scene messages, oldest first.
        /// </summary>
        public List<SceneChat_Rep> globalChattingLst = new List<SceneChat_Rep>();
        /// <summary>
        /// The last 30 messages of every other scene type, oldest first.
        /// </summary>
        public List<SceneChat_Rep> roomChattingLst = new List<SceneChat_Rep>();
        /// <summary>
        /// Full message history per private chat partner id, in arrival order.
        /// </summary>
        public Dictionary<uint, List<PerSonalChat_Rep>> privateChatDicByFriendId = new Dictionary<uint, List<PerSonalChat_Rep>>();
        /// <summary>
        /// One summary per private chat partner, holding the last message time and the read state;
        /// it is the source for sortByIdLst and hasNewPrivateChat.
        /// </summary>
        public Dictionary<uint, PrivateFriendStruct> privateFriendsLst = new Dictionary<uint, PrivateFriendStruct>();
        /// <summary>
        /// Copy of privateFriendsLst's values ordered newest lastSendTime first; each
        /// SortLstFromDic call replaces it with a new list, so a reference kept across calls goes
        /// stale.
        /// </summary>
        public List<PrivateFriendStruct> sortByIdLst = new List<PrivateFriendStruct>();
        /// <summary>
        /// Customer service messages, appended one at a time or replaced wholesale by the chat list
        /// reply.
        /// </summary>
        public List<UserChat_Rep> withServiceChatLst = new List<UserChat_Rep>();
        public static bool hasNewPrivateChat;
        public static bool hasNewServiceChat;

        public FriendAndChatModel()
        {
        }

        /// <summary>
        /// True when friendsRequestDic was non-empty at the last FriendRequestTisp call.
        /// </summary>
        public static bool hasNewFriendRequest = false;
        /// <summary>
        /// Recomputes hasNewFriendRequest from the request count: 0 requests gives false, 2 gives
        /// true. The handlers call it after they edit friendsRequestDic.
        /// </summary>
        public static void FriendRequestTisp()
        {
            hasNewFriendRequest = false;
            if (MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic.Count > 0)
            {
                hasNewFriendRequest = true;
                return;
            }
        }

        #region -- 对应刷新好友、黑名单、申请请求列表  并清空列表 --

        /// <summary>
        /// 刷新在线、离线好友列表
        /// </summary>
        /// <param name="configList"></param>
        public void SetFriendsDicByStatus(List<FriendsCommonStruct> configList)
        {
            // Clears first so that users missing from the new list disappear; if configList
            // repeats a UserId, the last entry wins.
            friendsListDic.Clear();
            foreach (FriendsCommonStruct item in configList)
            {
                friendsListDic[item.UserId] = item;
            }
        }

        /// <summary>
        /// 刷新好友申请列表
        /// </summary>
        /// <param name="configList"></param>
        public void SetFriendsRequestDic(List<FriendsCommonStruct> configList)
        {
            // Same full replace as for friendsListDic, so the request count and its flag follow
            // the server's list.
            friendsRequestDic.Clear();
            foreach (FriendsCommonStruct item in configList)
            {
                friendsRequestDic[item.UserId] = item;
            }
        }

        /// <summary>
        /// 刷新黑名单列表
        /// </summary>
        /// <param name="configList"></param>
        public void SetFriendBlacklistDic(List<FriendsCommonStruct> configList)
        {
            // Same full replace; the new blacklist takes effect for the next scene message filed.
            friendBlacklistDic.Clear();
            foreach (FriendsCommonStruct item in configList)
            {
                friendBlacklistDic[item.UserId] = item;
            }
        }
         /// <summary>
         /// 删除  好友、黑名单、申请请求 列表 对应id值
         /// </summary>
         /// <param name="itemId"></param>
         /// <param name="configList"></param>
        public void DeleteFriendFromDic(uint itemId, Dictionary<uint, FriendsCommonStruct> configList)
        {
            // A missing id is ignored, so a repeated delete does nothing.
            if (configList.ContainsKey(itemId))
            {
                configList.Remove(itemId);
            }
        }

        /// <summary>
        /// 从数组里查找对应id值
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="configList"></param>
        public FriendsCommonStruct FindFriendFromDic(uint itemId, Dictionary<uint, FriendsCommonStruct> configList)
        {
            // When itemId is absent, the caller gets this newly constructed FriendsCommonStruct
            // rather than an error; use ContainsKey when absence matters.
            FriendsCommonStruct currentFriend = new FriendsCommonStruct();
            if (configList.ContainsKey(itemId))
            {
                currentFriend = configList[itemId];
            }
            return currentFriend;
        }

        #endregion

        /// <summary>
        /// Files a broadcast scene message. Messages from blacklisted senders are dropped, GLOBAL
        /// messages go to globalChattingLst and every other sceneType goes to roomChattingLst. Each
        /// list holds at most 30: at 30 the oldest (index 0) is removed before the add, so a 31st
        /// message leaves 30 with the first one gone.
        /// </summary>
        public void AddItemToChattingLst(SceneChat_Rep sc)
        {
            if (!friendBlacklistDic.ContainsKey(sc.startUserId))
            {
                if (sc.sceneType == (byte)ChatScene_Sticky.Type.GLOBAL)
                {
                    if (globalChattingLst.Count >= 30)
                    {
                        globalChattingLst.RemoveAt(0);
                    }
                    globalChattingLst.Add(sc);
                }
                else
                {
                    if (roomChattingLst.Count >= 30)
                    {
                        roomChattingLst.RemoveAt(0);
                    }
                    roomChattingLst.Add(sc);
                }
            }
        }

        #region -- 私聊 --
        /// <summary>
        /// Per-partner summary. It is a struct, so edits must be written back into
        /// privateFriendsLst, as SetPerSonalChatRead does.
        /// </summary>
        public struct PrivateFriendStruct
        {
            public uint privateUserId;
            public long lastSendTime;
            public bool isRead;
            public FriendsCommonStruct priavateFriend;
        }

        /// <summary>
        /// Sets hasNewPrivateChat to true as soon as one summary has isRead false; an empty
        /// privateFriendsLst gives false.
        /// </summary>
        public static void NewPrivateChatTisp()
        {
            hasNewPrivateChat = false;
            foreach (PrivateFriendStruct item in MonoSingleton<FriendAndChatModel>.Instance.privateFriendsLst.Values)
            {
                if (!item.isRead)
                {
                    hasNewPrivateChat = true;
                    return;
                }
            }
        }

        /// <summary>
        /// 设置该好友私聊为已读
        /// </summary>
        /// <param name="friendId"></param>
        public void SetPerSonalChatRead(uint friendId)
        {
            // friendId must already be in privateFriendsLst or the indexer throws. The copy is
            // changed and then stored back, because changing the copy alone leaves the dictionary
            // as it was.
            PrivateFriendStruct temp = privateFriendsLst[friendId];
            temp.isRead = true;
            privateFriendsLst[friendId] = temp;
            // Recomputed because this may have been the last unread chat.
            NewPrivateChatTisp();
        }

        /// <summary>
        /// 私聊开始初始化列表
        /// </summary>
        /// <param name="chatId"></param>
        public void AddPrivateChat(uint chatId)
        {
            // Only a new partner gets a summary and an empty history; reopening an existing chat
            // keeps both, including its read state.
            if (!privateFriendsLst.ContainsKey(chatId))
            {
                PrivateFriendStruct temp = new PrivateFriendStruct();
                temp.privateUserId = chatId;
                // chatId must be in friendsListDic or this throws.
                temp.priavateFriend = friendsListDic[chatId];
                // Stamps the chat with the current time so that SortLstFromDic puts it first.
                temp.lastSendTime = TimeUtil.GetTimeStampByDateTime(DateTime.Now);
                privateFriendsLst[chatId] = temp;
                privateChatDicByFriendId[chatId] = new List<PerSonalChat_Rep>();
            }
            // Re-sorts and makes chatId the current partner whether or not the chat was new.
            SortLstFromDic();
            Window_PrivateChat.currentChattingID = chatId;
        }

        /// <summary>
        /// Drops the private chat with someone who is no longer a friend, since its rows look him
        /// up in friendsListDic. A current chat with him moves to the newest one left, or to none.
        /// </summary>
        public void DropPrivateChat(uint friendId)
        {
            // An unknown id does nothing. The history in privateChatDicByFriendId stays, but a
            // later AddPrivateChat replaces it with an empty list because the summary is gone.
            if (privateFriendsLst.ContainsKey(friendId))
            {
                privateFriendsLst.Remove(friendId);
                SortLstFromDic();
                if (Window_PrivateChat.currentChattingID == friendId)
                {
                    // sortByIdLst was just rebuilt, so index 0 is the newest remaining chat; 0
                    // means no current partner, which SortPrivateFriendsLst treats as free to
                    // fill.
                    Window_PrivateChat.currentChattingID = sortByIdLst.Count > 0 ? sortByIdLst[0].privateUserId : 0;
                }
                NewPrivateChatTisp();
            }
        }

        /// <summary>
        /// 按最新聊天排序
        /// </summary>
        public List<PrivateFriendStruct> SortLstFromDic()
        {
            // Rebuilds from the dictionary and sorts by the negated CompareTo, which gives
            // descending order: times 100, 300, 200 become 300, 200, 100. Equal times have no
            // guaranteed order because List.Sort is unstable.
            sortByIdLst = new List<PrivateFriendStruct>(privateFriendsLst.Values);
            sortByIdLst.Sort((a, b) =>
            {
                return -a.lastSendTime.CompareTo(b.lastSendTime);
            });
            return sortByIdLst;
        }

        /// <summary>
        /// Files a private message under the other party: if the local role sent it, the partner is
        /// targetUserId, otherwise startUserId. The summary is rebuilt from scratch with the
        /// message's createTime and isRead false, so any new message, even one the local user sent,
        /// marks the chat unread until SetPerSonalChatRead runs.
        /// </summary>
        public void SortPrivateFriendsLst(PerSonalChat_Rep temp)
        {
            uint chatId;
            if (temp.startUserId == UserInfo.Role.Id)
            {
                chatId = temp.targetUserId;
            }
            else
            {
                chatId = temp.startUserId;
            }
            if (!privateChatDicByFriendId.ContainsKey(chatId))
            {
                // The first message with this partner creates the history list.
                privateChatDicByFriendId[chatId] = new List<PerSonalChat_Rep>();
            }

            privateChatDicByFriendId[chatId].Add(temp);
            PrivateFriendStruct p = new PrivateFriendStruct();
            // The partner must be in friendsListDic or this throws before the summary is stored.
            p.priavateFriend = friendsListDic[chatId];
            p.privateUserId = chatId;
            p.lastSendTime = temp.createTime;
            p.isRead = false;
            privateFriendsLst[chatId] = p;
            SortLstFromDic();
            // Fills the current partner only when none is set, so another partner's message does
            // not switch an open chat.
            if (Window_PrivateChat.currentChattingID == 0)
            {
                Window_PrivateChat.currentChattingID = chatId;
            }
            NewPrivateChatTisp();
        }
        #endregion

        #region -- 联系客服 --

        /// <summary>
        /// Flags new service chat unless the user is already looking at it. With the online chat
        /// tab open and service chat selected the flag stays false; any other state sets it to
        /// true.
        /// </summary>
        public static void NewServiceChatTisp()
        {
            hasNewServiceChat = false;
            if (Window_FriendAndChat.currentOpenType == OpenType.onlineChat)
            {
                if (Window_OnlineChat.currentChatType == OpenChatType.serviceChat)
                    return;
            }
            hasNewServiceChat = true;
        }

        public void AddWithServiceChatLst(UserChat_Rep temp)
        {
            // Only appends; flags and redraws are left to the caller.
            withServiceChatLst.Add(temp);
        }
        #endregion
    }
}
