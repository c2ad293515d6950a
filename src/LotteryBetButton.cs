/*
 * Hides its button at start and on each click. The last started button is kept in a static field,
 * so other code can fetch it through GetOne and show it with SetShow.
 */
using UnityEngine;
using Demo.Common.Network;

public class LotteryBetButton : MonoBehaviour {

    private static GameObject instance = null;
    public NewLottery lotteryInfo = new NewLottery();  
    // Use this for initialization
    void Start () {
        instance = gameObject;
        UIEventListener.Get(gameObject).onClick = onclick;
        SetShow(false);
    }

    void onclick(GameObject go)
    {
        SetShow(false);
    }
    public void SetShow(bool isShow = true)
    {
        gameObject.SetActive(isShow);
    }

    public static LotteryBetButton GetOne()
    {
        if (instance != null)
        {
            return instance.GetComponent<LotteryBetButton>();
        }
        return null;
    }
}
