namespace SdkConnect
{
    /// <summary>
    /// Account steps reported by SdkOthers.HttpLog, after the start-up steps (CPSLogCode, 11, 12).
    /// </summary>
    public enum HttpLogState
    {
        login = 13      // the server accepted the login
    }
}
