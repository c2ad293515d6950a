/// <summary>
/// Plain string record of one store item: id, name, price and description.
/// </summary>
public struct AppleMallConfig
{
    public string goodsId;
    public string name;
    public string price;
    public string desc;
}
