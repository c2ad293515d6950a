// Stand-in for the iOS in-app-purchase bridge (IAPExample): the App Store payment is outside and is
// not rebuilt. A purchase is never made: getGoods starts nothing and no receipt ever comes back,
// so an order stays unpaid; SignPayBack (the server's signed order) is dropped.
using UnityEngine;

public static class IAPExample
{
    public static void getGoods(int goodsId, int count)
    {
        Debug.Log("IAP: no App Store here, goods " + goodsId + " x" + count + " stays unpaid");
    }

    public static void SignPayBack(string json)
    {
    }
}
