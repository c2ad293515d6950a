/*
 * Holds static lists of caijin configs and details plus the user's caijin state, and answers
 * filtered queries over the detail list.
 */
using Demo.Common.Network;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.Model
{
    internal class JiangJinYuConfig
    {
        public static List<CaijinConfig> JiangJinYuConfigList = new List<CaijinConfig>();

        public static List<CaijinDetail> JiangJinYuDetailList = new List<CaijinDetail>();

        public static CaijinUserInfo JiangJinYuUserInfo = default(CaijinUserInfo);

        public JiangJinYuConfig()
        {
        }

        public static List<CaijinDetail> GetDetailByConfigType(int type)
        {
            List<CaijinDetail> details = new List<CaijinDetail>();
            // A linear scan that keeps the original order; no match gives an empty list, never
            // null.
            for (int i = 0; i < JiangJinYuDetailList.Count; i++)
            {
                if (JiangJinYuDetailList[i].caijinType == type)
                {
                    details.Add(JiangJinYuDetailList[i]);
                }
            }
            return details;
        }

        public static CaijinDetail GetDetailByPrizeId(int prizeId)
        {
            for (int i = 0; i < JiangJinYuDetailList.Count; i++)
            {
                if (JiangJinYuDetailList[i].prizeId == prizeId)
                {
                    return JiangJinYuDetailList[i];
                }
            }
            // Returns the first detail whose prizeId matches; with no match it returns the type's
            // default value.
            return default(CaijinDetail);
        }

        public static bool isJiangJinYuFull()
        {
            // Full once the current count reaches the needed count, e.g. 5 of 5 or 6 of 5 is full,
            // but 4 of 5 is not.
            return JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuUserInfo.needCaijinFishNum;
        }
    }
}
