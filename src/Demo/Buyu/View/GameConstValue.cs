/*
 * ControlID numbers UI controls from zero in declaration order, so inserting a member renumbers
 * later ones; SkillItemId instead pins skill items to fixed ids.
 */
using UnityEngine;
using Demo.Buyu;
namespace Demo.Buyu.View
{
    public enum ControlID
    {
        MENU_MAIN,

        WINDOW_LOGIN,

        WINDOW_SELECT_ROOM,

        TIPS_MAIN,

        WINDOW_SELECT_DESK,

        BOX_ANIMATION,

        WINDOW_PLAYER_LIST,

        WINDOW_YAZHU,

        WINDOW_RES,

        BUTTONS_STARTGAME,

        AREA_XUANPAI,
        /// <summary>
        /// 显示游戏状态文字
        /// </summary>
        TIPS_GAME_STATUS,
    }
    //技能道具ID
    public enum SkillItemId
    {
        SuoDing = 96,
        KuangBao = 103,
        KuangBao2= 104,
    }
}
