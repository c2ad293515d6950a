/*
 * A lazily created shared role that holds id, nick and avatar for the ShuiHuZhuan game. Gold is
 * not stored here but forwarded to the common user info. The two SetUserInfo overloads fill the
 * role from either packet type.
 */
using Demo.Common.Network;

namespace Demo.ShuiHuZhuan.Model
{
    class User
    {
        public int Id;
        public string Nick;
        public int AvatarId;
 

        public static User Role
        {
            get
            {
                if (_role == null)
                    _role = new User();
                return _role;
            }
        }

        public long Gold
        {
            set
            {
                // Writes through to the common user info, so gold is kept in one place that common
                // code also uses.
                Common.Model.UserInfo.Role.Gold = value;
            }
            get { return Common.Model.UserInfo.Role.Gold; }
        }



        public void SetUserInfo(Network.XYXUserInfo userInfo)
        {
            Id = userInfo.userId;
            AvatarId = userInfo.headImg;
            Gold = userInfo.gold;
            Nick = userInfo.nick;
        }

        public void SetUserGold(long gold)
        {
            Gold = gold;
        }

        public void SetUserInfo(UserCommonInfo userInfo)
        {
            // Casts the id to int. This overload leaves Nick and AvatarId unchanged.
            Id = (int)userInfo.userId;
            Gold = userInfo.gold;
        }

        private static User _role = null;
    }
}
