/*
 * Decodes a blacklist reply from offset 0 of the package content into FriendsCommonStruct records
 * and passes the list to the shared model through SetFriendBlacklistDic.
 */
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class Handle_CMD_FRIENDS_BLACK_LIST_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

            byte[] data = np.GetContent();
            List<FriendsCommonStruct> list = NetUtil.BytesToStructs<FriendsCommonStruct>(data, 0, typeof(FriendsCommonStruct));
            FriendAndChatModel.Instance.SetFriendBlacklistDic(list);
            return;
        }
    }
}
