using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Demo.Lib
{
    /// <summary>
    /// Time check body (second command 204 from a game server; 203 asks for it): the client's
    /// ticks when it asked, echoed back, and the server's ticks when it answered. Ticks are
    /// DateTime ticks (100 ns).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSTimeCheck
    {
        public long clientTime;
        public long serverTime;
    }

    /// <summary>
    /// The local clock and the server clock as last synchronised (ticks, 100 ns).
    /// </summary>
    public class ServerTime
    {
        private static ServerTime one;
        private static long offsetTicks = 0;

        public static ServerTime GetOne()
        {
            if (one == null)
            {
                one = new ServerTime();
            }
            return one;
        }

        public long GetLocalTimeTick()
        {
            return DateTime.Now.Ticks;
        }

        /// <summary>
        /// Local clock moved by the offset found at the last time check.
        /// </summary>
        public long GetServerTimeTick()
        {
            return DateTime.Now.Ticks + Interlocked.Read(ref offsetTicks);
        }

        /// <summary>
        /// Sets the offset from a time check: the server's time plus half the round trip when the
        /// client's send time is echoed, the server's time as is otherwise.
        /// </summary>
        public static void TimeSycn(CMDSTimeCheck check)
        {
            long now = DateTime.Now.Ticks;
            long serverNow = check.serverTime;
            if (check.clientTime > 0 && check.clientTime <= now)
            {
                serverNow += (now - check.clientTime) / 2;
            }
            Interlocked.Exchange(ref offsetTicks, serverNow - now);
        }

        /// <summary>
        /// Body for a time check request: the local ticks now.
        /// </summary>
        public static CMDSTimeCheck NewTimeCheck()
        {
            CMDSTimeCheck check = new CMDSTimeCheck();
            check.clientTime = DateTime.Now.Ticks;
            return check;
        }
    }
}
