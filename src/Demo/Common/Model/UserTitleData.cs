/*
 * Singleton holding the player's title state: the full title config list, the titles the player
 * owns, and the current title id. SetUserTitleInfo keeps only the unexpired owned titles.
 * IsNowadayUserTitle checks the current id against them, and GetTitleImageById maps a title id to
 * a sprite name.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;

namespace Demo.Common.Model
{
    public class UserTitleData : DevelopEngine.MonoSingleton<UserTitleData>
    {
        //当前称谓ID
        public int nowTitle;//对方聊天记录查看就是要用到这个  记录的玩家当前称谓信息:玩家是否点亮称谓将会影响全局,需要缓存
        //保存当前玩家称谓图片名称 
        public string NowadayUserTitle;
        //称谓列表
        public List<TitleConfig> TitleInfo = new List<TitleConfig>();//保存所有称谓的列表 
        public List<UserTitleInfo> userTitleInfo = new List<UserTitleInfo>();//保存当前玩家所拥有的称谓 
        //称谓图片名称
        string titleSpriteName = "userTitle_";

        /// <summary>
        /// 当前称谓是否是玩家所拥有的称谓
        /// </summary>
        /// <returns></returns>
        public bool IsNowadayUserTitle()
        {
            for (int i = 0; i < userTitleInfo.Count; i++)
            {
                if (nowTitle == userTitleInfo[i].titleId)
                      return true;
            }
            return false;
        }

        /// <summary>
        /// 设置玩家称谓列表
        /// </summary>
        /// <param name="uti"></param>
        public void SetUserTitleInfo(List<UserTitleInfo> uti)
        {
            List<UserTitleInfo> UserTitleInfoNoUo = new List<UserTitleInfo>();
            for (int i = 0; i < uti.Count; i++)
            {
                //登陆时间去除过期称谓
                if (uti[i].limitTime  >= TimeUtil.GetTimeStamp())
                {
                    UserTitleInfoNoUo.Add(uti[i]);
                }
            }
            userTitleInfo = UserTitleInfoNoUo;
        }

        /// <summary>
        /// 根据称谓id获取称谓图片名称
        /// </summary>
        /// <param name="titleId">称谓ID</param>
        /// <returns></returns>
        public string GetTitleImageById(int titleId)
        {
            for (int i = 0; i < TitleInfo.Count; i++)
            {
                if (TitleInfo[i].titleId == titleId)
                    return titleSpriteName + TitleInfo[i].imgId;
            }
            // Unknown ids fall back to the suffix 0; for example, id 99 with no config yields
            // userTitle_0.
            return titleSpriteName + "0";
        }


    }
}
