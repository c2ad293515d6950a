namespace Demo.Buyu.View
{
    /// <summary>
    /// Ranking and time left (27/29) of the head-to-head, shown as in the race room.
    /// </summary>
    public class Pk2DanTouRankListPanel : RankListPanel
    {
        private static Pk2DanTouRankListPanel pk2Instance = null;

        public static new Pk2DanTouRankListPanel GetOne()
        {
            return pk2Instance;
        }

        protected override void Awake()
        {
            pk2Instance = this;
        }

        protected override void OnDestroy()
        {
            if (pk2Instance == this)
            {
                pk2Instance = null;
            }
        }
    }
}
