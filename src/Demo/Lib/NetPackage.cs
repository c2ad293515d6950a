using System;
using System.Runtime.InteropServices;

namespace Demo.Lib
{
    /// <summary>
    /// One whole package as received: a PackageHead followed by its body.
    /// </summary>
    public class NetPackage
    {
        private static readonly int headLength = Marshal.SizeOf(typeof(PackageHead));

        private PackageHead head;
        private byte[] content;

        /// <summary>
        /// bytes holds one package, head first; the body is the rest (cut to the length the head names).
        /// </summary>
        public NetPackage(byte[] bytes)
        {
            if (bytes == null || bytes.Length < headLength)
            {
                throw new ArgumentException("package shorter than its head");
            }
            head = (PackageHead)NetUtil.BytesToStruct(bytes, 0, typeof(PackageHead));
            int len = bytes.Length - headLength;
            if (head.contentLength < len)
            {
                len = (int)head.contentLength;
            }
            content = new byte[len];
            Buffer.BlockCopy(bytes, headLength, content, 0, len);
        }

        public uint GetCmd()
        {
            return head.firstCmd;
        }

        public uint GetSecCmd()
        {
            return head.secondCmd;
        }

        public byte[] GetContent()
        {
            return content;
        }

        public int GetContentLength()
        {
            return content.Length;
        }

        public static int GetPackHeadLength()
        {
            return headLength;
        }
    }
}
