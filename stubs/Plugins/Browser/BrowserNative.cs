// Stand-in for the ZenFulcrum Embedded Browser plug-in (a Chromium view inside the game):
// BrowserNative, its native side. There is no browser engine here; Init does nothing.
namespace ZenFulcrum.EmbeddedBrowser
{
    public static class BrowserNative
    {
        public static void Init() { }
    }
}
