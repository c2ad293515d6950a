/*
 * Maps hand-type codes 1 to 14 to sprite names and applies them to NGUI sprites, with fixed sizes
 * for the hand-type label and its background. The static constructor fills the table before any
 * method runs. Card sprites are named by the card number as text.
 */
using Demo.Common.Model;
using System.Collections.Generic;
namespace Demo.NiuNiu.Model
{
    class NiuNiuData
    {
        #region 牌和牌型显示图片用到
        private static Dictionary<int, string> paixingImgs;
        #endregion

        #region 牌和牌型显示图片用到
        /// <summary>
        /// An unknown code returns an empty string, which setPaiXingImg then assigns as the sprite
        /// name.
        /// </summary>
        public static string getPaiXingImg(int paixing)
        {
            if (paixingImgs.ContainsKey(paixing))
            {
                return paixingImgs[paixing];
            }
            else
            {
                return string.Empty;
            }
        }
        public static void setPaiXingImg(UISprite uis,int paixing)
        {
            uis.spriteName = getPaiXingImg(paixing);
            // Code 1 is 138 wide, codes 12 and 14 use the wider 202, and every other code is 135;
            // the height is always 72.
            switch (paixing)
            {
                case 1:
                    uis.width = 138;
                    uis.height = 72;
                    break;
                case 12:
                case 14:
                    uis.width = 202;
                    uis.height = 72;
                    break;
                default:
                    uis.width = 135;
                    uis.height = 72;
                    break;
            }
        }
        /// <summary>
        /// Code 1 gets an 84-high background with the "niuniu" child hidden; any other code gets a
        /// 131-high one with that child shown. The sprite must have a child named "niuniu", or Find
        /// returns null.
        /// </summary>
        public static void setPaiXingBG(UISprite uis,int paixing)
        {
            if (paixing == 1)
            {
                uis.width = 356;
                uis.height= 84 ;
                uis.spriteName = "meiniudi";
                uis.transform.Find("niuniu").gameObject.SetActive(false);
            }
            else
            {
                uis.width = 356;
                uis.height = 131;
                uis.spriteName = "shengdi";
                uis.transform.Find("niuniu").gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// The card value becomes the sprite name directly; for example, pai 23 selects sprite
        /// "23".
        /// </summary>
        public static void setPaiImg(UISprite uis,int pai)
        {
            uis.spriteName = pai.ToString();
        }
        #endregion
        #region 初始化牌型图片
        static NiuNiuData()
        {
            paixingImgs = new Dictionary<int, string>()
            {
                { 1 ,"zi-meiniu"},
                { 2 ,"zi-niu1"},
                { 3 ,"zi-niu2"},
                { 4 ,"zi-niu3"},
                { 5 ,"zi-niu4"},
                { 6 ,"zi-niu5"},
                { 7 ,"zi-niu6"},
                { 8 ,"zi-niu7"},
                { 9 ,"zi-niu8"},
                { 10 ,"zi-niu9"},
                { 11 ,"zi-niuniu"},
                { 12 ,"zi-wuhuaniu"},
                { 13 ,"zi-zhadan"},
                { 14 ,"zi-shixiaoniu"}
            };
        }
        #endregion

    }
}
