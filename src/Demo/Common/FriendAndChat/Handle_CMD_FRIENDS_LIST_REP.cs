/*
 * Decodes a friend-list reply from offset 0 of the package content into FriendsCommonStruct
 * records and hands them to the model's SetFriendsDicByStatus.
 */
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.FriendAndChat
{
    public class Handle_CMD_FRIENDS_LIST_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {

            byte[] data = np.GetContent();
            List<FriendsCommonStruct> list = NetUtil.BytesToStructs<FriendsCommonStruct>(data, 0, typeof(FriendsCommonStruct));
            FriendAndChatModel.Instance.SetFriendsDicByStatus(list);
            return;
        }
    }
}
