namespace Demo.Common.View
{
    /// <summary>
    /// Whether keyboard shortcuts go to the hall or game (normal) or to an open window that takes
    /// typing (window). A window that takes the keys sets window and puts normal back on close.
    /// </summary>
    public static class HotKeyController
    {
        public static HotKeyState state = HotKeyState.normal;
    }
}
