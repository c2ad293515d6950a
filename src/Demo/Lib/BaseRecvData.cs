using System;

namespace Demo.Lib
{
    /// <summary>
    /// The receive buffer of the game link. The socket thread appends the bytes it reads, in any
    /// cut; POPOnePacket hands back whole packages (head + body) in the order they arrived.
    /// The buffer is one per process (RecvPool reads its length statically), guarded by a lock.
    /// </summary>
    public class BaseRecvData
    {
        private static readonly object locker = new object();
        private static byte[] buffer = new byte[GlobalSocket.MAX_BUFFER_LENGTH];
        private static int dataLen = 0;

        public BaseRecvData()
        {
        }

        /// <summary>
        /// Appends the first len bytes of data.
        /// </summary>
        public void Append(byte[] data, int len)
        {
            if (data == null || len <= 0)
            {
                return;
            }
            lock (locker)
            {
                if (dataLen + len > buffer.Length)
                {
                    int size = buffer.Length;
                    while (size < dataLen + len)
                    {
                        size *= 2;
                    }
                    byte[] bigger = new byte[size];
                    Buffer.BlockCopy(buffer, 0, bigger, 0, dataLen);
                    buffer = bigger;
                }
                Buffer.BlockCopy(data, 0, buffer, dataLen, len);
                dataLen += len;
            }
        }

        /// <summary>
        /// Takes the oldest whole package out of the buffer, or returns null while it is not
        /// complete yet.
        /// </summary>
        public byte[] POPOnePacket()
        {
            int headLen = NetPackage.GetPackHeadLength();
            lock (locker)
            {
                if (dataLen < headLen)
                {
                    return null;
                }
                PackageHead head = (PackageHead)NetUtil.BytesToStruct(buffer, 0, typeof(PackageHead));
                long total = (long)headLen + head.contentLength;
                if (dataLen < total)
                {
                    return null;
                }
                byte[] packet = new byte[total];
                Buffer.BlockCopy(buffer, 0, packet, 0, (int)total);
                dataLen -= (int)total;
                Buffer.BlockCopy(buffer, (int)total, buffer, 0, dataLen);
                return packet;
            }
        }

        /// <summary>
        /// Bytes buffered and not yet popped.
        /// </summary>
        public static int getDataLen()
        {
            lock (locker)
            {
                return dataLen;
            }
        }

        /// <summary>
        /// Drops everything buffered (a new link starts clean).
        /// </summary>
        public static void Clear()
        {
            lock (locker)
            {
                dataLen = 0;
            }
        }
    }
}
