/// <summary>
/// Mail kinds numbered 1 to 4, so zero matches none of them; MailList uses Pack = 1 and fixed
/// Unicode buffers of 100, 50 and 200 characters, each holding one fewer visible character because
/// of the null terminator.
/// </summary>
public enum E_MaillType
{
    FriendMail = 1,
    GiveMoney = 2,
    GiveThings = 3,
    Add_FriendsMsg = 4,
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode, Pack = 1)]
public struct MailList
{
    public int type;
    public int ID;
    public long createTime;
    public bool userRead;
    public bool userReceived;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 100)]
    public string itemList;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 50)]
    public string title;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 200)]
    public string contentText;
}
