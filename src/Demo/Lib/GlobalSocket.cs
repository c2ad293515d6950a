using System;
using System.Net.Sockets;
using System.Threading;
using Demo.Common.Controller;

namespace Demo.Lib
{
    /// <summary>
    /// The TCP link to the game server at Define.serverIp (Define.hostName when no ip is set) and
    /// Define.serverPort. connect opens it without blocking the frame and runs the callback on
    /// the main thread once it is up; a reader thread feeds the bytes to RecvPool, whose own
    /// thread (started once) cuts them into packages for Manager. When the link drops without
    /// close() being called, or a connect fails, OnSocketClose reports it through
    /// NetworkException.OnNetworkClose on the main thread.
    /// </summary>
    public class GlobalSocket
    {
        public const int MAX_BUFFER_LENGTH = 64 * 1024;

        /// <summary>
        /// Set once the login succeeded; cleared when the link is reported closed.
        /// </summary>
        public static bool isNormalPlaying = false;

        private static GlobalSocket instance;
        private static readonly object instanceLock = new object();
        private static bool recvPoolStarted = false;

        private readonly object sendLock = new object();
        private TcpClient client;
        private NetworkStream stream;
        private volatile bool connected;
        private volatile bool connecting;
        private volatile bool closed;

        private GlobalSocket()
        {
        }

        /// <summary>
        /// The current link object (made on first use).
        /// </summary>
        public static GlobalSocket GetInstance()
        {
            return GetInstance(false);
        }

        /// <summary>
        /// renew true closes the current link and returns a fresh, unconnected object.
        /// </summary>
        public static GlobalSocket GetInstance(bool renew)
        {
            lock (instanceLock)
            {
                if (renew && instance != null)
                {
                    instance.close();
                    instance = null;
                }
                if (instance == null)
                {
                    instance = new GlobalSocket();
                }
                return instance;
            }
        }

        public bool isSocketConnect()
        {
            return connected && !closed && client != null && client.Connected;
        }

        /// <summary>
        /// Opens the link (unless it is up already) and then runs callback on the main thread.
        /// </summary>
        public void connect(Action callback)
        {
            if (isSocketConnect())
            {
                Manager.RunOnMainThread(callback);
                return;
            }
            if (connecting)
            {
                return;
            }
            string host = !string.IsNullOrEmpty(Define.serverIp) ? Define.serverIp : Define.hostName;
            int port = Define.serverPort;
            connecting = true;
            closed = false;
            Thread thread = new Thread(() => ConnectThread(host, port, callback));
            thread.IsBackground = true;
            thread.Start();
        }

        private void ConnectThread(string host, int port, Action callback)
        {
            TcpClient tcp = null;
            try
            {
                DebugLog.Info("connect " + host + ":" + port);
                tcp = new TcpClient();
                tcp.NoDelay = true;
                IAsyncResult ar = tcp.BeginConnect(host, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
                tcp.EndConnect(ar);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("connect failed " + host + ":" + port + " " + e.Message);
                connecting = false;
                if (tcp != null)
                {
                    tcp.Close();
                }
                if (!closed)
                {
                    OnSocketClose();
                }
                return;
            }
            if (closed)
            {
                // close() was called while connecting
                tcp.Close();
                connecting = false;
                return;
            }
            BaseRecvData.Clear();
            client = tcp;
            stream = tcp.GetStream();
            connected = true;
            connecting = false;
            StartRecvPool();
            Thread reader = new Thread(() => ReadLoop(tcp, stream));
            reader.IsBackground = true;
            reader.Start();
            Manager.RunOnMainThread(callback);
        }

        private static void StartRecvPool()
        {
            lock (instanceLock)
            {
                if (recvPoolStarted)
                {
                    return;
                }
                recvPoolStarted = true;
            }
            RecvPool.process();
        }

        private void ReadLoop(TcpClient tcp, NetworkStream ns)
        {
            byte[] buffer = new byte[MAX_BUFFER_LENGTH];
            try
            {
                while (true)
                {
                    int n = ns.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                    {
                        break;
                    }
                    RecvPool.push(buffer, n);
                }
            }
            catch (Exception e)
            {
                if (!closed)
                {
                    UnityEngine.Debug.LogError("socket read " + e.Message);
                }
            }
            // Only a drop of the link this object still owns is reported; close() is silent.
            if (!closed && client == tcp)
            {
                connected = false;
                OnSocketClose();
            }
        }

        /// <summary>
        /// Writes one whole package; false when the link is not up or the write fails.
        /// </summary>
        public bool sendBytes(byte[] bytes)
        {
            if (bytes == null || !isSocketConnect())
            {
                return false;
            }
            try
            {
                lock (sendLock)
                {
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                }
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("socket send " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Closes the link on purpose: nothing is reported.
        /// </summary>
        public void close()
        {
            closed = true;
            connected = false;
            TcpClient tcp = client;
            client = null;
            stream = null;
            if (tcp != null)
            {
                try
                {
                    tcp.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The link is gone (a drop, a failed connect, or the heartbeat timed out): closes it and
        /// runs NetworkException.OnNetworkClose on the main thread.
        /// </summary>
        public static void OnSocketClose()
        {
            GlobalSocket current;
            lock (instanceLock)
            {
                current = instance;
            }
            if (current != null)
            {
                current.close();
            }
            isNormalPlaying = false;
            Manager.RunOnMainThread(NetworkException.OnNetworkClose);
        }
    }
}
