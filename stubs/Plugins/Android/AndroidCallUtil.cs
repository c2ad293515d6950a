// Stand-in for the bridge to the game's Android (Java) side (Demo.Lib.AndroidCallUtil): calls a
// method of the Android activity by name. There is no Android side here: a call does nothing.
namespace Demo.Lib
{
    public static class AndroidCallUtil
    {
        public static void Call(string methodName, params string[] args)
        {
        }
    }
}
