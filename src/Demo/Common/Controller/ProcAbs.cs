/*
 * Base class for single-packet handlers and for per-game dispatchers. Each subclass implements
 * Handle for its packet, and a subclass can also carry a first-level command id and a ProcMap from
 * uint codes to ProcFunction callbacks. The two static helpers ask Model.Game which game is being
 * played, testing the games in a fixed order. One initializes the matching Proc singleton and the
 * other returns it.
 */
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;
using Demo.LongGong.Controller;
using Demo.Buyu.Controller;
using Demo.NiuNiu.Controller;
using Demo.NiuZai.Controller;
using Demo.ShuiHuZhuan.Controller;
using SPG = Demo.ForestBall.Controller;
using Demo.PaTa.Controller;

/// <summary>
/// This callback type fills ProcMap. It is declared outside the namespace, so it lives in the
/// global namespace.
/// </summary>
public delegate void ProcFunction(NetPackage np);
namespace Demo.Common.Controller
{
    public abstract class ProcAbs
    {
        public abstract void Handle(NetPackage np);
        /// <summary>
        /// firstCmd keeps its default value until SetFirstCmd assigns it.
        /// </summary>
        protected Message_First_CMD firstCmd;
        /// <summary>
        /// Each instance gets its own empty map. Nothing in this class fills or reads it, so the
        /// meaning of its keys is set by subclasses.
        /// </summary>
        public Dictionary<uint, ProcFunction> ProcMap = new Dictionary<uint, ProcFunction>();

        protected ProcAbs()
        {

        }

        public void SetFirstCmd(Message_First_CMD cmd)
        {
            this.firstCmd = cmd;
        }

        public Message_First_CMD GetFirstCmd()
        {
            return this.firstCmd;
        }

        /// <summary>
        /// The checks stop at the first match. If two isPlaying tests were true, only the earlier
        /// game would be initialized, and if none is true, nothing is initialized.
        /// </summary>
        public static void InitGameProc()
        {
            if (Model.Game.GetOne().isPlayingBuyu())
            {
                Demo.Buyu.Controller.Proc.GetOne().Init();
            }
            else if (Model.Game.GetOne().isPlayingNiuNiu())
            {
                Demo.NiuNiu.Controller.Proc.GetOne().Init();
            }
            else if (Model.Game.GetOne().isPlayingNiuZai())
            {
                Demo.NiuZai.Controller.Proc.GetOne().Init();
            }
            else if (Model.Game.GetOne().isPlayingSHZ())
            {
                Demo.ShuiHuZhuan.Controller.Proc.GetOne().Init();
            }
            else if (Model.Game.GetOne().isPlayingLongGong())
            {
                Demo.LongGong.Controller.Proc.GetOne().Init();
            }
            else if (Model.Game.GetOne().isPlayingForestBall())
            {
                Demo.ForestBall.Controller.Proc.GetOne().Init();
            }
            else if (Model.Game.GetOne().isPlayingPaTa())
            {
                PaTa.Controller.Proc.GetOne().Init();
            }
        }

        /// <summary>
        /// The checks run in the same order as in InitGameProc, so this returns the object that
        /// method initializes for the current game.
        /// </summary>
        public static ProcAbs GetGameProcObj()
        {
            if (Model.Game.GetOne().isPlayingBuyu())
            {
                return Demo.Buyu.Controller.Proc.GetOne();
            }
            else if (Model.Game.GetOne().isPlayingNiuNiu())
            {
                return Demo.NiuNiu.Controller.Proc.GetOne();
            }
            else if (Model.Game.GetOne().isPlayingNiuZai())
            {
                return Demo.NiuZai.Controller.Proc.GetOne();
            }
            else if (Model.Game.GetOne().isPlayingSHZ())
            {
                return Demo.ShuiHuZhuan.Controller.Proc.GetOne();
            }
            else if (Model.Game.GetOne().isPlayingLongGong())
            {
                return Demo.LongGong.Controller.Proc.GetOne();
            }
            else if (Model.Game.GetOne().isPlayingForestBall())
            {
                return Demo.ForestBall.Controller.Proc.GetOne();
            }
            else if (Model.Game.GetOne().isPlayingPaTa())
            {
                return Demo.PaTa.Controller.Proc.GetOne();
            }
            // Returns null when no listed game is being played, so callers must check the result
            // before using it.
            return null;
        }

    }
}
