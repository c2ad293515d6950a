/// <summary>
/// Two webview orientation values: portrait is 0 and landscape is 1.
/// </summary>
public enum UniWebViewOrientation
{
    Portrait = 0,
    LandScape = 1,
}
