using System.Collections.Generic;

namespace Demo.Buyu.Model
{
    /// <summary>
    /// All players at the table, and the mapping from seat to screen slot.
    /// </summary>
    public class UserData
    {
        public static Dictionary<uint, User> UserMap = new Dictionary<uint, User>();

        //Key is the local user's seat; the array gives the screen slot for each server seat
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
