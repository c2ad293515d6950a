namespace Demo.Common.View
{
    /// <summary>
    /// 规则说明面板的栏目 (Window_RuleExplainPanel.Show 的 type): 0 排行规则, 1 金币赛, 2 大奖赛.
    /// </summary>
    public enum MATCH_LEVEL
    {
        RANK = 0,
        GOLD = 1,
        BATTLE = 2,
    }
}
