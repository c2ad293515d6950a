/*
 * Decodes a friend-request list reply from offset 0 of the package content into
 * FriendsCommonStruct records, stores them through SetFriendsRequestDic, and only then calls
 * FriendRequestTisp.
 */
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class Handle_CMD_FRIENDS_APPLY_LIST_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

            byte[] data = np.GetContent();
            List<FriendsCommonStruct> friendsDic = NetUtil.BytesToStructs<FriendsCommonStruct>(data, 0, typeof(FriendsCommonStruct));
            
            FriendAndChatModel.Instance.SetFriendsRequestDic(friendsDic);
            FriendAndChatModel.FriendRequestTisp();
            return;
        }
    }
}
