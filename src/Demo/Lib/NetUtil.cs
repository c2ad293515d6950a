using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using Demo.Common.Network;

namespace Demo.Lib
{
    /// <summary>
    /// Package building and reading for the game link, and the plain HTTP gets.
    /// A package is a PackageHead followed by the body; a body is one marshalled struct (or
    /// primitive), or several of the same type back to back. Strings inside structs are UTF-16.
    /// </summary>
    public class NetUtil
    {
        // ---------------------------------------------------------------- sending

        /// <summary>
        /// Lobby request with no body: [cmd, 0].
        /// </summary>
        public static void SendGameRequest(Message_First_CMD cmd)
        {
            Send(GetFullPackageMsgBytes(GetPackageHead((uint)cmd)), (uint)cmd, 0);
        }

        /// <summary>
        /// Lobby request whose body is msg: [cmd, 0] + msg.
        /// </summary>
        public static void SendGameRequest<T>(Message_First_CMD cmd, T msg)
        {
            Send(GetFullPackageMsgBytes<T>(GetPackageHead((uint)cmd), msg), (uint)cmd, 0);
        }

        /// <summary>
        /// Lobby request whose body is the items of msg back to back.
        /// </summary>
        public static void SendGameRequest<T>(Message_First_CMD cmd, List<T> msg)
        {
            Send(GetFullPackageMsgBytes<T>(GetPackageHead((uint)cmd), msg), (uint)cmd, 0);
        }

        /// <summary>
        /// Game request with no body: the first command is the current game id.
        /// </summary>
        public static void SendGameRequest(uint secCmd)
        {
            uint firstCmd = (uint)Demo.Common.Model.Game.GetOne().GetGameId();
            Send(GetFullPackageMsgBytes(GetPackageHead(firstCmd, secCmd)), firstCmd, secCmd);
        }

        /// <summary>
        /// Game request whose body is msg: [current game id, secCmd] + msg.
        /// </summary>
        public static void SendGameRequest<T>(uint secCmd, T msg)
        {
            uint firstCmd = (uint)Demo.Common.Model.Game.GetOne().GetGameId();
            Send(GetFullPackageMsgBytes<T>(GetPackageHead(firstCmd, secCmd), msg), firstCmd, secCmd);
        }

        private static bool Send(byte[] bytes, uint firstCmd, uint secCmd)
        {
            bool sent = GlobalSocket.GetInstance(false).sendBytes(bytes);
            if (!sent)
            {
                DebugLog.Info("send failed " + firstCmd + " " + secCmd);
            }
            return sent;
        }

        // ---------------------------------------------------------------- building

        public static PackageHead GetPackageHead(uint firstCmd)
        {
            return GetPackageHead(firstCmd, 0u);
        }

        public static PackageHead GetPackageHead(uint firstCmd, uint secCmd)
        {
            PackageHead head = new PackageHead();
            head.firstCmd = firstCmd;
            head.secondCmd = secCmd;
            head.contentLength = 0;
            return head;
        }

        /// <summary>
        /// Head only (contentLength 0).
        /// </summary>
        public static byte[] GetFullPackageMsgBytes(PackageHead head)
        {
            return GetFullPackageMsgBytes(head, new byte[0]);
        }

        /// <summary>
        /// Head followed by msg marshalled.
        /// </summary>
        public static byte[] GetFullPackageMsgBytes<T>(PackageHead head, T msg)
        {
            return GetFullPackageMsgBytes(head, StructToBytes(msg));
        }

        /// <summary>
        /// Head followed by every item of msg marshalled, back to back.
        /// </summary>
        public static byte[] GetFullPackageMsgBytes<T>(PackageHead head, List<T> msg)
        {
            return GetFullPackageMsgBytes(head, StructsToBytes(msg));
        }

        /// <summary>
        /// Head (its contentLength set to body's length) followed by body.
        /// </summary>
        public static byte[] GetFullPackageMsgBytes(PackageHead head, byte[] body)
        {
            if (body == null)
            {
                body = new byte[0];
            }
            head.contentLength = (uint)body.Length;
            byte[] headBytes = StructToBytes(head);
            byte[] all = new byte[headBytes.Length + body.Length];
            Buffer.BlockCopy(headBytes, 0, all, 0, headBytes.Length);
            Buffer.BlockCopy(body, 0, all, headBytes.Length, body.Length);
            return all;
        }

        /// <summary>
        /// Marshals a struct or primitive (Sequential layout, as declared). A byte[] is taken as
        /// it is and a string as UTF-16.
        /// </summary>
        public static byte[] StructToBytes(object obj)
        {
            if (obj == null)
            {
                return new byte[0];
            }
            byte[] raw = obj as byte[];
            if (raw != null)
            {
                return raw;
            }
            string text = obj as string;
            if (text != null)
            {
                return Encoding.Unicode.GetBytes(text);
            }
            int size = Marshal.SizeOf(obj.GetType());
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < size; i++)
                {
                    Marshal.WriteByte(ptr, i, 0);
                }
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        public static byte[] StructsToBytes<T>(List<T> list)
        {
            List<byte> all = new List<byte>();
            if (list != null)
            {
                foreach (T item in list)
                {
                    all.AddRange(StructToBytes(item));
                }
            }
            return all.ToArray();
        }

        // ---------------------------------------------------------------- reading

        /// <summary>
        /// Reads one value of type from bytes at offset. A body shorter than the type is read as
        /// if padded with zeros.
        /// </summary>
        public static object BytesToStruct(byte[] bytes, int offset, Type type)
        {
            int size = Marshal.SizeOf(type);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                for (int i = 0; i < size; i++)
                {
                    Marshal.WriteByte(ptr, i, 0);
                }
                int available = bytes == null ? 0 : Math.Min(size, bytes.Length - offset);
                if (available > 0)
                {
                    Marshal.Copy(bytes, offset, ptr, available);
                }
                return Marshal.PtrToStructure(ptr, type);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public static object BytesToStruct(byte[] bytes, Type type)
        {
            return BytesToStruct(bytes, 0, type);
        }

        /// <summary>
        /// Reads as many whole values of type as the bytes after offset hold.
        /// </summary>
        public static List<T> BytesToStructs<T>(byte[] bytes, int offset, Type type)
        {
            List<T> list = new List<T>();
            int size = Marshal.SizeOf(type);
            if (bytes == null || size <= 0)
            {
                return list;
            }
            for (int pos = offset; pos + size <= bytes.Length; pos += size)
            {
                list.Add((T)BytesToStruct(bytes, pos, type));
            }
            return list;
        }

        // ---------------------------------------------------------------- http

        /// <summary>
        /// Coroutine: GETs url and hands the reply text to callback; on a failed request the
        /// callback gets an empty string (callers treat an unparsable reply as a failure).
        /// </summary>
        public static IEnumerator HttpGet(string url, Action<string> callback)
        {
            WWW www = new WWW(url);
            yield return www;
            string text = string.Empty;
            if (string.IsNullOrEmpty(www.error))
            {
                text = www.text;
            }
            else
            {
                Debug.LogError("HttpGet " + url + " : " + www.error);
            }
            if (callback != null)
            {
                callback(text);
            }
        }

        private static HttpClient httpClient;

        /// <summary>
        /// Blocking GET; throws when the request fails.
        /// </summary>
        public static string HttpGetSystem(string url)
        {
            if (httpClient == null)
            {
                httpClient = new HttpClient();
                httpClient.Timeout = TimeSpan.FromSeconds(10);
            }
            HttpResponseMessage response = httpClient.GetAsync(url).GetAwaiter().GetResult();
            response.EnsureSuccessStatusCode();
            byte[] bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
