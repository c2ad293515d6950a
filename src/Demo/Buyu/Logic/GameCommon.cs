namespace Demo.Buyu.Logic
{
    /// <summary>
    /// Settings of the current room, filled in by 202 (EnterGameConfig) on entering it.
    /// </summary>
    public class GameCommon
    {
        /// <summary>
        /// Multiple for each bullet type (multiple index), that is, the coins per bullet.
        /// </summary>
        public static int[] BulletTypeArray = null;

        /// <summary>
        /// Base score of the room level.
        /// </summary>
        public static int FieldBaseScore = 0;
    }
}
