namespace Demo.Common.View
{
    /// <summary>
    /// Called once when the goods registered through Window_Mall.showFastBuy have been bought.
    /// </summary>
    public delegate void FinishBuyDelegate(int goodsId);
}
