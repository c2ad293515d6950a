using System;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Lib
{
    /// <summary>
    /// Hands the packages read by the receive thread to the main thread. Add queues a package
    /// (any thread); Process (Main.Update, every frame) runs each one through Factory, which also
    /// routes the current game's packages to its Proc, and records the reply for the login
    /// check (DragonBall_Old). While a scene loads (SetCanAddMessage(false)) packages are held,
    /// not dropped, and run in order once it is set back to true.
    /// Actions queued with RunOnMainThread (socket events) run at the start of Process.
    /// </summary>
    public class Manager
    {
        private static readonly Queue<NetPackage> packages = new Queue<NetPackage>();
        private static readonly Queue<Action> mainThreadActions = new Queue<Action>();
        private static bool canAddMessage = true;

        /// <summary>
        /// Queues one received package (called from the receive thread).
        /// </summary>
        public static void Add(NetPackage np)
        {
            if (np == null)
            {
                return;
            }
            lock (packages)
            {
                packages.Enqueue(np);
            }
        }

        /// <summary>
        /// false holds the queued packages (scene loading), true lets Process run them again.
        /// </summary>
        public static void SetCanAddMessage(bool canAdd)
        {
            canAddMessage = canAdd;
        }

        /// <summary>
        /// Runs action in the next Process call, on the main thread.
        /// </summary>
        public static void RunOnMainThread(Action action)
        {
            if (action == null)
            {
                return;
            }
            lock (mainThreadActions)
            {
                mainThreadActions.Enqueue(action);
            }
        }

        /// <summary>
        /// Main thread, once a frame: the queued socket events, then every queued package in
        /// order (unless held). A handler that throws is logged and the next package still runs.
        /// </summary>
        public static void Process()
        {
            while (true)
            {
                Action action = null;
                lock (mainThreadActions)
                {
                    if (mainThreadActions.Count > 0)
                    {
                        action = mainThreadActions.Dequeue();
                    }
                }
                if (action == null)
                {
                    break;
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e.ToString());
                }
            }

            while (canAddMessage)
            {
                NetPackage np = null;
                lock (packages)
                {
                    if (packages.Count > 0)
                    {
                        np = packages.Dequeue();
                    }
                }
                if (np == null)
                {
                    break;
                }
                Dispatch(np);
            }
        }

        /// <summary>
        /// One package: its handler from Factory (null for link-level and unknown codes), then
        /// the login-reply record.
        /// </summary>
        public static void Dispatch(NetPackage np)
        {
            try
            {
                ProcAbs proc = Factory.GetProcObjectByCmd(np);
                if (proc != null)
                {
                    proc.SetFirstCmd((Message_First_CMD)np.GetCmd());
                    proc.Handle(np);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("handle " + np.GetCmd() + "/" + np.GetSecCmd() + " : " + e);
            }
            try
            {
                DragonBall_Old.setBall((Message_First_CMD)np.GetCmd());
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Drops the queued packages (a new connection starts clean).
        /// </summary>
        public static void Clear()
        {
            lock (packages)
            {
                packages.Clear();
            }
        }
    }
}
