// Game server stand-in: the package framing of the game link, shared with the client: the head
// (Demo.Lib.PackageHead), building and reading bodies (Demo.Lib.NetUtil) and the receive buffer
// (Demo.Lib.BaseRecvData with a buffer of its own per connection, Demo.Lib.NetPackage). A package
// is the head followed by the body; a body is one marshalled struct (Sequential, Pack=1, UTF-16
// strings) or several of the same type back to back, a primitive, or UTF-16 text.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Demo.Lib;

namespace GameServerStandIn
{
    public static class Wire
    {
        public static int HeadLength { get { return NetPackage.GetPackHeadLength(); } }

        public static byte[] Pack(uint firstCmd, uint secCmd, byte[] body)
        {
            return NetUtil.GetFullPackageMsgBytes(NetUtil.GetPackageHead(firstCmd, secCmd), body ?? new byte[0]);
        }

        /// <summary>
        /// A struct or primitive marshalled; a byte[] as it is; a string as UTF-16.
        /// Null array fields of a struct are filled with their declared count first.
        /// </summary>
        public static byte[] ToBytes(object obj)
        {
            if (obj == null) return new byte[0];
            if (obj is byte[] || obj is string) return NetUtil.StructToBytes(obj);
            return NetUtil.StructToBytes(FillArrays(obj));
        }

        public static byte[] ListToBytes<T>(IEnumerable<T> items)
        {
            List<byte> all = new List<byte>();
            if (items != null)
            {
                foreach (T item in items) all.AddRange(ToBytes(item));
            }
            return all.ToArray();
        }

        private static object FillArrays(object obj)
        {
            Type t = obj.GetType();
            if (t.IsPrimitive || t.IsEnum) return obj;
            foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (!f.FieldType.IsArray) continue;
                var ma = (MarshalAsAttribute)Attribute.GetCustomAttribute(f, typeof(MarshalAsAttribute));
                if (ma == null || ma.Value != UnmanagedType.ByValArray) continue;
                Array a = (Array)f.GetValue(obj);
                Type et = f.FieldType.GetElementType();
                if (a == null || a.Length != ma.SizeConst)
                {
                    Array b = Array.CreateInstance(et, ma.SizeConst);
                    if (a != null) Array.Copy(a, b, Math.Min(a.Length, b.Length));
                    a = b;
                }
                if (!et.IsPrimitive && et.IsValueType)
                {
                    for (int i = 0; i < a.Length; i++) a.SetValue(FillArrays(a.GetValue(i)), i);
                }
                f.SetValue(obj, a);
            }
            return obj;
        }

        /// <summary>
        /// One value of T at offset; a short body reads as if padded with zeros.
        /// </summary>
        public static T Read<T>(byte[] bytes, int offset = 0)
        {
            return (T)NetUtil.BytesToStruct(bytes, offset, typeof(T));
        }

        public static List<T> ReadAll<T>(byte[] bytes)
        {
            return NetUtil.BytesToStructs<T>(bytes, 0, typeof(T));
        }

        public static string Text(byte[] body)
        {
            return body == null ? string.Empty : Encoding.Unicode.GetString(body);
        }
    }

    /// <summary>
    /// One received package.
    /// </summary>
    public class Packet
    {
        public uint First;
        public uint Second;
        public byte[] Body;
    }

    /// <summary>
    /// Receive buffer of one connection: bytes in any cut, whole packages out.
    /// </summary>
    public class PacketReader
    {
        private readonly BaseRecvData buffer = new BaseRecvData(true);

        public void Append(byte[] data, int count)
        {
            buffer.Append(data, count);
        }

        public Packet Pop()
        {
            byte[] bytes = buffer.POPOnePacket();
            if (bytes == null) return null;
            NetPackage np = new NetPackage(bytes);
            Packet p = new Packet();
            p.First = np.GetCmd();
            p.Second = np.GetSecCmd();
            p.Body = np.GetContent();
            return p;
        }
    }
}
