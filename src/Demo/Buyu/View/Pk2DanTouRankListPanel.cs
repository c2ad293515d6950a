namespace Demo.Buyu.View
{
    /// <summary>
    /// 对抗场 (弹头赛) 的排行榜和剩余时间 (27/29), 显示与比赛场相同.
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
