namespace Demo.Lib
{
    /// <summary>
    /// Paths of scene objects found by name (GOManager.Get).
    /// </summary>
    public class GoKeys
    {
        public const string FULL_PATH_NODIE = "nodie";
        public const string FULL_PATH_RESOLUTION = Define.UIROOT_PATH;
        public const string FULL_PATH_CAMERA = "UI Root/Resolution/2DUI/Camera";
    }
}
