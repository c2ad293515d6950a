namespace Demo.Common.Model
{
    /// <summary>
    /// The game the player is in: the game server id (the first command of its packages; 0 in
    /// the hall) and the game type chosen in the hall (GameType.NULL in the hall).
    /// </summary>
    public class Game
    {
        private static Game one;

        private int gameId = 0;
        private GameType gameType = GameType.NULL;

        public static Game GetOne()
        {
            if (one == null)
            {
                one = new Game();
            }
            return one;
        }

        public int GetGameId()
        {
            return gameId;
        }

        public void SetGameId(int id)
        {
            gameId = id;
        }

        public GameType GetGameType()
        {
            return gameType;
        }

        public void SetGameType(GameType type)
        {
            gameType = type;
        }

        /// <summary>
        /// The fishing modes (all types below the mini-games' 10000).
        /// </summary>
        public bool isPlayingBuyu()
        {
            return gameType != GameType.NULL && (int)gameType < (int)GameType.NiuNiu;
        }

        /// <summary>
        /// The gold rooms of the classic panel: classic 1-3 and the boss rooms 4/6/7 with their Pwd
        /// forms 8-10 (shots cost gold, Pao.SendFireCMD).
        /// </summary>
        public bool isPlayingJingDianType()
        {
            return gameType >= GameType.JingDian_1 && gameType <= GameType.BossBaoJiPwd;
        }

        public bool isPlayingJuLong()
        {
            return gameType == GameType.JuLong || gameType == GameType.JuLongPwd;
        }

        /// <summary>
        /// Arena, gold and coupon rooms.
        /// </summary>
        public bool isPlayingDuiKangType()
        {
            return isPlayingDuiKangJinBiType()
                || (gameType >= GameType.DuiKangLiQuan_1 && gameType <= GameType.DuiKangLiQuan_4);
        }

        /// <summary>
        /// Arena, gold rooms only.
        /// </summary>
        public bool isPlayingDuiKangJinBiType()
        {
            return gameType >= GameType.DuiKang_1 && gameType <= GameType.DuiKang_4;
        }

        public bool isPlayingDaJiangType()
        {
            return gameType == GameType.DaJiang;
        }

        public bool isPlayingPk2DanTouType()
        {
            return gameType >= GameType.Pk2DanTou_1 && gameType <= GameType.Pk2DanTou_4;
        }

        public bool isPlayingNiuNiu()
        {
            return gameType == GameType.NiuNiu;
        }

        public bool isPlayingNiuZai()
        {
            return gameType == GameType.NiuZai;
        }

        public bool isPlayingSHZ()
        {
            return gameType == GameType.SHZ;
        }

        public bool isPlayingLongGong()
        {
            return gameType == GameType.LongGong_DaoJu || gameType == GameType.LongGong_JinBi;
        }

        public bool isPlayingForestBall()
        {
            return gameType == GameType.ForestBall;
        }

        public bool isPlayingPaTa()
        {
            return gameType == GameType.PaTa;
        }

        /// <summary>
        /// The room-list modes entered through a password (Pwd) server list.
        /// </summary>
        public bool isGameTypePwd()
        {
            return gameType == GameType.BossZhuanChangPwd || gameType == GameType.BossZhanPwd
                || gameType == GameType.BossBaoJiPwd || gameType == GameType.JuLongPwd;
        }

        /// <summary>
        /// Modes where the player picks a server (room) from a list before entering: the boss
        /// and dragon modes and their Pwd forms.
        /// </summary>
        public bool isNeedEnterRoom(GameType type)
        {
            switch (type)
            {
                case GameType.BossZhuanChang:
                case GameType.BossZhan:
                case GameType.BossBaoJi:
                case GameType.JuLong:
                case GameType.BossZhuanChangPwd:
                case GameType.BossZhanPwd:
                case GameType.BossBaoJiPwd:
                case GameType.JuLongPwd:
                    return true;
                default:
                    return false;
            }
        }
    }
}
