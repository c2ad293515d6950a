namespace Demo.Lib
{
    /// <summary>
    /// How much DebugLog writes: info writes everything, error only errors, none nothing.
    /// </summary>
    public enum LogMode
    {
        info = 0,
        error = 1,
        none = 2
    }

    /// <summary>
    /// The project's log: Info and Error go to the engine log as far as Define.mode lets them.
    /// </summary>
    public class DebugLog
    {
        public static void Info(object message)
        {
            if (Define.mode <= LogMode.info)
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void Error(object message)
        {
            if (Define.mode <= LogMode.error)
            {
                UnityEngine.Debug.LogError(message);
            }
        }
    }
}
