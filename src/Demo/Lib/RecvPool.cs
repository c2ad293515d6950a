/*
 * Buffers incoming socket bytes and turns them into packets on a background thread. Callers push
 * raw bytes into the shared static BaseRecvData. The thread started by process polls it every 10
 * ms and pops one complete packet at a time. Each packet is wrapped in a NetPackage and handed
 * first to Manager, then to the heartbeat handler.
 */
using System;
using System.Threading;

using Demo.Common.Controller;
using Demo.Buyu.Network;
using Demo.Buyu.Logic;

namespace Demo.Lib
{
    public class RecvPool
    {
        public static byte[] pool = new byte[GlobalSocket.MAX_BUFFER_LENGTH];
        public static int poolLen = 0;
        /// <summary>
        /// The one receive buffer for the whole class: push writes into it and pop reads from it,
        /// whichever threads they run on.
        /// </summary>
        public static BaseRecvData data = new BaseRecvData();

        /// <summary>
        /// Only hands the bytes to data; packets are cut out later by pop on the receiving thread.
        /// </summary>
        public static void push(byte[] buffer, int bufferLen)
        {
            data.Append(buffer, bufferLen);
        }

        /// <summary>
        /// Returns one packet's bytes, or null when none can be taken yet; newThreadProcess treats
        /// null as wait and retry.
        /// </summary>
        public static byte[] pop()
        {
            return data.POPOnePacket();
        }

        /// <summary>
        /// Each call starts another thread running newThreadProcess against the same shared buffer.
        /// </summary>
        public static void process()
        {
            ThreadStart sh = new ThreadStart(newThreadProcess);
            Thread myThread = new Thread(sh);
            // A background thread, so the endless loop below does not keep the process alive after quit.
            myThread.IsBackground = true;
            myThread.Start();
        }

        public static void newThreadProcess()
        {
            HeartBeatPackage heartPackage = new HeartBeatPackage();
            bool loopProcess = true;
            DebugLog.Info("in recv pool");
            while (loopProcess)
            {
                try
                {
                    // With fewer buffered bytes than one packet header nothing can be parsed yet,
                    // so the loop sleeps 10 ms instead of spinning.
                    if (BaseRecvData.getDataLen() < NetPackage.GetPackHeadLength())
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    byte[] content = pop();
                    if (null == content)
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    NetPackage pack = new NetPackage(content);
                    // In the fishing game secondary command 204 carries a time check. The server
                    // clock is updated before the packet reaches Manager and the heartbeat handler.
                    if (pack.GetSecCmd() == 204 && Demo.Common.Model.Game.GetOne().isPlayingBuyu())
                    {
                        CMDSTimeCheck uu = (CMDSTimeCheck)NetUtil.BytesToStruct(pack.GetContent(), 0, typeof(CMDSTimeCheck));
                        ServerTime.TimeSycn(uu);
                    }
                    // Manager receives the packet before the heartbeat handler sees it.
                    Manager.Add(pack);
                    heartPackage.Handle(pack);
                }
                catch (Exception e)
                {
                    // An exception while handling one packet is logged and the loop carries on
                    // with the next one, so receiving does not stop.
                    UnityEngine.Debug.LogError(e.ToString());
                    UnityEngine.Debug.LogError("e.GetType() " + e.GetType());
                }
            }
            UnityEngine.Debug.LogError("close socket");
            UnityEngine.Debug.LogError("tester*****************newThreadProcess");
            GlobalSocket.GetInstance(false).close();
            BaseRecvData.Clear();
            UnityEngine.Debug.LogError("RecvPool  break");
        }
    }
}
