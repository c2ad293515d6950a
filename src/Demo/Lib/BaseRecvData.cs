using System;

namespace Demo.Lib
{
    /// <summary>
    /// A receive buffer of the game link. The socket thread appends the bytes it reads, in any
    /// cut; POPOnePacket hands back whole packages (head + body) in the order they arrived.
    /// new BaseRecvData() works on the client's one buffer (RecvPool reads its length through the
    /// static getDataLen and drops it with the static Clear); new BaseRecvData(true) has a buffer
    /// of its own (one per connection on a server). Thread safe.
    /// </summary>
    public class BaseRecvData
    {
        private class Store
        {
            public readonly object locker = new object();
            public byte[] buffer = new byte[GlobalSocket.MAX_BUFFER_LENGTH];
            public int dataLen = 0;
        }

        private static readonly Store shared = new Store();
        private readonly Store store;

        /// <summary>
        /// On the client's buffer.
        /// </summary>
        public BaseRecvData()
        {
            store = shared;
        }

        /// <summary>
        /// ownBuffer true: on a buffer of its own.
        /// </summary>
        public BaseRecvData(bool ownBuffer)
        {
            store = ownBuffer ? new Store() : shared;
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
            lock (store.locker)
            {
                if (store.dataLen + len > store.buffer.Length)
                {
                    int size = store.buffer.Length;
                    while (size < store.dataLen + len)
                    {
                        size *= 2;
                    }
                    byte[] bigger = new byte[size];
                    Buffer.BlockCopy(store.buffer, 0, bigger, 0, store.dataLen);
                    store.buffer = bigger;
                }
                Buffer.BlockCopy(data, 0, store.buffer, store.dataLen, len);
                store.dataLen += len;
            }
        }

        /// <summary>
        /// Takes the oldest whole package out of the buffer, or returns null while it is not
        /// complete yet.
        /// </summary>
        public byte[] POPOnePacket()
        {
            int headLen = NetPackage.GetPackHeadLength();
            lock (store.locker)
            {
                if (store.dataLen < headLen)
                {
                    return null;
                }
                PackageHead head = (PackageHead)NetUtil.BytesToStruct(store.buffer, 0, typeof(PackageHead));
                long total = (long)headLen + head.contentLength;
                if (store.dataLen < total)
                {
                    return null;
                }
                byte[] packet = new byte[total];
                Buffer.BlockCopy(store.buffer, 0, packet, 0, (int)total);
                store.dataLen -= (int)total;
                Buffer.BlockCopy(store.buffer, (int)total, store.buffer, 0, store.dataLen);
                return packet;
            }
        }

        /// <summary>
        /// Bytes in the client's buffer not yet popped.
        /// </summary>
        public static int getDataLen()
        {
            lock (shared.locker)
            {
                return shared.dataLen;
            }
        }

        /// <summary>
        /// Drops everything in the client's buffer (a new link starts clean).
        /// </summary>
        public static void Clear()
        {
            lock (shared.locker)
            {
                shared.dataLen = 0;
            }
        }
    }
}
