/*
 * Shared player record for the tower game, holding the id, lock-on state, and gold and diamond
 * values. Gold and diamonds read and write the common UserInfo.Role, so a change here shows
 * wherever that model is used.
 */
using UnityEngine;

using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.PaTa.Model
{
    internal class User
    {
        static User _role = null;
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

        public int Id;
        public bool IsLocked;

        public int readyDanTouType;
        public int lockFishId;
        public int cacheLockFishId = -1;

        /// <summary>
        /// Nothing is stored locally: this property and ZuanShi both forward to UserInfo.Role, with
        /// ZuanShi mapped onto its shell field.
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

        public long ZuanShi
        {
            get
            {
                return UserInfo.Role.shell;
            }
            set
            {
                UserInfo.Role.shell = value;
            }
        }

        

        public void SetUserInfo(Demo.PaTa.Network.UserInfo userInfo)
        {
            this.Id = userInfo.userId;
            this.Gold = userInfo.gold;
            this.ZuanShi = userInfo.zuanshi;
        }

        /// <summary>
        /// This common-info overload narrows userId to int and leaves ZuanShi unchanged.
        /// </summary>
        public void SetUserInfo(UserCommonInfo userInfo)
        {
            this.Id = (int)userInfo.userId;
            this.Gold = userInfo.gold;
        }

        public void SetUserGold(long gold)
        {
            this.Gold = gold;
        }

    }
}
