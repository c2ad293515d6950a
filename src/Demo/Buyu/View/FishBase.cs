/*
 * Runs one fish in the underwater fishing scene and keeps the static registries of all live fish.
 * Create either takes a pooled instance of the fish type or loads and instantiates its prefab.
 * SetFishInfo then resets per-spawn state, and Start lines the server path up with server time and
 * moves the fish along it with a LeanTween spline; Unity runs Start for a new object, and Create
 * calls it directly for a reused one. While the fish is alive, Update keeps it filed in the
 * screen-region maps and counts frozen time, which GetFishCalcPos, GetFishCalcRotation and
 * GetFishFuturePos subtract so their answers match the paused tween. A catch runs FishDead,
 * LateFishDead, Kill, Dead and lateDead and ends in GoToPool, while the coin, reward and drop
 * visuals run later from a static coroutine that reads a record saved in fishDeadDataMap under the
 * fish id.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Demo.Buyu.Network;
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Buyu.View;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Buyu.View
{
    public class FishBase : MonoBehaviour
    {
        /// <summary>
        /// Missile kill multiplier set by SetDanTouDead. A value above 1 on a missile kill turns
        /// off the score panel in LateFishDead and shows DaoDanFanBei in late_late_late instead.
        /// </summary>
        protected int dantouMulti = 1;

        /// <summary>
        /// Uniform local scale that Start gives every fish, so a prefab is authored at scale 1 and
        /// shown 15 times larger.
        /// </summary>
        public static int FishScale = 15;
        public static uint lastCallFishUserId = 0;
        public GameObject spriteShadow;

        /// <summary>
        /// Lock effect that Update switches on while the local player has a missile ready or is in
        /// lock mode with no target chosen.
        /// </summary>
        public GameObject fxLock;
        /// <summary>
        /// Last state given to fxLock, so that Update calls SetActive only when the state changes
        /// and not every frame.
        /// </summary>
        private bool isFxLockShow = false;

        /// <summary>
        /// Parallel to mainModels by index: OnAttacked swaps in entry i and recoverNormal swaps
        /// back. When there is one model whose renderer has several materials, each whole array is
        /// assigned to it instead.
        /// </summary>
        public Material[] materialAttackeds;
        public Material[] materialNormals;
        public GameObject[] mainModels;

        /// <summary>
        /// Length of the death clip in frames. Start turns it into seconds at 30 frames per second
        /// times 0.8, so 45 frames gives 1.2 seconds.
        /// </summary>
        public int deadAnimateFrame = 0;

        public Animation m_animation;

        /// <summary>
        /// Regions the fish overlapped at the last CalcQuYu run. The next run compares against this
        /// list to remove the fish id from regions it has left.
        /// </summary>
        [NonSerialized]
        public List<QuYuScreen> m_curQuYu = new List<QuYuScreen>();

        public GameObject rendererObj;
        protected float currentScale = 0.1f;
        [NonSerialized]
        public int id;
        /// <summary>
        /// Raw server path points. Start builds pathPos_offset and rotationList from them, starting
        /// at offsetStart and not at index 0.
        /// </summary>
        protected List<FishPathPoint> pathPoint;
        /// <summary>
        /// Added to every path point before the screen transform; Create forces it to (20, 50) for
        /// type 405.
        /// </summary>
        protected Vector3 offset;
        /// <summary>
        /// Server tick at which the path counts as started. Start rewrites it so that index 0 of
        /// the cut path list lines up with the current time.
        /// </summary>
        protected long sendTime;
        /// <summary>
        /// Seconds before the fish begins to move. Start reduces it to whatever remains after the
        /// time already spent since sendTime.
        /// </summary>
        protected float delay;
        protected float serverDelay;

        /// <summary>
        /// One screen position per 0.065 second step of the tween, built by Start. rotationList
        /// holds the matching rotation at the same index.
        /// </summary>
        protected List<Vector3> pathPos_offset;
		protected List<float> rotationList;

        /// <summary>
        /// While true, Update grows freezeDelay and animate ignores all requests.
        /// </summary>
        protected bool freezeState;
        /// <summary>
        /// Ticks of frozen time that the server-time lookups subtract. It keeps its last value
        /// after unfreezing and is reset only by SetFishInfo.
        /// </summary>
        protected long freezeDelay;
        protected long freezeStart; //冰冻起始时间
        protected bool isZhaDanDead; //是否炸弹杀死
        protected bool isDianManDead; //是否电鳗杀死
        protected bool isDanTouDead;  //是否导弹杀死
        protected long dantouDeadGold;  //导弹杀死的金币数

        [NonSerialized]
        public int fishType = 0; //鱼类型
        [NonSerialized]
        public int fishPathType = 0; //捕到鱼的轨迹类型
        [NonSerialized]
        public int fishPathId = 0; //轨迹的id（是由哪个转盘产生的）
        /// <summary>
        /// Start overwrites this with GetFishLayer. Each unit pushes the whole path 300 further
        /// along z, and getFishPosZ takes that back out.
        /// </summary>
        public int layer = 0; //鱼默认层级
        /// <summary>
        /// Collision size in screen units before depth scaling. CalcQuYu uses it as it is, while
        /// getFishWidth and getFishHeight scale it by depth.
        /// </summary>
        protected int fishWidth = -1;
        protected int fishHeight = -1;
        /// <summary>
        /// Seconds lateDead and late_late_late wait for the death clip to play; Start derives it
        /// from deadAnimateFrame.
        /// </summary>
        protected float deadAnimateTime = 1.0f;

        const int layerZ = 300; //z值 每层 差值
        /// <summary>
        /// Serves both as the top layer, for type 109, and as the largest number of pooled
        /// instances GoToPool keeps for one fish type.
        /// </summary>
        private const int maxLayer = 30;
        /// <summary>
        /// Handle of the path tween. MoreSpeed changes its duration, and GoToPool cancels it and
        /// sets it to null before recycling.
        /// </summary>
        private LTDescr leanTweenDescr;

        [NonSerialized]
        public int fishItem;
        /// <summary>
        /// Seconds LateFishDead waits before Kill. AddDeadDelayTime adds to it and SetFishInfo
        /// resets it for each spawn.
        /// </summary>
        protected float DeadDelay = 0;
        /// <summary>
        /// The model child whose local pose Awake records and Start restores, so a reused fish
        /// starts from the prefab pose and not from where its last animation left it.
        /// </summary>
        public Transform fishModelObj;
        private Vector3 fishModelObjP;
        private Vector3 fishModelObjR;
        private Vector3 fishModelObjS;

        /// <summary>
        /// Scratch lists that CalcQuYu clears and refills every frame, so region tracking does not
        /// allocate a new list each time.
        /// </summary>
        private List<QuYuScreen> need_del_tem = new List<QuYuScreen>();
        private List<QuYuScreen> need_add_tem = new List<QuYuScreen>();

        /// <summary>
        /// Screen layout of 1920 by 1080, cut into a 4 by 2 grid of cells 480 wide and 540 high.
        /// </summary>
        private const int half_screen_w = 960;
        private const int quarter_screen_w = 480;
        private const int half_screen_h = 540;

        /// <summary>
        /// Scratch values for CalcQuYu: the fish position, the fish rectangle placed at that
        /// position, and the full screen rectangle used for the on-screen test.
        /// </summary>
        private Vector3 m_forcalc;
        private Rect tem_pos = new Rect();
        private Rect Screen_rt = new Rect(0,0,1920,1080);
        /// <summary>
        /// Cell rectangles by region index. Index 0 is a dummy, indices 1 to 4 are the row with y
        /// from 0 to 540 from left to right, and indices 5 to 8 are the row with y from 540 to
        /// 1080.
        /// </summary>
        private static Rect[] m_QuYuIndex = new Rect[]
        {
            new Rect(-1,-1,0,0),
            new Rect(0,0,quarter_screen_w,half_screen_h),
            new Rect(quarter_screen_w,0,quarter_screen_w,half_screen_h),
            new Rect(half_screen_w, 0, quarter_screen_w, half_screen_h),
            new Rect(half_screen_w+quarter_screen_w, 0, quarter_screen_w, half_screen_h),

            new Rect(0,half_screen_h,quarter_screen_w,half_screen_h),
            new Rect(quarter_screen_w,half_screen_h,quarter_screen_w,half_screen_h),
            new Rect(half_screen_w,half_screen_h,quarter_screen_w,half_screen_h),
            new Rect(half_screen_w+quarter_screen_w,half_screen_h,quarter_screen_w,half_screen_h)
        };
        /// <summary>
        /// Set by Kill so that Update stops region tracking. Create clears it on a pooled fish and
        /// checks it after Start to see whether the spawn was dropped.
        /// </summary>
        public bool m_dead = false;
		/// <summary>
		/// Inactive instances kept for reuse, per fish type. Create takes entry 0 and recycleToPool
		/// appends, so the oldest returned fish is reused first.
		/// </summary>
		public static Dictionary<int, List<FishBase>> fishPool = new Dictionary<int, List<FishBase>>();
		/// <summary>
		/// Live fish by server id, holding only ids other than -1. fishMapList holds the same ids
		/// in spawn order, and GetFishByPos and FreezeAllFishes scan in that order and index
		/// fishMap directly, so the two must hold the same ids.
		/// </summary>
		public static Dictionary<int, FishBase> fishMap = new Dictionary<int, FishBase>();
		public static List<int> fishMapList = new List<int>();
		/// <summary>
		/// One map of fish id to fish per QuYuScreen value, indexed by casting that enum. CalcQuYu
		/// fills them, and RemoveMapList and ClearFishMapList empty them.
		/// </summary>
		public static Dictionary<int,FishBase>[] g_fishQuYuMap = new Dictionary<int, FishBase>[]
        {
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
            new Dictionary<int, FishBase>(),
        };
        /// <summary>
        /// Prefab name per fish type for ResManager. Create also uses it as the list of allowed
        /// types and rejects any type not found here. Fish_jinxiaojixie loads the same prefab as
        /// Fish_xiaojixie.
        /// </summary>
        public static Dictionary<FishType, string> FishTypeMap = new Dictionary<FishType, string>()
        {
            {FishType.Fish_XiaoHuangYu, "Fish_XiaoHuangYu"},
            {FishType.Fish_XiaoZiYu, "Fish_XiaoZiYu"},
            {FishType.Fish_XiaoLvYu, "Fish_XiaoLvYu"},
            {FishType.Fish_XiaoHongYu, "Fish_XiaoHongYu"},
            {FishType.Fish_XiaoChouYu, "Fish_XiaoChouYu"},
            {FishType.Fish_XiaoCaoYu, "Fish_XiaoCaoYu"},
            {FishType.Fish_JinYu, "Fish_JinYu"},
            {FishType.Fish_HeTun, "Fish_HeTun"},
            {FishType.Fish_DengLongYu, "Fish_DengLongYu"},
            {FishType.Fish_HaiGui, "Fish_HaiGui"},
            {FishType.Fish_HaiTun, "Fish_HaiTun"},
            {FishType.Fish_JianYu, "Fish_JianYu"},
            {FishType.Fish_BianFuYu, "Fish_BianFuYu"},
            {FishType.Fish_BeiKe, "Fish_BeiKe"},
            {FishType.Fish_DianMan, "Fish_DianMan"},
            {FishType.Fish_XiaoHuangYu_Teshu, "Fish_XiaoHuangYu_Teshu"},
            {FishType.Fish_XiaoZiYu_Teshu, "Fish_XiaoZiYu_Teshu"},
            {FishType.Fish_XiaoLvYu_Teshu, "Fish_XiaoLvYu_Teshu"},
            {FishType.Fish_XiaoHongYu_Teshu, "Fish_XiaoHongYu_Teshu"},
            {FishType.Fish_ShaYuHuang, "Fish_ShaYuHuang"},
            {FishType.Fish_ShaYu, "Fish_ShaYu"},
            {FishType.Fish_MeiRenYu, "Fish_MeiRenYu"},
            {FishType.Fish_HaiMa, "Fish_HaiMa"},
            {FishType.Fish_JinGui, "Fish_JinGui"},
            {FishType.Fish_BaoXiang, "Fish_BaoXiang"},
            {FishType.Fish_ShuiMuJin, "Fish_ShuiMuJin"},
            {FishType.Fish_Hou, "Fish_Hou"},
            {FishType.Fish_WuZei, "Fish_WuZei"},
            {FishType.Fish_PangXie, "Fish_PangXie"},
            {FishType.Fish_ShiRenYu, "Fish_ShiRenYu"},
            {FishType.Fish_JixieBoss, "Fish_JixieBoss"},
            {FishType.Fish_BingLong, "Fish_BingLong"},
            {FishType.Fish_AnYeZhuZai, "Fish_AnYeZhuZai"},
            {FishType.Fish_HuDieYu, "Fish_HuDieYu"},
            {FishType.Fish_ChuiTouSha, "Fish_ChuiTouSha"},
            {FishType.Fish_BianFuYuJin, "Fish_BianFuYuJin"},
            {FishType.Fish_xiaojixie, "Fish_xiaojixie"},
            {FishType.Fish_jinxiaojixie, "Fish_xiaojixie"},
            {FishType.Fish_ChuiTouShaJin, "Fish_ChuiTouShaJin"},
            {FishType.Fish_ZhangYu, "Fish_zhangyu"},
            {FishType.Fish_BianFuYuJin_Zhao, "Fish_BianFuYuJin_Zhao"},
            {FishType.Fish_HaiMa_Zhao, "Fish_HaiMa_Zhao"},
            {FishType.Fish_ShuiMuJin_Zhao, "Fish_ShuiMuJin_Zhao"},
            {FishType.Fish_ChuiTouShaJin_Zhao, "Fish_ChuiTouShaJin_Zhao"},
            {FishType.Fish_ShaYuHuang_Zhao, "Fish_ShaYuHuang_Zhao"},
            {FishType.Fish_MeiRenYu_Zhao, "Fish_MeiRenYu_Zhao"},
            {FishType.Fish_JinChan, "Fish_jinchan"},
            {FishType.Fish_CaiShen, "Fish_caishen"},
            {FishType.Fish_JuBaoPen, "Fish_jubaopen"},
            {FishType.Fish_QianTing, "Fish_qianting"},
            {FishType.Fish_JinChan_Zhao, "Fish_jinchan_Zhao"},
            {FishType.Fish_HeTunJin, "Fish_HeTunJin"},
            {FishType.Fish_HeTunJin_Zhao, "Fish_HeTunJin_Zhao"},
            {FishType.Fish_ZiJinHuLu, "Fish_ZiJinHuLu"},
            {FishType.Fish_ZiJinHuLu_Zhao, "Fish_ZiJinHuLu_Zhao"},
            {FishType.Fish_DengLongYuJin, "Fish_DengLongYuJin"},
            {FishType.Fish_DengLongYuJin_Zhao, "Fish_DengLongYuJin_Zhao"},
            {FishType.Fish_JianYuJin, "Fish_JianYuJin"},
            {FishType.Fish_JianYuJin_Zhao, "Fish_JianYuJin_Zhao"},
            {FishType.Fish_ShenXianYu, "Fish_ShenXianYu"},
            {FishType.Fish_ShenXianYu_Zhao, "Fish_ShenXianYu_Zhao"},
            {FishType.Fish_HongBao, "Fish_HongBao"}
        };

        /// <summary>
        /// Display names shown in the score and item panels. ZhuanPan looks names up with the
        /// dictionary indexer, so a type missing here throws there.
        /// </summary>
        public static Dictionary<FishType, string> FishNameMap = new Dictionary<FishType, string>()
        {
            {FishType.Fish_XiaoHuangYu, "小黄鱼"},
            {FishType.Fish_XiaoZiYu, "小紫鱼"},
            {FishType.Fish_XiaoLvYu, "小绿鱼"},
            {FishType.Fish_XiaoHongYu, "小红鱼"},
            {FishType.Fish_XiaoChouYu, "亲嘴鱼"},
            {FishType.Fish_XiaoCaoYu, "小草鱼"},
            {FishType.Fish_JinYu, "长嘴鱼"},
            {FishType.Fish_HeTun, "河豚"},
            {FishType.Fish_DengLongYu, "灯笼鱼"},
            {FishType.Fish_HaiGui, "海龟"},
            {FishType.Fish_HaiTun, "海豚"},
            {FishType.Fish_JianYu, "剑鱼"},
            {FishType.Fish_BianFuYu, "蝙蝠鱼"},
            {FishType.Fish_BeiKe, "贝壳"},
            {FishType.Fish_BaoXiang, "宝箱"},
            {FishType.Fish_DianMan, "电鳗"},
            {FishType.Fish_XiaoHuangYu_Teshu, "小黄鱼"},
            {FishType.Fish_XiaoZiYu_Teshu, "小紫鱼"},
            {FishType.Fish_XiaoLvYu_Teshu, "小绿鱼"},
            {FishType.Fish_XiaoHongYu_Teshu, "小红鱼"},
            {FishType.Fish_JinGui, "金龟"},
            {FishType.Fish_ShaYuHuang, "奖金鲨鱼"},
            {FishType.Fish_ShaYu, "鲨鱼"},
            {FishType.Fish_MeiRenYu, "奖金美人鱼"},
            {FishType.Fish_HaiMa, "海马"},
            {FishType.Fish_ShuiMuJin, "奖金水母"},
            {FishType.Fish_Hou, "鲎"},
            {FishType.Fish_WuZei, "乌贼"},
            {FishType.Fish_PangXie,   "螃蟹"},
            {FishType.Fish_ShiRenYu, "赤焰龙"},
            {FishType.Fish_BingLong, "寒冰龙"},
            {FishType.Fish_AnYeZhuZai, "暗夜魔龙"},
            {FishType.Fish_ZhangYu, "章鱼"},
            {FishType.Fish_HuDieYu, "蝴蝶鱼"},
            {FishType.Fish_ChuiTouSha, "锤头鲨"},
            {FishType.Fish_JixieBoss, "深渊机甲兽"},
            {FishType.Fish_xiaojixie, "机甲兽"},
            {FishType.Fish_jinxiaojixie, "奖金机甲兽"},
            {FishType.Fish_BianFuYuJin, "奖金蝙蝠鱼"},
            {FishType.Fish_JinChan, "金蟾"},
            {FishType.Fish_ChuiTouShaJin, "奖金锤头鲨"},
            {FishType.Fish_BianFuYuJin_Zhao,  "奖金蝙蝠鱼"},
            {FishType.Fish_ShuiMuJin_Zhao, "奖金水母"},  
            {FishType.Fish_ChuiTouShaJin_Zhao,  "奖金锤头鲨"},            
            {FishType.Fish_ShaYuHuang_Zhao, "奖金鲨鱼"},            
            {FishType.Fish_MeiRenYu_Zhao, "奖金美人鱼"},  
            {FishType.Fish_QianTing,  "潜艇"},     
            {FishType.Fish_CaiShen, "财神"},     
            {FishType.Fish_JuBaoPen, "聚宝盆"},    
            {FishType.Fish_JinChan_Zhao, "金蟾"},  
            {FishType.Fish_HaiMa_Zhao,  "海马"},   
            {FishType.Fish_HeTunJin, "奖金河豚"},    
            {FishType.Fish_HeTunJin_Zhao, "奖金河豚"},  
            {FishType.Fish_ZiJinHuLu, "紫金葫芦"},    
            {FishType.Fish_ZiJinHuLu_Zhao, "紫金葫芦"},  
            {FishType.Fish_DengLongYuJin, "奖金灯笼鱼"},    
            {FishType.Fish_DengLongYuJin_Zhao, "奖金灯笼鱼"},  
            {FishType.Fish_JianYuJin, "奖金剑鱼"},    
            {FishType.Fish_JianYuJin_Zhao, "奖金剑鱼"},  
            {FishType.Fish_ShenXianYu, "神仙鱼"},    
            {FishType.Fish_ShenXianYu_Zhao, "神仙鱼"},  
            {FishType.Fish_HongBao, "红包"}
        };

        public static Dictionary<FishType, string> FishImg = new Dictionary<FishType, string>()
        {
            {FishType.Fish_XiaoHuangYu, "xiaohuangyu"},
            {FishType.Fish_XiaoZiYu, "xiaoziyu"},
            {FishType.Fish_XiaoLvYu, "xiaolvyu"},
            {FishType.Fish_XiaoHongYu, "xiaohongyu2"},
            {FishType.Fish_XiaoChouYu, "xiaochouyu"},
            {FishType.Fish_XiaoCaoYu, "xiaocaoyu"},
            {FishType.Fish_JinYu, "jinyu"},
            {FishType.Fish_HeTun, "hetun"},
            {FishType.Fish_DengLongYu, "denglongyu"},
            {FishType.Fish_HaiGui, "renzhegui"},
            {FishType.Fish_HaiTun, "haitun"},
            {FishType.Fish_JianYu, "qiangyu"},
            {FishType.Fish_BianFuYu, "bianfuyu"},
            {FishType.Fish_BeiKe, "zhenzhu"},
            {FishType.Fish_DianMan, "dianman"},
            {FishType.Fish_XiaoHuangYu_Teshu, "xiaohuangyu"},
            {FishType.Fish_XiaoZiYu_Teshu, "xiaoziyu"},
            {FishType.Fish_XiaoLvYu_Teshu, "xiaolvyu"},
            {FishType.Fish_XiaoHongYu_Teshu, "xiaohongyu2"},
            {FishType.Fish_ShaYuHuang, "jinshayu"},
            {FishType.Fish_ShaYu, "shayu"},
            {FishType.Fish_MeiRenYu, "meirenyv"},
            {FishType.Fish_HaiMa, "haima"},
            {FishType.Fish_JinGui, "jingui"},
            {FishType.Fish_ShuiMuJin, "jinshuimu"},
            {FishType.Fish_Hou, "jingyv"},
            {FishType.Fish_ShenXianYu, "shenxianyu"},
            {FishType.Fish_WuZei, "wuzei"},
            {FishType.Fish_PangXie,   "pangxie"},
            {FishType.Fish_ShiRenYu, "huolong"},
            {FishType.Fish_BingLong, "binglong"},
            {FishType.Fish_ZhangYu, "zhangyu"},
            {FishType.Fish_HuDieYu, "hdy"},
            {FishType.Fish_ChuiTouSha, "chuitousha"},
            {FishType.Fish_JixieBoss, "jijiashou"},
            {FishType.Fish_xiaojixie, "xiaojixieyu"},
            {FishType.Fish_jinxiaojixie, "jinxiaojixieyu"},
            {FishType.Fish_BianFuYuJin, "jinbianfuyu"},
            {FishType.Fish_ChuiTouShaJin, "jinchuitousha"},
            {FishType.Fish_BianFuYuJin_Zhao,  "jinbianfuyu"},
            {FishType.Fish_ShuiMuJin_Zhao, "jinshuimu"},  
            {FishType.Fish_ChuiTouShaJin_Zhao,  "jinchuitousha"},            
            {FishType.Fish_ShaYuHuang_Zhao, "jinshayu"},            
            {FishType.Fish_MeiRenYu_Zhao, "meirenyv"},  
            {FishType.Fish_QianTing,  "qianting"},     
            {FishType.Fish_CaiShen, "caishen"},     
            {FishType.Fish_JuBaoPen, "jubaopen"},    
            {FishType.Fish_JinChan, "hama"},    
            {FishType.Fish_JinChan_Zhao, "hama"},  
            {FishType.Fish_BaoXiang, "baoxiang"},
            {FishType.Fish_HongBao, "hongbao"},
            {FishType.Fish_AnYeZhuZai, "anyemolong"}
        };

        /// <summary>
        /// Death records keyed by fish id. They bridge LateFishDead and the static late_late_late,
        /// because by then the fish object may have been pooled, reused or destroyed.
        /// </summary>
        private static Dictionary<int, FishDeadData> fishDeadDataMap = new Dictionary<int, FishDeadData>();
        private long mainFishTotalGold;

        /// <summary>
        /// Everything the delayed reward visuals need, copied when the fish dies so later changes
        /// to the fish fields cannot affect it.
        /// </summary>
        private struct FishDeadData
        {
            public Demo.Buyu.Network.CatchFish fishInfo;
            public uint userId;
            public long scoreNum;
            public Pao pao;
            public long mainFishTotalGold;
            public Dictionary<int, int> dropsItemNum;
            public Vector3 deadPos;
            public bool isZhaDanDead;
            public bool isDianManDead;
            public bool isDanTouDead;
            public int DanTouDeadMulti;
        }

        //卡顿的时候，创建这些东西会出bug
        void Awake()
        {
            // Awake runs once per instance, so the recorded pose is the prefab pose even when the
            // object is reused many times.
            if (fishModelObj != null)
            {
                fishModelObjP = fishModelObj.localPosition;
                fishModelObjR = fishModelObj.localEulerAngles;
                fishModelObjS = fishModelObj.localScale;
            }
        }

        /// <summary>
        /// Hook for subclasses. Start calls it after restoring the model pose and before building
        /// the path, on every spawn whether new or reused.
        /// </summary>
        protected virtual void _init()
        {
        }

        void Start()
        {
            if (fxLock != null)
            {
                fxLock.SetActive(false);
            }
            if (spriteShadow != null)
            {
                spriteShadow.SetActive(true);
            }
			// Recomputed on every spawn from the serialized frame count.
			deadAnimateTime = deadAnimateFrame / 30f * 0.8f;
            // Falls back to the Animation on the child named Fish. If that child is missing, Find
            // returns null and the GetComponent call throws.
            if (m_animation == null)
            {
				m_animation = transform.Find("Fish").GetComponent<Animation>();
            }
            if (fishModelObj != null)
            {
                fishModelObj.localPosition = fishModelObjP;
                fishModelObj.localEulerAngles = fishModelObjR;
                fishModelObj.localScale = fishModelObjS;
            }

            _init();
            // tt is the number of ticks since sendTime and tt1 is the spawn delay in ticks; the
            // conversions here use 10,000,000 ticks per second.
            long tt = ServerTime.GetOne().GetServerTimeTick() - sendTime;
            long tt1 = (long)(delay * 10000000);
            // Splits elapsed time into lateness and remaining delay. For example, 1.5 s elapsed
            // with a 0.2 s delay gives a lateness of 1.3 s and no delay, so offsetStart is 20 and
            // the fish joins its path 20 points in. With 0.1 s elapsed, the delay left is 0.1 s
            // and the path starts at point 0.
            if (tt > tt1)
            {
                tt = tt - tt1;
                tt1 = 0;
            }
            else
            {
                tt1 = tt1 - tt;
                tt = 0;
            }
            delay = (float)(tt1 / 10000000.0);
            //计算延时，矫正鱼的轨迹
			int offsetStart = (int)(tt / 10000000.0 / 0.065f);
			// GetFishCalcPos counts from index 0 of the cut list below, so the time base moves to its first point.
			sendTime = ServerTime.GetOne().GetServerTimeTick() - tt + (long)(offsetStart * 0.065f * 10000000);
			// Must run before the loop, because the layer sets the z of every point.
			layer = GetFishLayer();
            
			// Skips the points the fish should already have passed. Lists come fresh from
			// SetFishInfo, so points from an earlier spawn never remain.
			for (int i = offsetStart; i < pathPoint.Count; i++)
            {
                Vector3 tem = new Vector3(0, 0, layer * layerZ);

                Vector3 newPosition = new Vector3();

                FishPathPoint fpp = pathPoint[i];
                // Adds the spawn offset and the layer depth before the screen transform, so fish
                // on different layers never share a z plane.
                Vector3 start = new Vector3(fpp.pos.x, fpp.pos.y, fpp.pos.z) + offset + tem;

                //产生位置偏移量
                newPosition = PositionUtil.PositionTransform(start);

                pathPos_offset.Add(newPosition);
				rotationList.Add(pathPoint[i].rotation);
            }
            // The spline tween needs at least four points, so a fish that arrives too late to keep
            // four is killed right away rather than tweened.
            if (pathPos_offset.Count < 4)
            {
                Kill();
                return;
            }

            // Type 403 is tilted by 10 degrees about z: positive when its path runs from left to
            // right, negative otherwise.
            if (fishType == 403)
            {
                int b = 0;
                if (fishType == 403)
                {
                    b = 10;
                }
                Transform f = gameObject.transform.Find("Fish");
                if (pathPos_offset[0].x < pathPos_offset[pathPos_offset.Count - 1].x)
                {
                    f.localEulerAngles = new Vector3(0, 0, b);
                }
                else
                {
                    f.localEulerAngles = new Vector3(0, 0, -b);
                }
            }
            // Names the object by id; a pooled fish is renamed on every reuse.
            gameObject.name = "fish_" + id;
            // Places the fish at the first kept point so it does not appear at the raw pathList
            // position that Create set.
            gameObject.transform.localPosition = pathPos_offset[0];

            gameObject.transform.localScale = Vector3.one*FishScale;

            // These types move without turning to face the path and keep a zero rotation. Every
            // other type has orient-to-path turned on.
            if (fishType == 500 || fishType == 214 || fishType == 203 || fishType == 603 || fishType == 210 || fishType == 610 || fishType == 501)
            {
                // Each point takes 0.065 s with linear easing, matching the step used by
                // GetFishCalcPos. The tween waits out the remaining delay, and reaching the end
                // calls Disapear.
                leanTweenDescr = LeanTween.moveSplineLocal(gameObject, pathPos_offset.ToArray(), 0.065f * pathPos_offset.Count).setDelay(this.delay).setEase(LeanTweenType.linear).setOnComplete(Disapear);
                this.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                leanTweenDescr = LeanTween.moveSplineLocal(gameObject, pathPos_offset.ToArray(), 0.065f * pathPos_offset.Count).setOrientToPath(true).setDelay(this.delay).setEase(LeanTweenType.linear).setOnComplete(Disapear);
            }
        }

        /// <summary>
        /// Sets the whole tween duration to 3 seconds, so the remaining path is covered faster
        /// whatever its length.
        /// </summary>
        public void MoreSpeed()
        {
            if (leanTweenDescr != null)
            {
                leanTweenDescr.setTime(3);
            }
        }

        /// <summary>
        /// Rushes the scene clear: fish whose position lies inside the 1920 by 1080 screen are sped
        /// up, and the rest are removed right away.
        /// </summary>
        public static void Kuaidianpao()
        {
            Rect screen = new Rect(0, 0, 1920, 1080);
            List<FishBase> list = new List<FishBase>();
            foreach (FishBase f in fishMap.Values)
            {
                if (screen.Contains(f.GetFishPos()))
                {
                    f.MoreSpeed();
                }
                else
                {
                    // Collected first because Disapear removes entries from fishMap, and changing
                    // a Dictionary while enumerating it throws.
                    list.Add(f);
                }
            }

            foreach (FishBase f in list)
            {
                f.Disapear();
            }
        }
        /// <summary>
        /// Parks the fish at x 3000, off screen, before pooling it.
        /// </summary>
        System.Collections.IEnumerator recycleToPool()
        {
            Vector3 tem = new Vector3(3000, 0, 0);
            // Assigns the parked position again once a second until reading it back gives the same
            // value.
            while (tem != this.transform.localPosition)
            {
                this.transform.localPosition = tem;
                yield return new WaitForSeconds(1);
            }
            // At x 3000 the fish rectangle misses the screen, so this removes the fish id from
            // every region map.
            CalcQuYu();
            // The pool list is normally created by GoToPool. If ClearAll has emptied the pools in
            // the meantime, the fish is only deactivated and not pooled.
            if(fishPool.ContainsKey(fishType)){
                fishPool[fishType].Add (this);
            }
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Retires the fish either by pooling it or by destroying its object. Fish with id -1 are
        /// never tracked, so they are always destroyed.
        /// </summary>
        public void GoToPool()
        {
            if (m_animation != null)
            {
                m_animation.Stop();
            }
            if (id == -1)
            {
				UnityEngine.Object.Destroy(gameObject);
                return;
            }
			if(!fishPool.ContainsKey(fishType)){
				fishPool[fishType] = new List<FishBase>();
			}
            // Types 450, 451 and 452 are never pooled, and a type already holding 30 pooled
            // instances gets no more; both cases destroy the object.
            if ((fishType != 450) && (fishType != 452)
                && (fishType != 451) && (fishPool[fishType].Count < maxLayer))
            {
                if (leanTweenDescr != null)
                {
                    // Cancels the tween so it cannot move the fish back on screen or fire Disapear
                    // on a fish that is already pooled.
                    LeanTween.cancel(gameObject);
                    leanTweenDescr = null;
                }
                StartCoroutine(recycleToPool());
            }
            else
            {
				UnityEngine.Object.Destroy(gameObject);
            }

        }

        /// <summary>
        /// Removes a fish that leaves by the end of its path or by Kuaidianpao. It skips Dead, so
        /// no death animation plays, and unregisters before pooling.
        /// </summary>
        public void Disapear()
        {
            fishMap.Remove(id);
            RemoveMapList(id);
            BossLaiXi.Go(fishType);
            GoToPool();
        }

        /// <summary>
        /// Works out which screen cells the fish rectangle touches and updates the region maps to
        /// match. It runs every frame while the fish is alive, and once more when the fish is
        /// parked for pooling.
        /// </summary>
        private void CalcQuYu()
        {
            need_del_tem.Clear();
            need_del_tem.InsertRange(0, m_curQuYu);
            need_add_tem.Clear();
            m_forcalc = transform.localPosition;
            // The rectangle starts at the fish position and uses the unscaled size fields.
            tem_pos.Set(m_forcalc.x, m_forcalc.y, fishWidth, fishHeight);
            // When the rectangle misses the screen, need_add_tem stays empty and the loops below
            // remove the fish from all of its old regions.
            if (!Screen_rt.Overlaps(tem_pos))
            {	
            }
            else
            {
                // Finds the cell holding the position. For (1000, 600): row 600/540 = 1 gives 4,
                // column 1000/480 = 2, and 4 + 2 + 1 = 7, the cell with x from 960 to 1440 and y
                // from 540 to 1080.
                int index = ((int)m_forcalc.y / half_screen_h) *4 + (int)m_forcalc.x / quarter_screen_w + 1;
                if (m_QuYuIndex[index].Contains(m_forcalc))
                {
                    need_add_tem.Add((QuYuScreen)index);
                }

                //left
                int x = (int)(m_forcalc.x - quarter_screen_w);
                // Steps one cell width at a time in this row and stops at the first cell the
                // rectangle does not overlap.
                while (x > 0)
                {
                    index = (((int)m_forcalc.y / half_screen_h* 4) + (x / (quarter_screen_w))) + 1;
                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);

                    }
                    else
                    {
                        break;
                    }
                    x = x - (quarter_screen_w);
                }
                //right
                int X = (int)(m_forcalc.x + quarter_screen_w);
                // Same step to the right, up to the screen width of 1920.
                while (X < 1920)
                {
                    index = (((int)m_forcalc.y / half_screen_h * 4) + (X / (quarter_screen_w))) + 1;
                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);

                    }
                    else
                    {
                        break;
                    }
                    X = (X + (quarter_screen_w));
                }

                //top
                int t = (int)(m_forcalc.y + half_screen_h);
                // Steps one cell height to larger y in the same column, up to 1080.
                while (t < 1080)
                {
                    index = (((t / half_screen_h) * 4) + ((int)m_forcalc.x / (quarter_screen_w))) + 1;
                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);

                    }
                    else
                    {
                        break;
                    }
                    t = (t + (half_screen_h));
                }

                //bottom
                int T = (int)(m_forcalc.y - half_screen_h);
                // Steps one cell height to smaller y in the same column, down to 0.
                while (T > 0)
                {
                    index = (((T / half_screen_h) * 4) + ((int)m_forcalc.x / (quarter_screen_w))) + 1;
                    if (m_QuYuIndex[index].Overlaps(tem_pos))
                    {
                        need_add_tem.Add((QuYuScreen)index);

                    }
                    else
                    {
                        break;
                    }
                    T = (T - (half_screen_h));
                }
            }

            // Removes the fish id only from regions it has left; regions it stays in are handled
            // by the add loop below.
            for (int i = 0; i < need_del_tem.Count; i++)
            {
                QuYuScreen qy = need_del_tem[i];
                if (!need_add_tem.Contains(qy))
                {

                    if (g_fishQuYuMap[(int)qy].ContainsKey(id))
                    {
                        g_fishQuYuMap[(int)qy].Remove(id);
                    }
                }
            }

			// Fish with id -1 are never put into region maps.
			if(id!=-1){
				for (int i = 0; i < need_add_tem.Count; i++)
				{
					g_fishQuYuMap[(int)need_add_tem[i]][id] = this;
				}
			}

            // Keeps the new set for the next run's comparison.
            m_curQuYu.Clear();
            m_curQuYu.InsertRange(0, need_add_tem);
        }
        /// <summary>
        /// Caches the child named Fish on first use. Create hides it for the ShenDeng types.
        /// </summary>
        public GameObject GetFishObj()
        {
            if (rendererObj == null)
            {
				rendererObj = transform.Find("Fish").gameObject;
            }
            return rendererObj;
        }

        void Update()
        {
            if (!Demo.Common.Model.Game.GetOne().isPlayingPaTa())
            {
                // The lock effect is handled only outside PaTa play. Inside it, fxLock keeps
                // whatever state it last had.
                if (User.Role.readyDanTouType > 0 || (User.Role.IsLocked && User.Role.lockFishId == -1))
                {
                    if (!isFxLockShow)
                    {
                        isFxLockShow = true;
                        if (fxLock != null)
                        {
                            fxLock.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (isFxLockShow)
                    {
                        isFxLockShow = false;
                        if (fxLock != null)
                        {
                            fxLock.SetActive(false);
                        }
                    }
                }
            }

            // Dead fish stop updating regions; Kill has already removed them from the region maps.
            if (m_dead == false)
            {
				CalcQuYu();
            }

            if (freezeState)
            {
                // Uses local ticks, the same clock FreezeSelf used to set freezeStart.
                freezeDelay = ServerTime.GetOne().GetLocalTimeTick() - freezeStart;
            }

            // Hook that subclasses use for per-frame behaviour.
            SubClassUpdate();
        }

        protected virtual void SubClassUpdate()
        {

        }

        protected virtual void BeforeDead()
        {

        }

        /// <summary>
        /// Stops the fish where it was hit and starts the dying animation. Pooling follows in
        /// lateDead.
        /// </summary>
        public void Dead()
        {
            BeforeDead();
            LeanTween.pause(gameObject);
            // Dropping to layer 0 with z set to 200 lifts the fish in front of the others, and
            // getFishPosZ then reads 200 for depth scaling.
            layer = 0;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 200);
            //播放死亡动画
            animateDying();
            StartCoroutine(lateDead());
        }

        /// <summary>
        /// Delays pooling until the death clip has played. The total wait is 0.5 s plus
        /// deadAnimateTime, or only 0.5 s when the fish is frozen or the scene started less than 2
        /// s ago.
        /// </summary>
        System.Collections.IEnumerator lateDead()
        {
            yield return new WaitForSeconds(0.5f);
            if (freezeState || Scene.getPastTime() < 2f)
            {
				yield return new WaitForSeconds(0f);
            }
            else
            {
                yield return new WaitForSeconds(deadAnimateTime);
            }
            BossLaiXi.Go(fishType);
            GoToPool();
        }

        /// <summary>
        /// Lets the caller push back the moment LateFishDead kills the fish; repeated calls add up.
        /// </summary>
        public void AddDeadDelayTime(float time)
        {
            DeadDelay += time;
        }

        /// <summary>
        /// Unlike CalcQuYu, this rectangle uses the depth-scaled size.
        /// </summary>
        public Rect GetFishRect()
        {
            return new Rect(transform.localPosition.x, transform.localPosition.y, getFishWidth(), getFishHeight());
        }

        public Vector3 GetFishPos()
        {
            return transform.localPosition;
        }

        /// <summary>
        /// Position the fish should have now according to server time. For example, 0.5 s after the
        /// effective start the index is 0.5/0.065 = 7.69, which truncates to 7. Before the delay
        /// runs out the index is negative, and past the end it is too large; both cases log an
        /// error and return (-10000, -10000).
        /// </summary>
        public Vector3 GetFishCalcPos()
        {
            long Calctt = ServerTime.GetOne().GetServerTimeTick() - sendTime - (long)(delay * 10000000) - freezeDelay;
            int index = (int)(Calctt / 10000000.0 / 0.065f);
            if (index < pathPos_offset.Count && index >= 0)
            {
                return pathPos_offset[index];
            }
            else
            {
                Debug.LogError("点越界了" + id + " 点下标 " + index + "  " + pathPos_offset.Count.ToString());
                return new Vector3(-10000, -10000);
            }
        }

		/// <summary>
		/// Same index as GetFishCalcPos, but an index out of range returns 0 without logging.
		/// </summary>
		public float GetFishCalcRotation(){
			long Calctt = ServerTime.GetOne().GetServerTimeTick() - sendTime - (long)(delay * 10000000) - freezeDelay;
			int index = (int)(Calctt / 10000000.0 / 0.065f);
			if (index < rotationList.Count && index >= 0)
			{
				return rotationList[index];
			}
			else
			{
				return 0;
			}
		}

        //未来位置
        public Vector3 GetFishFuturePos(User fisher)
        {
			// Current path index from server time, using the same formula as GetFishCalcPos.
			long Calctt = ServerTime.GetOne().GetServerTimeTick() - sendTime - (long)(delay * 10000000) - freezeDelay;
			int index = (int)(Calctt / 10000000.0 / 0.065f);
            // Aim point for a bullet from this user's cannon.
            Pao pao = Pao.GetUserPao(fisher.Id);
            Vector3 fishPos = GetFishPos();
            int testCalcTimes = 0;
            int caclMax = 2;//算几层
            if (freezeState)
            {
                caclMax = 0;
            }
            // Two rounds of prediction; a frozen fish does none and returns its current position.
            // For example, a fish 650 units from the cannon pivot with a bullet speed of 1000
            // needs 0.65 s, or 10 steps, so it looks at index + 10. The second round measures the
            // distance to that predicted point instead.
            for (int i = 0; i < caclMax; i++)
            {
                testCalcTimes = index;
                float dx = fishPos.x - pao.PitX;
                float dy = fishPos.y - pao.PitY;
                float dDistance = Mathf.Sqrt(dx * dx + dy * dy);
                float t = dDistance / Bullet.GetSpeed();
				testCalcTimes += (int)(t / 0.065f);
                // Clamps to the last point so a fish about to leave is aimed at its exit.
                if (testCalcTimes > pathPos_offset.Count - 1)
                {
                    testCalcTimes = pathPos_offset.Count - 1;
                }
                // A fish still waiting out its delay is not on its path yet; it starts at point 0.
                if (testCalcTimes < 0)
                {
                    testCalcTimes = 0;
                }
                fishPos = pathPos_offset[testCalcTimes];
            }
            
            return fishPos;
        }

        public int GetFishType()
        {
            return fishType;
        }

        /// <summary>
        /// Sets m_dead before Dead so that Update stops region tracking from this frame on, then
        /// unregisters the fish everywhere.
        /// </summary>
        public void Kill()
        {
            m_dead = true;
            Dead();
			fishMap.Remove(id);
            RemoveMapList(id);
        }

        public bool GetIsDantouDead()
        {
            return isDanTouDead;
        }

        public long GetDantouDeadGold()
        {
            return dantouDeadGold;
        }

        /// <summary>
        /// Resets the per-spawn state before Start runs. It makes new path lists because Start only
        /// appends to them. dantouDeadGold, dantouMulti and mainFishTotalGold are not touched here.
        /// </summary>
        public void SetFishInfo(int fishId, long sendTime, List<FishPathPoint> pathList, Vector3 offset, float delay)
        {
            freezeState = false;
            freezeDelay = 0;
            freezeStart = 0;
            isZhaDanDead = false;
            isDianManDead = false;
            isDanTouDead = false;
            fishPathType = 0;
            fishPathId = 0;
            DeadDelay = 0;
            pathPos_offset = new List<Vector3>();
            rotationList = new List<float>();
            id = fishId;
            pathPoint = pathList;
            this.offset = offset;
            this.sendTime = sendTime;
            this.delay = delay;
        }

        /// <summary>
        /// Empties the id list and all region maps but leaves fishMap alone.
        /// </summary>
        public static void ClearFishMapList()
        {
            fishMapList.Clear();
            for (int i = 0; i < g_fishQuYuMap.Length; i++)
            {
                g_fishQuYuMap[i].Clear();
            }
        }

        public static void AddFishMapList(int id)
        {
            fishMapList.Add(id);
        }

        /// <summary>
        /// Linear scan that returns whether the id appears in fishMapList.
        /// </summary>
        public static bool ExistIDFishMapList(int id)
        {
            bool re = false;
            for (int i = 0; i < fishMapList.Count; i++)
            {
                if (fishMapList[i] == id)
                {
                    re = true;
                    break;
                }
            }
            return re;
        }

        /// <summary>
        /// Removes the first matching id from fishMapList and removes the id from every region map.
        /// </summary>
        public static void RemoveMapList(int id)
        {
            for (int i = 0; i < fishMapList.Count; i++)
            {
                if (fishMapList[i] == id)
                {
                    fishMapList.RemoveAt(i);
                    break;
                }
            }
            for (int j = 0; j < g_fishQuYuMap.Length; j++)
            {
                if (g_fishQuYuMap[j].ContainsKey(id))
                {
                    g_fishQuYuMap[j].Remove(id);
                }
            }
        }

        /// <summary>
        /// Destroys every live fish and empties the pools and registries. A single failed Destroy
        /// is logged and does not stop the loop.
        /// </summary>
        public static void ClearAll()
        {
            foreach (FishBase f in fishMap.Values)
            {
                try
                {
                    UnityEngine.Object.Destroy(f.gameObject);
                }
                catch (Exception e)
                {
                    Debug.LogError("  e " + e.Message);
                }
            }
			fishPool.Clear ();
			fishMap.Clear();
            ClearFishMapList();
        }

        /// <summary>
        /// True when at least one live fish in fishMap has the given type.
        /// </summary>
        public static bool ContainsFishType(FishType type)
        {
            foreach (FishBase f in fishMap.Values)
            {
                if (f.fishType == (int)type)
                {
                    return true;
                }
            }
            return false;
        }

        //生成一条鱼
		public static void Create(int fishId, int fishType, long sendTime, List<FishPathPoint> pathList, Vector3 offset, float delay, int fishItem, int fishPathType, int fishPathId, string root= "UI Root/Resolution")
        {

            // Types not in FishTypeMap are logged and not spawned.
            if(!FishTypeMap.ContainsKey((FishType)fishType)){
                Debug.LogError("============BUG  fishType 不存在 "+fishType);
                return;
            }
            if(fishType == 405){
                offset.y = 50;
                offset.x = 20;
            }

            
            FishBase fish = null;
            bool isCreate = false;
            // Reuses the oldest pooled instance of the type. Fish with id -1 always get a new
            // object and are never taken from the pool.
            if(fishId!= -1 && fishPool.ContainsKey(fishType) && fishPool[fishType].Count>0){
                fish = fishPool[fishType][0];
                fishPool[fishType].RemoveAt(0);
                fish.gameObject.SetActive(true);
            }else{
                try
                {
                    // Loads the prefab and instantiates it under the underwater root. Unity runs
                    // Awake during Instantiate and runs Start later, before the first Update, so
                    // the fields set below are already in place when Start runs.
                    GameObject pre = ResManager.getOne().Load(ResKey.Buyu_Fish_Pic_With_Id, FishTypeMap[(FishType)fishType]) as GameObject;
						GameObject go = GOManager.getOne().Get (root+"/3DGameObject/Water/UnderWater", "", true);
                    // Returns without spawning when the underwater root cannot be found. A load or
                    // instantiate failure is caught and logged, which also leaves fish null.
                    if(go ==null){
                        return;
                    }
						GameObject obj = UnityEngine.Object.Instantiate(pre, go.transform) as GameObject;
                    obj.transform.localScale = Vector3.one;
                    fish = obj.GetComponent<FishBase>();
                    isCreate = true;
                }
                catch (Exception e)
                {

                    Debug.LogError("  (FishType)fishType  " + ((FishType)fishType));
                    Debug.LogError("  (FishType)e.Message  " + (e.Message));
                }				
            }
            if (fish == null)
            {
                return;
            }
            fish.SetFishInfo(fishId, sendTime, pathList, offset, delay);
            fish.fishPathId = fishPathId;
            fish.fishPathType = fishPathType;
            fish.fishItem = fishItem;
            // Temporary position from the raw first point. Start replaces it with the transformed
            // start point.
            fish.transform.localPosition = pathList[0].pos;
            fish.fishType = fishType;
            // Unity calls Start only once per instance, so a reused fish has to be started by hand
            // here.
            if(!isCreate){
                fish.m_dead = false;
                fish.Start();
                // Start kills a fish that arrives too late to leave four path points; it goes
                // back to the pool and is not registered below.
                if (fish.m_dead)
                {
                    return;
                }
                // Restarts the swim clip and the shadow frame animation, which dying and pooling
                // stopped.
                if(fish.m_animation!=null){
                    string action = "normal";
                    AnimationClip ac = fish.m_animation.GetClip(action);
                    if(ac!=null){
                        fish.m_animation.CrossFade(action);

                        if(fish.spriteShadow != null){
                            fish.spriteShadow.SetActive(true);
                            PlaySequenceFrame psf = fish.spriteShadow.GetComponent<PlaySequenceFrame>();
                            if(psf !=null){
                                psf.Reset();
                                psf.Continue();
                            }
                        }
                    }

                }


            }
            // A new object whose Start later finds too few points is registered here and then
            // unregistered by Kill.
            if (fishId != -1 && !fishMap.ContainsKey(fishId)){
                fishMap[fishId] = fish;
                AddFishMapList(fishId);
            }
			// These types hide their model and show the ShenDeng effect on the fish object.
			if(fishType == 600||fishType == 601||fishType == 602||fishType == 603||fishType == 604
				||fishType == 605||fishType == 606||fishType == 609||fishType == 610||fishType == 611
				||fishType == 612||fishType == 615){
				fish.GetFishObj().SetActive(false);
				ShenDeng.Show(fish.gameObject);
			}
        }

        /// <summary>
        /// Returns null for id -1 or an unknown id.
        /// </summary>
        public static FishBase GetOne(int id)
        {
            if (id != -1 && fishMap.ContainsKey(id))
            {
                return fishMap[id];
            }
            return null;
        }

        /// <summary>
        /// Picks a fish for a tap or aim point. The first fish in spawn order whose rotated
        /// collision box contains the point, widened by a radius of 20, wins. Otherwise the nearest
        /// fish within 200 units is chosen, and null is returned if none is that close.
        /// </summary>
        public static FishBase GetFishByPos(Vector3 pos)
        {
            // 先判断 点是否在鱼的碰撞框内

            for (int i = 0; i < fishMapList.Count; i++)
            {
                FishBase fish = fishMap[fishMapList[i]] as FishBase;

                if (CalcUtil.ComputeCollision(fish.GetFishPos().x, fish.GetFishPos().y, fish.getFishWidth(), fish.getFishHeight(),
                                                  fish.getFishRotation(), pos.x, pos.y, 20f))//20为点半径
                {
                    return fish;
                }
            }

            //如果点没有在任何一条鱼的碰撞框内
            float distance = 40000f;
            // distance holds a squared distance, so 40000 means a radius of 200.
            FishBase fishNear = null;
            for (int i = 0; i < fishMapList.Count; i++)
            {
                FishBase fish = fishMap[fishMapList[i]] as FishBase;

                float fdx = fish.GetFishPos().x - pos.x;
                float fdy = fish.GetFishPos().y - pos.y;
                float dd = fdx * fdx + fdy * fdy;
                if (dd < distance)
                {
                    distance = dd;
                    fishNear = fish;
                }
            }

            if (fishNear != null)
            {
                return fishNear;
            }
            return null;

        }

        //这一条解冻
        public void UnfreezeSelf()
        {
            // Clears freezeState before animate, because animate ignores every request while
            // frozen.
            freezeState = false;
            animate("normal");
            if (spriteShadow != null && spriteShadow.GetComponent<Demo.Common.View.PlaySequenceFrame>() != null)
            {
                spriteShadow.GetComponent<Demo.Common.View.PlaySequenceFrame>().Continue();
            }
            // Resumes the tween from where FreezeSelf paused it. freezeDelay keeps the frozen time
            // so the server-time lookups stay in step.
            LeanTween.resume(gameObject);
        }

        //这一条冰冻
        public void FreezeSelf()
        {
            // Pauses the tween and the shadow frames and stops the clip. A failure to pause the
            // shadow is logged with the fish id and does not stop the freeze.
            LeanTween.pause(gameObject);
            if (spriteShadow != null && spriteShadow.GetComponent<Demo.Common.View.PlaySequenceFrame>() != null)
            {
                try
                {
                     spriteShadow.GetComponent<Demo.Common.View.PlaySequenceFrame>().Pause();
                }
                catch (Exception e)
                {
                    Debug.LogError("e  "+e.Message);
                    Debug.LogError("e  " + id);
                }
            }
            if (m_animation != null)
            {
                m_animation.Stop();
            }
            // Sets freezeState before recording the start, so the next Update begins counting
            // freezeDelay from zero.
            freezeState = true;
            //开始冰冻的时间
            freezeStart = ServerTime.GetOne().GetLocalTimeTick();
        }

        //冰冻/解冻  所有鱼 
        public static void FreezeAllFishes(bool isFreeze)
        {
            // Freezes or thaws every fish in fishMapList and logs the ids it touched.
            string tt = string.Empty;
            if (isFreeze)
            {
                for (int i = 0; i < fishMapList.Count; i++)
                {
                    FishBase fish = fishMap[fishMapList[i]] as FishBase;
                    tt += fish.id + "; ";
                    fish.FreezeSelf();
                }
                DebugLog.Info("冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼冰冻的鱼 " + tt);
            }
            else
            {
                for (int i = 0; i < fishMapList.Count; i++)
                {
                    FishBase fish = fishMap[fishMapList[i]] as FishBase;
                    fish.UnfreezeSelf();
                    tt += fish.id + "; ";
                }
                DebugLog.Info("解冰的鱼解冰的鱼解冰的鱼解冰的鱼解冰的鱼解冰的鱼 " + tt);
            }
        }

        /// <summary>
        /// Entry point when a fish is caught. It updates the beginner kill task for the local
        /// player, then runs the death sequence only if the object is active; a pooled fish shows
        /// nothing.
        /// </summary>
        public void FishDead(Demo.Buyu.Network.CatchFish fishInfo, uint userId)
        {
            if (userId == UserInfo.Role.Id)
            {
                Window_BeginnersXuanShang.UpdateTask(Window_BeginnersXuanShang.taskType.killFish, (FishType)fishInfo.fishType);
            }
            if (gameObject.activeSelf)
            {
                StartCoroutine(LateFishDead(fishInfo, userId));
            }

            // Catching type 404 or 405 ends the boss countdown.
            if (fishInfo.fishType == 405 || fishInfo.fishType == 404)
            {
                Demo.Buyu.View.BossCountDownPanel.GetOne().SetEndTime(0);
            }
        }

        /// <summary>
        /// Works out how to present the catch, kills the fish after DeadDelay, and then stores a
        /// record for late_late_late.
        /// </summary>
        private IEnumerator LateFishDead(Demo.Buyu.Network.CatchFish fishInfo, uint userId)
        {
            int panelItemId = 0;
            long scoreNum = 0;
            Dictionary<int, int> dropsItemNum = new Dictionary<int, int>();
            scoreNum = fishInfo.catchGold;


            bool isShake = false;
            bool bigFish = false;
            bool isZhuanPan = false;
            bool isFaDaCai = false;
            int deadFxType = 0;
            bool haveDaoDan= false;
            // Adds up drop counts per item id and skips id 0. Ids 99 to 102 mark a missile drop;
            // the last one found becomes panelItemId, which turns the score panel into an item
            // panel.
            foreach (CatchFishDrop drop in fishInfo.drops)
            {
                if (drop.dropId == 0) continue;
                if (dropsItemNum.ContainsKey(drop.dropId))
                {
                    dropsItemNum[drop.dropId] += drop.dropCount;
                }
                else
                {
                    dropsItemNum[drop.dropId] = drop.dropCount;
                }

                if (drop.dropId == 99 || drop.dropId == 100 || drop.dropId == 101 || drop.dropId == 102)
                {
                    panelItemId = drop.dropId;
                    haveDaoDan = true;
                }
            }
            Pao pao = Pao.GetUserPao(userId);

            // Type 405 also matches the next check, which sets deadFxType to 1 and recomputes
            // isFaDaCai. Its final values therefore come from that check.
            if (fishType == 405)
            {
                isShake = true;
                deadFxType = 4;
                isFaDaCai = false;
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);
                bigFish = true;
            }
            // Boss and other big types: screen shake, death effect 1, and the big score panel.
            // FaDaCaiLe is shown only when the kill came from neither a bomb nor a missile drop.
            if (fishType == 401 || fishType == 402 || fishType == 403 || fishType == 404 || fishType == 405
                || fishType == 205 || fishType == 605 || fishType == 213 || fishType == 214)
            {
                isShake = true;
                deadFxType = 1;
                isFaDaCai = !isZhaDanDead && !haveDaoDan;
                // A missile kill with a multiplier above 1 gets no score panel, because
                // DaoDanFanBei shows the multiplied gold instead.
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);
                bigFish = true;
            }

            // Death effect 2 with the big score panel.
            if (fishType == 451 || fishType == 452
                || fishType == 209 || fishType == 609 || fishType == 207
                || fishType == 208 || fishType == 210 || fishType == 610
                || fishType == 202 || fishType == 602
                || fishType == 206 || fishType == 606
                || fishType == 201 || fishType == 601
                || fishType == 204 || fishType == 604)
            {
                isShake = true;
                deadFxType = 2;
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);
                bigFish = true;
            }
            // Death effect 3 with the small score panel. A type that matches none of these checks
            // keeps isZhuanPan false and gets no panel at all.
            if (fishType == 211 || fishType == 611
                || fishType == 212 || fishType == 612
                || fishType == 200 || fishType == 600
                || fishType == 215|| fishType == 615
                || fishType == 203 || fishType == 603
                )
            {
                isShake = true;
                deadFxType = 3;
                isZhuanPan = !(isDanTouDead && dantouMulti > 1);
                bigFish = false;
            }

            // A missile kill shows the gold that SetDanTouDead recorded instead of catchGold.
            if (isDanTouDead)
            {
                scoreNum = dantouDeadGold;
            }
            //隔一会杀死鱼
            yield return new WaitForSeconds(DeadDelay);
            // Kill also starts lateDead, which pools the fish at least 0.5 s later, after this
            // coroutine has finished.
            Kill();

            if (deadFxType > 0)
            {
                BossDead.Show(transform.localPosition, deadFxType, userId == UserInfo.Role.Id);
            }

            ZhenPing(isShake, userId);
            //死亡动画已放进Dead()方法中执行了。
            //隔一会计算分数 产出物品
            yield return new WaitForSeconds(0.1f);

            // Bomb kills get no score or item panel.
            if (!isZhaDanDead)
            {
                ZhuanPan(userId, scoreNum, pao, isZhuanPan, bigFish, panelItemId, isDanTouDead);
            }
            // Queued to show 4 s later so it does not overlap the panels shown now.
            if (isFaDaCai && userId == UserInfo.Role.Id)
            {
                {
                    GlobalTaskQueue.AddTask(delegate
                    {
                        FaDaCaiLe.Show(scoreNum);
                    }, 4.0f, string.Empty);
                }
            }

            FishSound(userId);

            // Position and flags are copied now, because the fish may be pooled and reused before
            // late_late_late reads them.
            FishDeadData fdd;
            fdd.userId = userId;
            fdd.fishInfo = fishInfo;
            fdd.mainFishTotalGold = mainFishTotalGold;
            fdd.pao = pao;
            fdd.scoreNum = scoreNum;
            fdd.dropsItemNum = dropsItemNum;
            fdd.deadPos = GetFishPos();
            fdd.isZhaDanDead = isZhaDanDead;
            fdd.isDianManDead = isDianManDead;
            fdd.isDanTouDead = isDanTouDead;
            fdd.DanTouDeadMulti = dantouMulti;
            // If the id already has a record, the earlier one is kept and the new one is dropped
            // with an error.
            if (!fishDeadDataMap.ContainsKey(id))
            {
                fishDeadDataMap.Add(id, fdd);
            }
            else
            {
                Debug.LogError(" fishDeadDataMap.ContainsKey id重复 " + id);
            }


            // Runs on the global MonoBehaviour because pooling deactivates or destroys this fish,
            // which would stop coroutines running on it.
            GOManager.GetGlobalMono().StartCoroutine(late_late_late(id, deadAnimateTime));
        }

        /// <summary>
        /// Plays the delayed reward visuals from the saved record once the death clip has had time
        /// to play. It does nothing when the fishing game is no longer running.
        /// </summary>
        private static IEnumerator late_late_late(int fishId, float delayTime = 0)
        {
            if (!Main.IsBuyuGaming())
            {
                yield break;
            }
            yield return new WaitForSeconds(delayTime);
            FishDeadData fdd = fishDeadDataMap[fishId];
            fishDeadDataMap.Remove(fishId);
            // Bomb kills skip the BaoFuLa and YiWangDaJin banners.
            if (!fdd.isZhaDanDead)
            {
                BaoFuLa_YiWangDaJin(fdd.fishInfo, fdd.userId, fdd.scoreNum, fdd.pao, fdd.mainFishTotalGold);
            }
            if (fdd.isDanTouDead && fdd.DanTouDeadMulti > 1)
            {
                DaoDanFanBei.Show(fdd.DanTouDeadMulti, fdd.scoreNum, Pao.GetUserPao(fdd.userId).GetPaoNearUpPos());
            }
            // Bomb and eel kills both take the single-burst path in JinBi_Zi.
            JinBi_Zi(fdd.fishInfo.fishType, fdd.userId, fdd.scoreNum, fdd.pao, fdd.deadPos, fdd.isZhaDanDead || fdd.isDianManDead);
            // Item drops come last, after the coins.
            FishDropItems(fdd.userId, fdd.dropsItemNum, fdd.pao, fdd.deadPos, fdd.fishInfo);
        }

        /// <summary>
        /// Plays the fly-out animation for each dropped item id, with a count of 0 skipped.
        /// Positions are given in 1920 by 1080 screen space, so 960, 540 is subtracted wherever
        /// ItemDrops expects a centred origin. Items dropped for the local player are given
        /// Vector3.zero as their target, and items for another player are sent towards that
        /// player's cannon.
        /// </summary>
        private static void FishDropItems(uint userId, Dictionary<int, int> dropsItemNum, Pao pao, UnityEngine.Vector3 pos, Demo.Buyu.Network.CatchFish fishInfo)
        {
            foreach (int key in dropsItemNum.Keys)
            {
                if (dropsItemNum[key] == 0)
                {
                    continue;
                }
                // Id 2 also shows a gold count. For the local player, ZhenZhuPanel opens 4 s
                // later.
                if (key == 2)
                {
                    GoldAnimation.GetOne(pos, dropsItemNum[key], true);
                    if (userId == Demo.Buyu.Model.User.Role.Id)
                    {
                        ItemDrops.PearlDrops(pos, Vector3.zero);
                        GlobalTaskQueue.AddTask(delegate()
                        {
                            ZhenZhuPanel.Show();
                        }, 4f, string.Empty);
                    }
                    else
                    {
                        ItemDrops.PearlDrops(pos, pao.GetCoinPositon() - new Vector3(960, 540));
                    }
                }
                else if (key == 3)
                {
                    //3是钻石    450 是双头龙鱼不产出钻石
                    if (fishInfo.fishType != 450)
                        ZuanShiDrops(pos, userId, pao, dropsItemNum[key]);
                }
                else if (key == 96)
                {
                    //96是锁定bufer
                    if (userId == Demo.Buyu.Model.User.Role.Id)
                    {
                        ItemDrops.SuoDingDrops(pos, Vector3.zero);
                    }
                    else
                    {
                        // Unlike the pearl and generic cases, these buff drops target the cannon
                        // transform and not its coin position.
                        ItemDrops.SuoDingDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (key == 97)
                {
                    //97是冰冻buf
                    if (userId == Demo.Buyu.Model.User.Role.Id)
                    {
                        ItemDrops.BingDongDrops(pos, Vector3.zero);
                    }
                    else
                    {
                        ItemDrops.BingDongDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (key == 98)
                {
                    //98 召唤令
                    if (userId == Demo.Buyu.Model.User.Role.Id)
                    {
                        ItemDrops.ZhaoHuanDrops(pos, Vector3.zero);
                    }
                    else
                    {
                        ItemDrops.ZhaoHuanDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (key == 95)
                {
                    //95 是 炸弹
                    if (userId == Demo.Buyu.Model.User.Role.Id)
                    {
                        ItemDrops.ZhaDanDrops(pos, Vector3.zero);
                    }
                    else
                    {
                        ItemDrops.ZhaDanDrops(pos, pao.transform.localPosition - new Vector3(960, 540));
                    }
                }
                else if (key == 99 || key == 100 || key == 101 || key == 102)
                {
                    // Missile items are scattered by DaoDanDrops, one per count.
                    DaoDanDrops(key, pos, userId, pao, dropsItemNum[key]);
                }
                else
                {
                    // Any other id is a generic item, and for the local player ItemDrops.UpdateAll
                    // is passed as the callback.
                    if (userId == Demo.Buyu.Model.User.Role.Id)
                    {
                        ItemDrops.ThingDrops(key, pos - new Vector3(960, 540), Vector3.zero, ItemDrops.UpdateAll);
                    }
                    else
                    {
                        ItemDrops.ThingDrops(key, pos - new Vector3(960, 540), pao.GetCoinPositon() - new Vector3(960, 540));
                    }
                }
            }
        }

        /// <summary>
        /// Scatters num diamonds around the death point, each one randomly offset by -200 to 199 on
        /// x and y and flattened to z 0, and sends them to the cannon of the player who made the
        /// catch.
        /// </summary>
        private static void ZuanShiDrops(Vector3 pos, uint userId, Pao pao, int num)
        {
            if (!Main.IsBuyuGaming())
            {
                return;
            }

            for (int i = 0; i < num; i++)
            {
                int ox = UnityEngine.Random.Range(-200, 200);
                int oy = UnityEngine.Random.Range(-200, 200);
                Vector3 tem = pos + new Vector3(ox, oy) - new Vector3(960, 540);
                tem = new Vector3(tem.x, tem.y , 0f);
                if (userId == Demo.Buyu.Model.User.Role.Id)
                {
                    //npc头顶模拟
                    ItemDrops.ShellDropsVector(tem, 2f);
                }
                else
                {
                    ItemDrops.ShellDropsVector(tem, 2f , pao.GetCoinPositon() - new Vector3(960, 540));
                }

            }
        }

        /// <summary>
        /// Same scatter as ZuanShiDrops for missile items, with ItemDrops.UpdateAll as the callback
        /// for every item.
        /// </summary>
        public static void DaoDanDrops(int itemId, Vector3 pos, uint userId, Pao pao, int num)
        {
            if (!Main.IsBuyuGaming())
            {
                return;
            }
            for (int i = 0; i < num; i++)
            {
                int ox = UnityEngine.Random.Range(-200, 200);
                int oy = UnityEngine.Random.Range(-200, 200);
                Vector3 tem = pos + new Vector3(ox, oy) - new Vector3(960, 540);
                tem = new Vector3(tem.x, tem.y, 0f);
                if (userId == Demo.Buyu.Model.User.Role.Id)
                {
                    //npc头顶模拟
                    ItemDrops.ThingDrops(itemId, tem, Vector3.zero, ItemDrops.UpdateAll);
                }
                else
                {
                    ItemDrops.ThingDrops(itemId, tem, pao.GetCoinPositon() - new Vector3(960, 540), ItemDrops.UpdateAll);
                }

            }
        }

        /// <summary>
        /// The first item lands exactly at pos and is the only one given the callback, so the
        /// callback runs once; later items are scattered by up to 200. Each item then flies to a
        /// corner picked by site: 0 goes to (470, -400), 1 to (470, 400), 2 to (-470, 400), and any
        /// other value to (-470, -400).
        /// </summary>
        public static void ThingsDrops(Vector3 pos, int site, int itemId, int num, EventDelegate.Callback callback = null)
        {
            if (!Main.IsBuyuGaming())
            {
                return;
            }

            for (int i = 0; i < num; i++)
            {
                Vector3 offertPos = Vector3.zero;
                if (i > 0)
                {
                    offertPos = new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-200, 200));
                }
                int xx = site == 0 || site == 1 ? 470 : -470;
                int yy = site == 1 || site == 2 ? 400 : -400;
                ItemDrops.ThingDrops(itemId, pos + offertPos, new Vector3(xx, yy), i == 0 ? callback : null);
            }
        }

        /// <summary>
        /// Picks the death sound by type. Eel and bomb kills play no sound.
        /// </summary>
        private void FishSound(uint userId)
        {
            if (isDianManDead || isZhaDanDead)
            {
                return;
            }
            if (fishType <= 104)
            {
                SoundCommon.PlayXiaoYu();
            }
            else if (fishType == 105 || fishType == 107 || fishType == 106)
            {
                SoundCommon.PlayChuiTouSha();
            }
            else if (fishType == 200 || fishType == 600 || fishType == 451 || fishType == 452)
            {
                SoundCommon.PlayBianfuyuJin();
            }
            else if (fishType == 201 || fishType == 601)
            {
                SoundCommon.PlayChuitoushaJin();
            }//锤头沙 金
            else if (fishType == 202 || fishType == 209 || fishType == 609 || fishType == 206 || fishType == 207
                || fishType == 602)
            {
                // Type 206 is also listed in the next branch, but it matches here first and plays
                // this sound.
                SoundCommon.PlayShayuHuang();
            }
            else if (fishType == 206 || fishType == 606 || fishType == 203 || fishType == 603)
            {
                SoundCommon.PlayJinShuiMu();
            }//水母 金
            else if (fishType == 205 || fishType == 605)
            {
                SoundCommon.PlayMeirenyu();
            }//美人鱼 金
            else if (fishType == 401 || fishType == 402 || fishType == 404 || fishType == 403 || fishType == 450 || fishType == 405)
            {
                SoundCommon.PlayBoss();
            } //boss
            else
            {
                SoundCommon.PlayXiaoYu();
            } //其他 默认死亡
        }

        /// <summary>
        /// Flies coins from the death point to the cannon's coin position. Bomb and eel kills get
        /// one call with a count of 0 and mode 1 that carries the score.
        /// </summary>
        private static void JinBi_Zi(int fishType, uint userId, long scoreNum, Pao pao, Vector3 pos, bool isZhaDanDead)
        {


            bool showScore = true;

            if (isZhaDanDead)
            {
				JinbiFrame.showCoin(pos, pao.GetCoinPositon(), 0, false, userId == Demo.Buyu.Model.User.Role.Id, 1, scoreNum);
            }
            else
            {
                // Coin count by type band: 600 and up gives 10, 401 to 599 gives 20, 300 to 400
                // gives 5, 200 to 299 gives 10, 100 to 199 gives 5, and anything lower gives 3
                // with no score shown.
                int coinsCount = 3;
                if (fishType >= 600)
                {
                    coinsCount = 10;
                }
                else if (fishType >= 401)
                {
                    coinsCount = 20;
                }
                else if (fishType >= 300)
                {
                    coinsCount = 5;
                }
                else if (fishType >= 200)
                {
                    coinsCount = 10;
                }
                else if (fishType >= 100)
                {
                    coinsCount = 5;
                }
                else
                {
                    showScore = false;
                    coinsCount = 3;
                }
                // Ten or more is drawn as two bursts of 5: one 100 units lower with a score of 0,
                // and one at the death point that carries the real score.
                if (coinsCount >= 10)
                {
					JinbiFrame.showCoin(pos + new Vector3(0, -100), pao.GetCoinPositon(), 5, true, true, 0, 0);
					JinbiFrame.showCoin(pos, pao.GetCoinPositon(), 5, true, userId == Demo.Buyu.Model.User.Role.Id, 0, scoreNum);
                }
                else
                {
					JinbiFrame.showCoin(pos, pao.GetCoinPositon(), coinsCount, showScore, userId == Demo.Buyu.Model.User.Role.Id, 0, scoreNum);
                }
            }
            // The gold counter starts 0.5 s after the coins, and only when there is a score.
            if (scoreNum > 0)
            {
                GlobalTaskQueue.AddTask(delegate()
                {
                    GoldAnimation.GetOne(pos, scoreNum, userId == Demo.Buyu.Model.User.Role.Id);
                }, 0.5f, string.Empty);
            }
        }

        /// <summary>
        /// Reward banners for types 300 to 304. mainFishTotalGold is preferred when it is not zero,
        /// and scoreNum is used otherwise. The local player gets the full banner, and other players
        /// get the small one at their cannon.
        /// </summary>
        public static void BaoFuLa_YiWangDaJin(Demo.Buyu.Network.CatchFish fishInfo, uint userId, long scoreNum, Pao pao, long mainFishTotalGold)
        {
            if (fishInfo.fishType == 300)
            {
                if (userId == Demo.Buyu.Model.User.Role.Id)
                {
                    // For type 300 the local player sees BaoFuLa even when both amounts are zero.
                    if (mainFishTotalGold != 0)
                    {
                        BaoFuLa.Show(mainFishTotalGold);
                    }
                    else
                    {
                        BaoFuLa.Show(scoreNum);
                    }
                }
                else
                {
                    if (mainFishTotalGold != 0)
                    {
                        BaoFuLa_Xiao.Show(mainFishTotalGold, pao.GetFxPos());
                    }
                    else if (scoreNum != 0)
                    {
                        BaoFuLa_Xiao.Show(scoreNum, pao.GetFxPos());
                    }
                }
            }
            if (fishInfo.fishType == 304 || fishInfo.fishType == 303 || fishInfo.fishType == 302 || fishInfo.fishType == 301)
            {
				if(userId == Demo.Buyu.Model.User.Role.Id){
					if(mainFishTotalGold!=0){
						YiWangDaJin.Show(mainFishTotalGold);
						// Setting mainFishTotalGold to zero changes only this method's parameter.
						mainFishTotalGold = 0;
					}else if(scoreNum!=0){
						YiWangDaJin.Show(scoreNum);
						mainFishTotalGold = 0;
					}
				}else{
					if(mainFishTotalGold!=0){
						YiWangDaJin_Xiao.Show(mainFishTotalGold , pao.GetFxPos());
						mainFishTotalGold = 0;
					}else if(scoreNum!=0){
						YiWangDaJin_Xiao.Show(scoreNum, pao.GetFxPos());
						mainFishTotalGold = 0;
					}
				}
            }
        }

        /// <summary>
        /// Shows the panel at the catching player's cannon: an item panel when a missile item
        /// dropped, otherwise a score panel that is big when bigFish is true.
        /// </summary>
        private void ZhuanPan(uint userId, long scoreNum, Pao pao, bool isZhuanPan, bool bigFish, int panelItemId = 0, bool isDanTouDead = false)
        {
            if (isZhuanPan)
            {
                int size = bigFish ? 1 : 0;
                if (panelItemId != 0)
                {
					Pao.GetUserPao(userId).ShowItemPanel(FishNameMap[(FishType)fishType], panelItemId);
                }
                else
                {
					Pao.GetUserPao(userId).ShowScorePanel(scoreNum, FishNameMap[(FishType)fishType], size);
                    // For the local player's non-missile catches in classic mode, JinDanHaoLa is
                    // queued 4 s later when JiangJinYuConfig.isJiangJinYuFull returns true.
                    if (userId == UserInfo.Role.Id && JiangJinYuConfig.isJiangJinYuFull() && Demo.Common.Model.Game.GetOne().isPlayingJingDianType() && !isDanTouDead)
                    {
                        GlobalTaskQueue.AddTask(delegate()
                        {
                            JinDanHaoLa.Show();
                        },4f, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Shakes the background by 30 units for 1.5 s, and only for the local player's catches
        /// when screen shake is turned on in settings.
        /// </summary>
        private void ZhenPing(bool isShake, uint userId)
        {
            //震屏处理
			if (isShake && userId == UserInfo.Role.Id && Window_Setting.GetZhenpingSwith())
            {
				iTween.ShakePosition(GOManager.getOne().Get("backgroundParent", "", true).gameObject, iTween.Hash("isLocal", true, "x", 30, "y", 30, "time", 1.5f));
			}    
        }

        //总奖劲只在自己是boss杀手的时候会客户端同步，其它人是boss杀手，这个值是由服务器广播出来的
        public void SetMainFishTotalGold(long totalGold)
        {
            // Copied into the death record by LateFishDead. Zero makes BaoFuLa_YiWangDaJin fall
            // back to the catch score.
            mainFishTotalGold = totalGold;
        }
        /// <summary>
        /// Eel kills play no death sound and use the single coin burst.
        /// </summary>
        public void SetDianManDead(bool isDianMan = true)
        {
            isDianManDead = isDianMan;
        }

        /// <summary>
        /// Bomb kills skip the panels, the banners and the sound, and use the single coin burst.
        /// </summary>
        public void SetZhaDanDead(bool isZhaDan = true)
        {
            isZhaDanDead = isZhaDan;
        }

        /// <summary>
        /// totalGold replaces catchGold in LateFishDead, and multi decides whether DaoDanFanBei is
        /// shown.
        /// </summary>
        public void SetDanTouDead(bool isDanTou = true, long totalGold = 0, int multi = 1)
        {
            isDanTouDead = isDanTou;
            dantouDeadGold = totalGold;
            dantouMulti = multi;
        }

        /// <summary>
        /// Cross-fades to a clip. Nothing happens when the fish is frozen, has no Animation, lacks
        /// the clip, or is already playing it. Once dying is playing no other clip can replace it.
        /// </summary>
        protected void animate(string action)
        {
            if (freezeState)
            {
                return;
            }
            if(m_animation == null){
                return;
            }
			bool itsAnima = m_animation.IsPlaying(action) || m_animation.IsPlaying("dying");
            if (itsAnima)
            {
                return;
            }

            AnimationClip ac = m_animation.GetClip(action);
            if (ac != null)
            {
				m_animation.CrossFade(action);
            }
        }

        /// <summary>
        /// Scales the collision size by CalcUtil.ScaleSizeByZDeep, given the layer-free depth from
        /// getFishPosZ.
        /// </summary>
        public float getFishWidth()
        {
            return (float)(fishWidth * CalcUtil.ScaleSizeByZDeep(getFishPosZ(), 1f, 0.5f, 700f));
        }
        public float getFishHeight()
        {
            return (float)(fishHeight * CalcUtil.ScaleSizeByZDeep(getFishPosZ(), 1f, 0.5f, 700f));
        }

        public float getFishPosX()
        {
            return GetFishPos().x;
        }

        public float getFishPosY()
        {
            return GetFishPos().y;
        }

        /// <summary>
        /// Subtracts the layer offset Start added, giving depth within the path. After Dead, with
        /// the layer at 0, this reads 200.
        /// </summary>
        public float getFishPosZ()
        {
            return GetFishPos().z - layer * layerZ;
			
        }

        /// <summary>
        /// Taken from the server-time rotation list rather than the transform, so it ignores
        /// orient-to-path and the fixed zero rotation some types use.
        /// </summary>
        public float getFishRotation()
        {
			return GetFishCalcRotation();
        }

        /// <summary>
        /// Puts back the normal materials after OnAttacked, using the same single-model or
        /// per-index rule.
        /// </summary>
        protected void recoverNormal()
        {
            if (mainModels.Length == 1 && mainModels[0].GetComponent<SkinnedMeshRenderer>().materials.Length > 1)
            {
                mainModels[0].GetComponent<SkinnedMeshRenderer>().materials = materialNormals;
            }
            else
            {
                // materialAttackeds and materialNormals must be at least as long as mainModels, or
                // the index throws. Models with a null entry on either side are skipped.
                for (int i = 0; i < mainModels.Length; i++)
                {
                    Material attackMateriali = materialAttackeds[i];
                    Material normalMateriali = materialNormals[i];
                    var tempObj = mainModels[i];
                    if (attackMateriali != null && normalMateriali != null && tempObj != null)
                    {
                        var skr = tempObj.GetComponent<SkinnedMeshRenderer>();
                        if (skr != null)
                        {
                            skr.material = normalMateriali;
                        }
                        else if (tempObj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            tempObj.GetComponent<SkinnedMeshRenderer>().material = normalMateriali;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the hit materials, then restores them 0.5 s later. Any error is logged with the
        /// fish type and id.
        /// </summary>
        public void OnAttacked()
        {
            try
            {
                if (mainModels.Length == 1 && mainModels[0].GetComponent<SkinnedMeshRenderer>().materials.Length > 1)
                {
                    mainModels[0].GetComponent<SkinnedMeshRenderer>().materials = materialAttackeds;
                }
                else
                {
                    for (int i = 0; i < mainModels.Length; i++)
                    {
                        Material attackMateriali = materialAttackeds[i];
                        Material normalMateriali = materialNormals[i];
                        var tempObj = mainModels[i];
                        if (attackMateriali != null && normalMateriali != null && tempObj != null)
                        {
                            var skr = tempObj.GetComponent<SkinnedMeshRenderer>();
                            if (skr != null)
                            {
                                skr.material = attackMateriali;
                            }
                            else if (tempObj.GetComponent<SkinnedMeshRenderer>() != null)
                            {
                                tempObj.GetComponent<SkinnedMeshRenderer>().material = attackMateriali;
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("===error  fish fishType " + fishType);
                Debug.LogError("===error  fish id " + id);
                Debug.LogError("===erre  ee " + e.Message);
            }

            // Cancelling first means repeated hits keep the flash on until 0.5 s after the last
            // hit.
            CancelInvoke("recoverNormal");
            Invoke("recoverNormal", 0.5f);
        }

        /// <summary>
        /// Depth rank for Start: a higher layer puts the path further along z. The listed big types
        /// get fixed low layers 0 to 6, and type 109 gets the top layer 30. Types 209 and 609 get a
        /// random layer from 7 to 14, and all others a random layer from 15 to 29, because the int
        /// overload of Random.Range excludes its maximum.
        /// </summary>
        private int GetFishLayer()
        {
            int layerTem = 0;
            if (fishType == 401)
            {
                layerTem = 0;
            }
            else if (fishType == 402
                || fishType == 403
                || fishType == 404
                || fishType == 450
                || fishType == 405)
            {
                layerTem = 1;
            }
            else if (fishType == 203
                     || fishType == 603)
            {
                layerTem = 1;
            }
            else if (fishType == 202
                     || fishType == 602)
            {
                layerTem = 2;
            }
            else if (fishType == 201
                     || fishType == 601)
            {
                layerTem = 3;
            }
            else if (fishType == 208
                     || fishType == 207
                     || fishType == 200
                     || fishType == 600)
            {
                layerTem = 4;
            }
            else if (fishType == 206
                    || fishType == 606)
            {
                layerTem = 4;
            }
            else if (fishType == 205
                    || fishType == 605)
            {
                layerTem = 5;
            }
            else if (fishType == 100)
            {
                layerTem = 6;
            }
            else if (fishType == 109)
            {
                layerTem = maxLayer;
            }
            else if (fishType == 209 || fishType == 609)
            {
                layerTem = UnityEngine.Random.Range(7, 15);
            }
            else
            {
				layerTem = UnityEngine.Random.Range(15, maxLayer);
            }

            return layerTem;
        }


        //以下供子类重载

        public virtual void animateAttacked()
        {
            // Random checks with 50 and then 65 choose between attacked, attacked1 or no hit clip.
            if (CalcUtil.isRandomDo(50))
            {
                if (CalcUtil.isRandomDo(65))
                {
                    animate("attacked");
                }
                else
                {
                    animate("attacked1");
                }

            }
            // Always goes back to normal after 1 s. If dying has started by then, animate ignores
            // the request.
            StartCoroutine(lateAnimateNormal(1f));
        }
        //以下供子类重载
        public virtual System.Collections.IEnumerator lateAnimateNormal(float a)
        {
            // Virtual so subclasses can change how they return to the swim clip.
            yield return new WaitForSeconds(a);
			animate("normal");
        }

        /// <summary>
        /// Hides the shadow and starts the dying clip. animate keeps any later clip from replacing
        /// it.
        /// </summary>
        public virtual void animateDying()
        {
            if (spriteShadow != null)
            {
                spriteShadow.SetActive(false);
            }
            animate("dying");
        }
        /// <summary>
        /// Plays the cute clip and goes back to normal after 1.5 s.
        /// </summary>
        public virtual void animateCute()
        {
            animate("cute");
            StartCoroutine(lateAnimateNormal(1.5f));
        }
    }
}
