/*
 * Holds the local player's identity for NiuNiu as a lazily created singleton. Gold reads and
 * writes through to the shared UserInfo.Role instead of keeping its own copy. The two SetUserInfo
 * overloads fill it from either the full game user info or the shorter common report.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.NiuNiu.Network;
namespace Demo.NiuNiu.Model
{
    class User
    {
        /// <summary>
        /// 我
        /// </summary>
        public static User Role
        {
            get
            {
                if (_role == null)
                {
                    _role = new User();
                }
                return _role;
            }
        }
        static User _role = null;

        public int Id;
        public string Nick;
        public int AvatarId;

        /// <summary>
        /// Reading or writing Gold here reads or changes UserInfo.Role.Gold directly, so the two
        /// models always report the same gold.
        /// </summary>
        public long Gold
        {
            get
            {
                return UserInfo.Role.Gold;
            }
            set
            {
                UserInfo.Role.Gold = value;
            }
        }
        public void SetUserInfo(XYXUserInfo userInfo)
        {
            this.Id = userInfo.userId;
            this.AvatarId = userInfo.headImg;
            this.Gold = userInfo.gold;
            this.Nick = userInfo.nick;
        }

        /// <summary>
        /// Only the id and gold are updated, and the id is cast to int; nick and avatar keep their
        /// earlier values.
        /// </summary>
        public void SetUserInfo(UserCommonInfo userInfo)
        {
            this.Id = (int)userInfo.userId;
            this.Gold = userInfo.gold;
        }
    }
}
