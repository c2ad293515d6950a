// Stand-in for the Unity engine: Screen (a window of plain numbers, no display), Resolution,
// SleepTimeout and QualitySettings. The window starts at 1920x1080 on a 1920x1080 desktop;
// SetResolution changes the window size (width/height), not the desktop (currentResolution).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        const int DesktopWidth = 1920, DesktopHeight = 1080, DesktopRefresh = 60;
        static int s_Width = DesktopWidth, s_Height = DesktopHeight;

        public static int width => s_Width;
        public static int height => s_Height;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static Resolution currentResolution =>
            new Resolution { width = DesktopWidth, height = DesktopHeight, refreshRate = DesktopRefresh };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen, 0);
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            if (width > 0) s_Width = width;
            if (height > 0) s_Height = height;
        }

        /// <summary>Stand-in only: back to the start values (between tests).</summary>
        public static void Reset()
        {
            s_Width = DesktopWidth;
            s_Height = DesktopHeight;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;

        public static void SetQualityLevel(int index) { }
    }
}
