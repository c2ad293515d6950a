/*
 * Numbers game modes in explicit bands: 1–3, boss modes 4–10 with Pwd members at 8–10, then the
 * 50s, 100s, 200s, 300 and 500s, and single games from 10000 up. Every member has an explicit
 * value, so reordering members keeps their numbers. Changing a number changes which member an
 * existing int maps to.
 */
namespace Demo.Common.Model
{
    // 谨慎修改
    public enum GameType
    {
        NULL = 0,

        // 精典
        JingDian_1 = 1,
        JingDian_2 = 2,
        JingDian_3 = 3,

        // 财神
        BossZhuanChang = 4,
        /// <summary>
        /// Value 5 is unassigned, so casting 5 gives an unnamed GameType.
        /// </summary>
        BossZhan = 6,
        BossBaoJi = 7,

        BossZhuanChangPwd = 8,
        BossZhanPwd = 9,
        BossBaoJiPwd = 10,

        // 巨龙
        JuLong = 50,
        JuLongPwd = 51,

        // 对抗赛
        DuiKang_1 = 100,
        DuiKang_2 = 101,
        DuiKang_3 = 102,
        DuiKang_4 = 103,

        // 对抗赛-礼券
        DuiKangLiQuan_1 = 200,
        DuiKangLiQuan_2 = 201,
        DuiKangLiQuan_3 = 202,
        DuiKangLiQuan_4 = 203,

        // 大奖赛
        DaJiang = 300,

        // 2.1 竞道 PK 炮弹赛-礼券
        Pk2DanTou_1 = 500,
        Pk2DanTou_2 = 501,
        Pk2DanTou_3 = 502,
        Pk2DanTou_4 = 503,

        // 4.5动物牛牛
        NiuNiu = 10000,

        // 牛仔
        NiuZai =10100,
        // 赛马
        SHZ = 10200,
        // 龙宫夺宝
        LongGong_DaoJu = 10300,
        // 森林舞会
        ForestBall = 10400,
        // 龙宫捕金
        LongGong_JinBi = 10500,

        // 嗨皮塔
        PaTa = 10800
    }
}
