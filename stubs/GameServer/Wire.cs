// Game server stand-in: the package framing of the game link, shared with the client through
// Demo.Lib.PackageHead (one head definition for both sides). A package is the head followed by
// the body; a body is one marshalled struct (Sequential, Pack=1, UTF-16 strings) or several of
// the same type back to back, a primitive, or UTF-16 text.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Demo.Lib;

namespace GameServerStandIn
{
    public static class Wire
    {
        public static readonly int HeadLength = Marshal.SizeOf(typeof(PackageHead));

        public static byte[] Pack(uint firstCmd, uint secCmd, byte[] body)
        {
            if (body == null) body = new byte[0];
            PackageHead head = new PackageHead();
            head.firstCmd = firstCmd;
            head.secondCmd = secCmd;
            head.contentLength = (uint)body.Length;
            byte[] h = ToBytes(head);
            byte[] all = new byte[h.Length + body.Length];
            Buffer.BlockCopy(h, 0, all, 0, h.Length);
            Buffer.BlockCopy(body, 0, all, h.Length, body.Length);
            return all;
        }

        /// <summary>
        /// A struct or primitive marshalled; a byte[] as it is; a string as UTF-16.
        /// Null array fields of a struct are filled with their declared count first.
        /// </summary>
        public static byte[] ToBytes(object obj)
        {
            if (obj == null) return new byte[0];
            if (obj is byte[] raw) return raw;
            if (obj is string text) return Encoding.Unicode.GetBytes(text);
            obj = FillArrays(obj);
            int size = Marshal.SizeOf(obj.GetType());
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < size; i++) Marshal.WriteByte(ptr, i, 0);
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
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
            Type type = typeof(T);
            int size = Marshal.SizeOf(type);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < size; i++) Marshal.WriteByte(ptr, i, 0);
                int available = bytes == null ? 0 : Math.Min(size, bytes.Length - offset);
                if (available > 0) Marshal.Copy(bytes, offset, ptr, available);
                return (T)Marshal.PtrToStructure(ptr, type);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public static List<T> ReadAll<T>(byte[] bytes)
        {
            List<T> list = new List<T>();
            int size = Marshal.SizeOf(typeof(T));
            if (bytes == null) return list;
            for (int pos = 0; pos + size <= bytes.Length; pos += size) list.Add(Read<T>(bytes, pos));
            return list;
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
        private byte[] buffer = new byte[65536];
        private int len;

        public void Append(byte[] data, int count)
        {
            if (len + count > buffer.Length)
            {
                int size = buffer.Length;
                while (size < len + count) size *= 2;
                Array.Resize(ref buffer, size);
            }
            Buffer.BlockCopy(data, 0, buffer, len, count);
            len += count;
        }

        public Packet Pop()
        {
            if (len < Wire.HeadLength) return null;
            PackageHead head = Wire.Read<PackageHead>(buffer, 0);
            long total = (long)Wire.HeadLength + head.contentLength;
            if (len < total) return null;
            Packet p = new Packet();
            p.First = head.firstCmd;
            p.Second = head.secondCmd;
            p.Body = new byte[head.contentLength];
            Buffer.BlockCopy(buffer, Wire.HeadLength, p.Body, 0, (int)head.contentLength);
            len -= (int)total;
            Buffer.BlockCopy(buffer, (int)total, buffer, 0, len);
            return p;
        }
    }
}
