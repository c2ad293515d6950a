namespace SdkConnect
{
    /// <summary>
    /// Start-up steps reported by SdkOthers.HttpLog (the hall's own steps follow: 11 the guest
    /// page shown, 12 a login or register click, then HttpLogState).
    /// </summary>
    public enum CPSLogCode
    {
        PAGE_PATCHSUCCESS = 10      // resources loaded, the splash is done
    }
}
