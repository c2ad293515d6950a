namespace Demo.Common.View
{
    /// <summary>
    /// Hands out UIPanel depths for popups: each call returns a depth above every one handed out
    /// before, so the newest window draws on top. The step leaves room for a window's own
    /// child panels.
    /// </summary>
    public class PanelDepth
    {
        private const int baseDepth = 100;
        private const int step = 10;
        private static int current = baseDepth;

        public static int getDepth()
        {
            current += step;
            return current;
        }
    }
}
