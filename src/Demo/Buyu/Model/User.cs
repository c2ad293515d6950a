using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Network;
using Demo.Lib;

namespace Demo.Buyu.Model
{
    /// <summary>
    /// 捕鱼桌上的一个玩家. Gold, Diamond, NickName 和 VipLevel 读写共享的 UserInfo (BaseInfo),
    /// 所以大厅和其他界面看到的是同一份数据.
    /// </summary>
    public class User
    {
        /// <summary>
        /// 本机玩家, 在 SetUserInfo 收到自己的数据时设置.
        /// </summary>
        public static User Role = null;

        public uint Id;

        private int _seatId = -1;
        private UserInfo _userBaseInfo = null;

        public int CurrBulletType = 0;      //当前炮弹类型(倍数下标)
        public int CurrCannonId = 1;        //当前炮台
        public int LastBulletNum = 0;       //比赛场剩余子弹 (其他玩家的钻石位显示)

        //别人发的子弹, 按时间排队等待发射
        public List<CMDSSendBullet> WaitingBulletList = new List<CMDSSendBullet>();

        //锁定
        public bool IsLocked = false;       //锁定模式
        public int lockFishId = -1;         //锁定的鱼, -1 还没选
        public int cacheLockFishId = -1;    //上次锁定的鱼
        public bool isBigLocked = false;    //狂暴 (2倍)
        public bool isBigLocked2 = false;   //投产狂暴 (3倍)
        public int readyDanTouType = 0;     //准备好的弹头, 0 为没有

        /// <summary>
        /// With isNew false an unknown id returns null; with isNew true a new User is created and
        /// stored.
        /// </summary>
        public static User GetInstance(uint id, bool isNew = false)
        {
            if (!UserData.UserMap.ContainsKey(id))
            {
                if (isNew)
                {
                    User user = new User(id);
                    UserData.UserMap.Add(id, user);
                }
                else
                {
                    return null;
                }
            }
            return UserData.UserMap[id];
        }

        public User(uint uid)
        {
            this.Id = uid;
            this._userBaseInfo = UserInfo.GetInstance(uid);
        }

        public UserInfo BaseInfo
        {
            get
            {
                return _userBaseInfo;
            }
        }

        public long Gold
        {
            get
            {
                return _userBaseInfo.Gold;
            }
            set
            {
                _userBaseInfo.Gold = value;
            }
        }

        /// <summary>
        /// Diamond is stored in the shell field of UserInfo.
        /// </summary>
        public long Diamond
        {
            get
            {
                return _userBaseInfo.shell;
            }
            set
            {
                _userBaseInfo.shell = value;
            }
        }

        public string NickName
        {
            get
            {
                return _userBaseInfo.NickName;
            }
            set
            {
                _userBaseInfo.NickName = value;
            }
        }

        public int VipLevel
        {
            get
            {
                return _userBaseInfo.viplv;
            }
            set
            {
                _userBaseInfo.viplv = value;
            }
        }

        /// <summary>
        /// 服务器座位号 0..3, -1 表示还没有座位.
        /// </summary>
        public int SeatId
        {
            get
            {
                return _seatId;
            }
        }

        /// <summary>
        /// 屏幕上的位置(Scene.userInfo 的下标): 本机玩家总在 0, 其他人按相对座位排.
        /// </summary>
        public int Pit
        {
            get
            {
                return UserData.getUserPit(_seatId);
            }
        }

        /// <summary>
        /// 场上这个玩家还在飞的子弹数.
        /// </summary>
        public int getBulletNum()
        {
            int num = 0;
            foreach (Demo.Buyu.View.Bullet bullet in Demo.Buyu.View.Bullet.bulletMap.Values)
            {
                if (bullet != null && bullet.ownerId == Id)
                {
                    num++;
                }
            }
            return num;
        }

        public void SetUserInfo(UserGameInfo userInfo)
        {
            _userBaseInfo.NickName = userInfo.nick;
            _userBaseInfo.Title = userInfo.title;
            _userBaseInfo.TitleId = userInfo.titleId;
            _userBaseInfo.Avatar = userInfo.headImg;
            _userBaseInfo.Gold = userInfo.gold;
            _userBaseInfo.shell = userInfo.Diamond;
            _userBaseInfo.viplv = userInfo.vipLevel;
            _seatId = userInfo.seatId;

            // For the local player this also sets Role, the seat used for mapping, and the screen
            // axis flips: seat 0 none, seat 1 Y, seat 2 both, seat 3 X.
            if (UserInfo.Role != null && UserInfo.Role.Id == this.Id)
            {
                Role = this;
                UserData.setRoleSeat(this._seatId);
                PositionUtil.SetTransformX(this._seatId == 2 || this._seatId == 3);
                PositionUtil.SetTransformY(this._seatId == 1 || this._seatId == 2);
            }
        }
    }
}
