namespace Demo.Buyu.Logic
{
    /// <summary>
    /// 当前房间的配置, 进房间时由 202 (EnterGameConfig) 填入.
    /// </summary>
    public class GameCommon
    {
        /// <summary>
        /// 各炮弹类型(倍数下标)对应的倍数, 即每发子弹的金币.
        /// </summary>
        public static int[] BulletTypeArray = null;

        /// <summary>
        /// 场次底分.
        /// </summary>
        public static int FieldBaseScore = 0;
    }
}
