using System.Collections.Generic;

namespace Demo.Buyu.Model
{
    /// <summary>
    /// 桌上所有玩家, 以及座位到屏幕位置的换算.
    /// </summary>
    public class UserData
    {
        public static Dictionary<uint, User> UserMap = new Dictionary<uint, User>();

        //第一个参数为当前用户座位序号, 数组按服务器座位给出屏幕位置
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
            {
                UserMap.Remove(playerId);
            }
        }

        public static void setRoleSeat(int seat)
        {
            roleSeat = seat;
        }

        /// <summary>
        /// Example: local seat 2 and user seat 0 give slot 2. A seat outside 0..3 gives slot 0.
        /// </summary>
        public static int getUserPit(int userSeat)
        {
            if (UserPit.ContainsKey(roleSeat) && userSeat >= 0 && userSeat < UserPit[roleSeat].Length)
            {
                return UserPit[roleSeat][userSeat];
            }
            return 0;
        }
    }
}
