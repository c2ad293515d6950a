/*
 * Passes DuoBao replies on to chouJiang. The prize config, Baijin prize config and rank replies
 * are decoded as lists of structs from offset 0. The reset pool, normal start and Baijin start
 * replies each decode a single ResultResponseLong. Both start replies go to the same
 * setDuoBaoResult call, so chouJiang receives a result through one path whichever draw was
 * started. Most of these handlers also write an info log, and some include the reply's reason
 * text.
 */
namespace Demo.Common.Controller {
	using Demo.Lib;
	using Demo.Common.Network;
	using Demo.Common.View;
	using System.Collections.Generic;
	
	using Demo.Common.Model;
	public class Handle_CMD_DUOBAO_PRIZECONFIG_REP : ProcAbs
	{
		public Handle_CMD_DUOBAO_PRIZECONFIG_REP () { }
		
		public override void Handle(NetPackage np)
		{
            List<DuoBaoDetailConfig> param = NetUtil.BytesToStructs<DuoBaoDetailConfig>(np.GetContent(), 0, typeof(DuoBaoDetailConfig));
            DebugLog.Info("收到夺宝配置");
            chouJiang.setDuoBaoDetailConfigs(param);
		}
	}

    public class Handle_CMD_DUOBAO_RESETPOOL_REP : ProcAbs
    {
        public Handle_CMD_DUOBAO_RESETPOOL_REP() { }

        public override void Handle(NetPackage np)
        {
            // Decodes a single struct, not a list. Its reason string is logged before the whole
            // result goes to the reset pool setter.
            ResultResponseLong param = (ResultResponseLong)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseLong));
            DebugLog.Info("收到拉取或主动重置夺宝奖池"+param.reason);
            chouJiang.setDuoBaoResetPoolConfigs(param);
        }
    }

    public class Handle_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP : ProcAbs
    {
        public Handle_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP() { }

        public override void Handle(NetPackage np)
        {
            List<DuoBaoBaijinDetailConfig> param = NetUtil.BytesToStructs<DuoBaoBaijinDetailConfig>(np.GetContent(), 0, typeof(DuoBaoBaijinDetailConfig));
            // The decoded Baijin list goes to setBaiJinDuoBaoResetPoolConfigs in one call, without
            // logging.
            chouJiang.setBaiJinDuoBaoResetPoolConfigs(param);
        }
    }

    public class Handle_CMD_DUOBAO_BAIJIN_START_REP : ProcAbs
    {
        public Handle_CMD_DUOBAO_BAIJIN_START_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponseLong param = (ResultResponseLong)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseLong));
            // Uses the same decode and setter as Handle_CMD_DUOBAO_START_REP below, but writes no
            // log line.
            chouJiang.setDuoBaoResult(param);
        }
    }
    public class Handle_CMD_DUOBAO_START_REP : ProcAbs
    {
        public Handle_CMD_DUOBAO_START_REP() { }

        public override void Handle(NetPackage np)
        {
            ResultResponseLong param = (ResultResponseLong)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(ResultResponseLong));
            DebugLog.Info("收到夺宝结果"+param.reason);
            chouJiang.setDuoBaoResult(param);
        }
    }

    public class Handle_CMD_DUOBAO_RANK_REP : ProcAbs
    {
        public Handle_CMD_DUOBAO_RANK_REP() { }

        public override void Handle(NetPackage np)
        {
            // Each decoded DuoBaoJifenRank becomes one entry of the list. The list is passed on in
            // the order it was read from the body.
            List<DuoBaoJifenRank> param = NetUtil.BytesToStructs<DuoBaoJifenRank>(np.GetContent(), 0, typeof(DuoBaoJifenRank));
            DebugLog.Info("收到积分排行");
            chouJiang.setDuoBaoJifenRanks(param);
        }
    }
}
