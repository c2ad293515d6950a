/*
 * Holds one player's account values (currency balances, profile, VIP and experience data, bag
 * items) plus static tables for experience levels and VIP configs. Instances are cached per id in
 * UserInfoData.UserMap through GetInstance. SetRoleCommonInfo makes the cached instance for the
 * logged-in user the static Role and fills it from a UserCommonInfo. Levels are derived rather
 * than stored: getLevel passes exp to GetExpLevelConfigByExp, which scans the experience table.
 * GetExpLevelConfig fills that table lazily with built-in defaults when SetExpLevelConfig has
 * loaded nothing. Raising shell through its setter can open a NextBeishuPanel detail view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;
using Newtonsoft.Json;

namespace Demo.Common.Model
{
    public class UserInfo
    {
        #region 玩家本人信息
        /// <summary>
        /// The current logged-in player; null until SetRoleCommonInfo runs, after which it is the
        /// same object cached in UserInfoData.UserMap under that user id.
        /// </summary>
        public static UserInfo Role;
        #endregion
        public struct VipLevelConfig//为了对服务器vip等级配置的保存。也可以动态修改而不必重编客户端
        {
            public short lvl;//vip表示曾
            public long charge;//达到该级别vip需要的充值数量
            public short ExpAdd;//dos服务器的加成
            public short FanLi;//充值返礼的百分比
            public string paoName;//炮名
            public string paoImg;//炮图像名
        };
        /// <summary>
        /// Experience table keyed by level number; GetExpLevelConfigByExp reads it by consecutive
        /// integer keys starting at 0.
        /// </summary>
        private static Dictionary<int, ExpLevelConfig> expLevelConfig = new Dictionary<int, ExpLevelConfig>();
        /// <summary>
        /// VIP table keyed by vipLevel; it stays empty until SetVipLevelConfig is called and has no
        /// built-in fallback.
        /// </summary>
        private static Dictionary<int, VipConfig> vipLevelConfig = new Dictionary<int, VipConfig>();
        //---------------------------------------------------------------------------------------------------------------
        static public bool isChongLian = false;//是否是重连状态,重连状态下才能输入id登陆服务器

        uint _id;       //玩家ID,构造函数赋值即以后不可更改
        string _name;       //姓名
        long _gold;           //金币
        long _shell;          //鱼币
        long _pearl;        //珍珠
        string _phoneNo;     //手机号
        bool _isVerifyPhone; //手机是否认证
        long _yuanbao; //元宝
        uint _avatar;//头像
        string _nickName;//昵称
        string _title;//称谓
        long _score; //竞技积分
        string _sex;
        int _viplv;//玩家VIP等级
        long _exp;//玩家经验值
        long _HuaFeiPoint;//玩家话费点
        long _LuckPoint;//幸运值
        float _DepTolMoney;//玩家已充值金额
        long _sharePoint; //玩家分享点
        public JingJiChangType jingJiChangType;//玩家在哪个竞技场在参加比赛
        public long OutsideGold;
        //请求称谓列表成功后,获取当前称谓信息
        public int TitleId;
        public static int MyCurrentMaxPaoBeishu = 0;//在登录时发送玩家炮的倍数
        public static long PCyuanbao = 0;
        //玩家拥有的所有物品
        Dictionary<uint, SBag_SingleThing> _bagData = new Dictionary<uint, SBag_SingleThing>();


        /// <summary>
        /// Leaves the id at 0; Id has no setter, so only the uint constructor (or GetInstance)
        /// gives an instance a real id.
        /// </summary>
        public UserInfo() { }

        public UserInfo(uint id)
        {
            _id = id;
        }

        /// <summary>
        /// Returns the one cached instance per id, creating and registering it on first request, so
        /// repeated calls with the same id share state.
        /// </summary>
        public static UserInfo GetInstance(uint id)
        {
            if (!UserInfoData.UserMap.ContainsKey(id))
            {
                UserInfo userInfo = new UserInfo(id);
                UserInfoData.UserMap.Add(id, userInfo);
            }
            return UserInfoData.UserMap[id];
        }

        //-------------------------------------------
        public string NickName
        {
            set { _nickName = value; }
            get { return _nickName; }
        }
        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }
        public uint Avatar
        {
            set { _avatar = value; }
            // An unset avatar of 0 is reported as 1, so callers never see 0.
            get { return _avatar == 0 ? 1 : _avatar; }
        }
        public long Gold
        {
            set { _gold = value; }
            get { return _gold; }
        }
        public string PhoneNo
        {
            set { _phoneNo = value; }
            get { return _phoneNo; }
        }
        public bool isBindPhone
        {
            set { _isVerifyPhone = value; }
            get { return _isVerifyPhone; }
        }
        public long Yuanbao
        {
            set { _yuanbao = value; }
            get { return _yuanbao; }
        }
        public long Score
        {
            set { _score = value; }
            get { return _score; }
        }
        public uint Id
        {
            get { return _id; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }


        public string Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        public int viplv
        {
            set { _viplv = value; }
            get { return _viplv; }
        }
        public long exp
        {
            set { _exp = value; }
            get { return _exp; }
        }
        public long shell
        {
            set
            {
                // Compares against the old value before assigning, so only an increase opens the
                // panel; equal or lower values are just stored.
                if (value > _shell)
                {
                    // The detail is opened only when GetOne yields a NextBeishuPanel; a null
                    // result is skipped and the value is still stored.
                    NextBeishuPanel panel = NextBeishuPanel.GetOne() as NextBeishuPanel;
                    if (panel != null)
                    {
                        panel.OpenDetail();
                    }
                }
                _shell = value;
            }
            get { return _shell; }
        }
        public long pearl
        {
            set { _pearl = value; }
            get { return _pearl; }
        }
        public long HuaFeiPoint
        {
            set { _HuaFeiPoint = value; }
            get { return _HuaFeiPoint; }
        }
        public long LuckPoint
        {
            set { _LuckPoint = value; }
            get { return _LuckPoint; }
        }
        public float DepTolMoney
        {
            set { _DepTolMoney = value; }
            get { return _DepTolMoney; }
        }
        public long sharePoint
        {
            set { _sharePoint = value; }
            get { return _sharePoint; }
        }

        public static void SetRoleCommonInfo(UserCommonInfo userInfo)
        {
            Debug.LogError("SetRoleCommonInfo" + userInfo.userId);
            // Fetches or creates the cached instance, so Role and the UserMap entry are the same
            // object.
            Role = GetInstance(userInfo.userId);
            Role.SetUserCommonInfo(userInfo);
            // The name comes from the login window and is set after the copy; SetUserCommonInfo
            // never writes _name.
            Role._name = Window_Login.userName;
        }
        public long GetShowGold()
        {
            // Example: Gold 1000 and OutsideGold 300 show 700; Gold 500 and OutsideGold 800 show 0
            // instead of a negative amount.
            return Math.Max(0, Gold - OutsideGold);
        }
        public short getLevel()
        {
            // Derived from exp on each call; with the default table, exp 5000 clears the 2000 and
            // 3610 thresholds but not 12430, giving level 2.
            return GetExpLevelConfigByExp(this.exp).lvl;
        }
        public void SetUserCommonInfo(UserCommonInfo userInfo)
        {
            // Writes backing fields directly, so no setter side effects run, except for shell
            // below.
            _gold = userInfo.gold;
            _avatar = userInfo.avatar;
            _nickName = userInfo.nickName;
            // Yuanbao and shell are both taken from userInfo.shell.
            _yuanbao = userInfo.shell;
            _score = userInfo.score;
            _phoneNo = userInfo.cPhoneNum;
            _sex = userInfo.cSex;
            _viplv = userInfo.viplv;
            _exp = userInfo.exp;
            // Only the value 1 counts as verified; any other number gives false.
            _isVerifyPhone = (userInfo.m_bIsOpenVerifyPhone == 1) ? true : false;
            // Assigned through the property, so a shell higher than the current one opens the
            // NextBeishuPanel detail.
            shell = userInfo.shell;
            _pearl = userInfo.pearl;
            _HuaFeiPoint = userInfo.HuaFeiPoint;
            _LuckPoint = userInfo.LuckPoint;
            _DepTolMoney = userInfo.DepTolMoney;
            _sharePoint = userInfo.sharePoint;
        }
        public void UpdateBagData(SBag_SingleThing thing)
        {
            // Stores or overwrites by ID first, then removes the entry when its count is 0, so a
            // zero-count update deletes the item whether or not it was stored before.
            _bagData[thing.ID] = thing;
            if (thing.Num == 0)
            {
                _bagData.Remove(thing.ID);
            }
        }

        public Dictionary<uint, SBag_SingleThing> GetBagData()
        {
            // Returns the live dictionary, not a copy; callers that modify it change this player's
            // bag.
            return _bagData;
        }
        public static void SetExpLevelConfig(List<ExpLevelConfig> ExpLevelConfigList)
        {
            // Replaces the whole table, and a repeated level in the list keeps the later entry. An
            // empty list leaves the table empty, so the next GetExpLevelConfig call reloads the
            // built-in defaults.
            expLevelConfig.Clear();
            foreach (ExpLevelConfig value in ExpLevelConfigList)
            {
                ExpLevelConfig result = value;
                UserInfo.expLevelConfig[result.lvl] = result;
            }
        }
        public static Dictionary<int, ExpLevelConfig> GetExpLevelConfig()
        {
            // Built-in fallback used only while the table is empty: 61 rows, levels 0 to 60, each
            // parsed from "level,exp threshold,name".
            if (expLevelConfig.Count == 0)
            {
                List<string> list = new List<string>();
                list.Add("0,0,新手");
                list.Add("1,2000,新手");
                list.Add("2,3610,新手");
                list.Add("3,12430,新手");
                list.Add("4,55500,水手");
                list.Add("5,339300,水手");
                list.Add("6,520000,水手");
                list.Add("7,646130,渔夫");
                list.Add("8,806350,渔夫");
                list.Add("9,1010770,渔夫");
                list.Add("10,1272750,牧渔人");
                list.Add("11,1610040,牧渔人");
                list.Add("12,2046310,牧渔人");
                list.Add("13,2613300,牧渔人");
                list.Add("14,3353760,牧渔人");
                list.Add("15,4325560,船长");
                list.Add("16,5607420,船长");
                list.Add("17,6500000,船长");
                list.Add("18,8382210,船长");
                list.Add("19,10861810,船长");
                list.Add("20,14144390,纳百川");
                list.Add("21,18511650,纳百川");
                list.Add("22,24351540,纳百川");
                list.Add("23,32201070,纳百川");
                list.Add("24,42807490,纳百川");
                list.Add("25,57216150,鱼断魂");
                list.Add("26,65000000,鱼断魂");
                list.Add("27,70000000,鱼断魂");
                list.Add("28,90078180,鱼断魂");
                list.Add("29,116384060,鱼断魂");
                list.Add("30,150989860,海归斩鱼侠");
                list.Add("31,196702980,海归斩鱼侠");
                list.Add("32,257342730,海归斩鱼侠");
                list.Add("33,338127180,海归斩鱼侠");
                list.Add("34,446216230,海归斩鱼侠");
                list.Add("35,591477300,海洋猎人");
                list.Add("36,600000000,海洋猎人");
                list.Add("37,704943980,海洋猎人");
                list.Add("38,814591440,海洋猎人");
                list.Add("39,942382820,海洋猎人");
                list.Add("40,1091493560,异次元追踪者");
                list.Add("41,1265684160,异次元追踪者");
                list.Add("42,1469413230,异次元追踪者");
                list.Add("43,1707973370,异次元追踪者");
                list.Add("44,1987654710,异次元追踪者");
                list.Add("45,2315941950,终结者");
                list.Add("46,2701752050,终结者");
                list.Add("47,3155721390,终结者");
                list.Add("48,3480119410,终结者");
                list.Add("49,3839742630,终结者");
                list.Add("50,4238611630,捕鱼阎王");
                list.Add("51,4681227450,捕鱼阎王");
                list.Add("52,5172631510,捕鱼阎王");
                list.Add("53,5718473310,捕鱼阎王");
                list.Add("54,6325086930,捕鱼阎王");
                list.Add("55,6999577570,深海守护者");
                list.Add("56,12000000000,深海守护者");
                list.Add("57,14400000000,深海守护者");
                list.Add("58,18720000000,深海守护者");
                list.Add("59,26208000000,深海守护者");
                list.Add("60,39312000000,神级狩猎之王");
                foreach (var item in list)
                {
                    ExpLevelConfig Config = new ExpLevelConfig();
                    string[] strarr = item.Split(',');
                    Config.lvl = short.Parse(strarr[0]);
                    Config.exp = long.Parse(strarr[1]);
                    Config.name = strarr[2];
                    expLevelConfig[Config.lvl] = Config;
                }

            }

            return expLevelConfig;

        }
        public static ExpLevelConfig GetExpLevelConfigByExp(long Exp)
        {
            ExpLevelConfig Config = new ExpLevelConfig();
            // Calling GetExpLevelConfig in the condition fills the defaults on first use. The loop
            // reads keys 0 through Count-1, so level numbers must have no gaps or the lookup
            // throws KeyNotFoundException.
            for (int i = 0; i < UserInfo.GetExpLevelConfig().Count; i++)
            {
                // Every entry is checked without breaking, so the last level whose threshold is at
                // most Exp wins; with ascending thresholds that is the highest level reached. A
                // negative Exp matches nothing and returns the unset config.
                if (expLevelConfig[i].exp <= Exp)
                {
                    Config = expLevelConfig[i];
                }
            }
            return Config;

        }
        public static void SetVipLevelConfig(List<VipConfig> VipConfigList)
        {
            vipLevelConfig.Clear();
            foreach (VipConfig value in VipConfigList)
            {
                // Keyed by vipLevel; a repeated level overwrites the earlier one.
                vipLevelConfig[value.vipLevel] = value;
            }
        }
        public static Dictionary<int, VipConfig> GetVipLevelConfig()
        {
            // Returns the live dictionary, which is empty until SetVipLevelConfig runs.
            return vipLevelConfig;

        }

    }
}
