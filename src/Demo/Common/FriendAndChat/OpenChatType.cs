/*
 * Three chat channel kinds: global, room and service, valued 0 to 2.
 */
namespace Demo.Common.FriendAndChat
{
    public enum OpenChatType
    {
        globalChat,
        roomChat,
        serviceChat,
    }
}
