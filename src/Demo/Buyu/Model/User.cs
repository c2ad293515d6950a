using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Network;
using Demo.Lib;

namespace Demo.Buyu.Model
{
    /// <summary>
    /// A player at the fishing table. Gold, Diamond, NickName and VipLevel read and write the
    /// shared UserInfo (BaseInfo), so the lobby and other windows see the same data.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The local player, set when SetUserInfo gets the player's own data.
        /// </summary>
        public static User Role = null;

        public uint Id;

        private int _seatId = -1;
        private UserInfo _userBaseInfo = null;

        public int CurrBulletType = 0;      //current bullet type (multiple index)
        public int CurrCannonId = 1;        //current cannon
        public int LastBulletNum = 0;       //bullets left in a race (shown in the diamond slot)

        //bullets fired by others, queued by time until they are shot
        public List<CMDSSendBullet> WaitingBulletList = new List<CMDSSendBullet>();

        //lock
        public bool IsLocked = false;       //lock mode
        public int lockFishId = -1;         //locked fish, -1 none chosen yet
        public int cacheLockFishId = -1;    //last locked fish
        public bool isBigLocked = false;    //frenzy (2x)
        public bool isBigLocked2 = false;   //super frenzy (3x)
        public int readyDanTouType = 0;     //warhead made ready, 0 for none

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
        /// Server seat number 0..3, -1 for no seat yet.
        /// </summary>
        public int SeatId
        {
            get
            {
                return _seatId;
            }
        }

        /// <summary>
        /// Slot on screen (index into Scene.userInfo): the local player is always 0, others by
        /// relative seat.
        /// </summary>
        public int Pit
        {
            get
            {
                return UserData.getUserPit(_seatId);
            }
        }

        /// <summary>
        /// Number of this player's bullets still in flight.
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
