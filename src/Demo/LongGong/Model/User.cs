/*
 * Holds the player state of this mini-game. UserData keeps static state shared by all users: the
 * id-to-User map and a table that turns a seat into a display position relative to the local
 * player's seat. User wraps the common UserInfo for its id, forwarding Gold, Diamond, NickName and
 * VipLevel to it, and keeps its own seat, title and score. SetUserInfo copies server data in; for
 * the local player it also sets Role and the role seat. That seat must be set before Pit gives
 * correct positions for other players.
 */
using System.Collections.Generic;

using Demo.Common.Network;

using Demo.Common.Model;
using Demo.Lib;


namespace Demo.LongGong.Model
{
    class UserData
    {
        public static Dictionary<uint, User> UserMap = new Dictionary<uint, User>();
        //第一个参数为当前用户座位序号
        public static Dictionary<int, int[]> UserPit = new Dictionary<int, int[]> {
            {0,new int[]{0,1,2,3}},
            {1,new int[]{1,0,3,2}},
            {2,new int[]{2,3,0,1}},
            {3,new int[]{3,2,1,0}},
        };

        private static int roleSeat = 0;

        public static void Remove(uint playerId)
        {
            if (UserMap.ContainsKey(playerId))
                UserMap.Remove(playerId);
        }

        public static void setRoleSeat(int seat)
        {
            roleSeat = seat;
        }
        /// <summary>
        /// An index outside the row, or a role seat not in the table, logs errors and falls back to
        /// position 0.
        /// </summary>
        public static int getUserPit(int userSeat)
        {
            if (UserPit.ContainsKey(roleSeat)
                && userSeat < UserPit[roleSeat].Length
                && userSeat >= 0)
            {
                return UserPit[roleSeat][userSeat];
            }
            UnityEngine.Debug.LogError(" BUG!!!!!!!!!! === GetUserPit bug ");
            UnityEngine.Debug.LogError(" getUserPit === " + userSeat);
            return 0;
        }
    }

    public class User
    {

        public static User Role = null;

        public uint Id;

        /// <summary>
        /// _seatId starts at -1 while the public SeatId starts at 0; SetUserInfo sets both to the
        /// same value.
        /// </summary>
        private int _seatId = -1;
        private UserInfo _userBaseInfo = null;
        private int _winCount = 0;
        private int _loseCount = 0;
        private int _fleeCount = 0;
        private int _titleId = 0;
        private int _vipLv = 0;
        private long _score = 0;
        public int SeatId = 0;
        public long OutsideCoin = 0;
        public long OutsideDiamond = 0;
        /// <summary>
        /// A missing id yields null unless isNew is true, in which case a User is created and
        /// stored; an existing id is returned as is.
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
        /// Diamond is stored in the shell field of the underlying UserInfo.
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
        public int TitleId
        {
            get
            {
                return _titleId;
            }
            set
            {
                _titleId = value;
            }
        }
        public int Pit
        {
            get
            {
                if (_seatId == -1)
                {
                    UnityEngine.Debug.LogError("_seatId " + _seatId);
                    UnityEngine.Debug.LogError("userId " + this.Id);
                    UnityEngine.Debug.LogError("nick " + this.NickName);
                }
                // Before SetUserInfo has run, _seatId is -1, so errors are logged and getUserPit
                // falls back to 0.
                return UserData.getUserPit(_seatId);
            }
        }

        //获取用户详细信息
        public void SetUserInfo(UserGameInfo userInfo)
        {
            _userBaseInfo.NickName = userInfo.nick;
            _userBaseInfo.Title = userInfo.title;
            _userBaseInfo.Avatar = userInfo.headImg;
            _userBaseInfo.Gold = userInfo.gold;
            _userBaseInfo.shell = userInfo.Diamond;
            _userBaseInfo.viplv = userInfo.vipLevel;
            _score = userInfo.score;
            _seatId = userInfo.seatId;
            SeatId = userInfo.seatId;
            _titleId = userInfo.titleId;

            // The match uses the common UserInfo.Role, so the local User.Role is only set once its
            // own info arrives.
            if (UserInfo.Role.Id == this.Id)
            {
                Role = this;
                UserData.setRoleSeat(this._seatId);
                // Both axes are reset first and then set by seat: seat 0 keeps neither, 1 flips Y,
                // 2 flips X and Y, and 3 flips X.
                PositionUtil.SetTransformX(false);
                PositionUtil.SetTransformY(false);
                if(this._seatId == 0)
                {
                    
                }
                else if( this._seatId == 1)
                {
                    PositionUtil.SetTransformY(true);
                }
                else if( this._seatId == 2)
                {
                    PositionUtil.SetTransformX(true);
                    PositionUtil.SetTransformY(true);
                }
                else if( this._seatId == 3)
                {
                    PositionUtil.SetTransformX(true);
                }
            }

        }
    }
}
