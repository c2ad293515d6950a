namespace Demo.Common.View
{
    /// <summary>
    /// Tabs of the rules panel (the type of Window_RuleExplainPanel.Show): 0 ranking rules, 1 gold
    /// race, 2 big prize.
    /// </summary>
    public enum MATCH_LEVEL
    {
        RANK = 0,
        GOLD = 1,
        BATTLE = 2,
    }
}
