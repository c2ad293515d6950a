/*
 * Runs a timed lucky-bag offer for mall entry 49. setAllowBuyTime turns a duration in seconds into
 * a DateTime tick deadline held in the static allowBuyTime. It opens the window when a positive
 * duration arrives after the previous deadline has passed. checkAllowBuyTime keeps isShow in step
 * with that deadline and closes the window once it expires. While the window is open, Update
 * redraws the minutes and seconds left every tenth frame and runs that check when time runs out,
 * and Show postpones itself while the newbie guide state is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo;
using Demo.Lib;
using Demo.Common;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

public class Window_bydjsLuckyBagPanel : MonoBehaviour 
{
    public GameObject CloseBtn;
    public GameObject getBtn;
    public GameObject[] icon;
    public GameObject[] iconNum;
    public GameObject Time1;
    public GameObject Time2;
    public static GameObject instance = null;
    /// <summary>
    /// Deadline in DateTime ticks; 0 or any past value leaves isShow false after the next check.
    /// </summary>
    public static long allowBuyTime = 0; //允许购买时间
    public static bool isShow;

    int frame;
    void Start() 
    {
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIEventListener.Get(getBtn).onClick = onGet;
        SoundCommon.PlayFuDaiOpen();
    }

    void Update() 
    {
        frame++;
        if (frame % 10 == 0)
        {
            showTime();
        }
    }

    private void showTime()
    {
        if (allowBuyTime > DateTime.Now.Ticks)
        {
            // Ticks are 100 ns, so 10000000 of them make a second; with 125 seconds left, Time1
            // shows 2 and Time2 shows 05.
            int time = (int)Mathf.Max(0, (allowBuyTime - DateTime.Now.Ticks) / 10000000);
            Time1.GetComponent<UILabel>().text = (time / 60).ToString();
            Time2.GetComponent<UILabel>().text = (time % 60).ToString().PadLeft(2, '0');
        }
        else
        {
            checkAllowBuyTime();
        }
    }

    /// 设置进入可购买时间
    /// 时间是0则重置上一个福袋购买时间
    /// 时间是-1则不管
    public static void setAllowBuyTime(long time)
    {
        // A zero duration sends the multiple query at once and the cannon-max request after a 0.1
        // delay. It then sets the deadline to now, so the check below closes any open window.
        if (time == 0)
        {
            //查询一下，重置祈愿池是否开启到10倍太子炮
            PackSender.Send_CMD_GET_USERMULTIPLE_REQ();
            GlobalTaskQueue.AddTask(() =>
            {
                Demo.Buyu.Network.RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
            }, 0.1f);
        }
        else if (time > 0)
        {
            // Show is called here only when the old deadline has already passed, so a new positive
            // duration during a running offer just replaces the deadline.
            if (allowBuyTime <= DateTime.Now.Ticks)
            {
                Show();
            }
        }
        // A negative duration skips both branches and yields a deadline in the past, so the window
        // is closed here as well.
        allowBuyTime = DateTime.Now.Ticks + time * 10000000;
        checkAllowBuyTime();
    }

    /// 检查一下允许购买时间有没有过 过了就不显示了 
    public static void checkAllowBuyTime()
    {
        if (allowBuyTime > DateTime.Now.Ticks)
        {
            isShow = true;
        }
        else
        {
            isShow = false;
            if (instance != null)
            {
                GetOne().Close(null);
            }
        }
    }

    public static Window_bydjsLuckyBagPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_bydjsLuckyBagPanel>();
    }

    /// 如果在新手教程中，延迟1分钟出福袋
    public static void Show()
    {
        if (Demo.Buyu.View.NewbieGuide.GetNewbieState())
        {
            // The retry goes through Show again, so it keeps waiting in steps of 1 * 60 for as
            // long as the guide state stays on.
            GlobalTaskQueue.AddTask(() =>
            {
                Show();
            }, 1 * 60);
            return;
        }

        if (instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_bydjsLuckyBagPanel, string.Empty) as GameObject;
            instance = (GameObject)GameObject.Instantiate(res);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero; //以vector3为参数 赋值为 四元数

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // ShowContent reads the mall entry's detail, which must list at least three items, and it
        // refills the labels on every Show.
        GetOne().ShowContent();
    }

    public void ShowContent()
    {
        MallConfig tmall = MallGoods.getMallGoodsById(49);
        List<CommonItemNum> itemList = ArrayUtil.GetItemList(tmall.detail);
        ItemInfo info1 = Items.getItemById(itemList[0].itemId);
        ItemInfo info2 = Items.getItemById(itemList[1].itemId);
        ItemInfo info3 = Items.getItemById(itemList[2].itemId);
        icon[0].GetComponent<UISprite>().spriteName = info1.ImgID.ToString();
        icon[1].GetComponent<UISprite>().spriteName = info2.ImgID.ToString();
        icon[2].GetComponent<UISprite>().spriteName = info3.ImgID.ToString();
        iconNum[0].GetComponent<UILabel>().text = "[FCFFE0FF]" + info1.Name + "[-] [F5FF59FF]x " + itemList[0].itemNum + "[-]";
        iconNum[1].GetComponent<UILabel>().text = "[FCFFE0FF]" + info2.Name + "[-] [F5FF59FF]x " + itemList[1].itemNum + "[-]";
        iconNum[2].GetComponent<UILabel>().text = "[FCFFE0FF]" + info3.Name + "[-] [F5FF59FF]x " + itemList[2].itemNum + "[-]";
        iconNum[3].transform.Find("FourNum").GetComponent<UILabel>().text = tmall.costNum.ToString();
        // The original-price label is built from the entry's hotType, while the FourNum label
        // above shows costNum.
        iconNum[4].GetComponent<UILabel>().text = "福袋原价：" + tmall.hotType + "元宝";
    }

    private void Close(GameObject go)
    {
        SoundCommon.PlayFuDaiClose();
        instance = null;
        Destroy(gameObject);
    }

    private void onGet(GameObject go1)
    {
        Window_Mall.openMall(MallGoods.getMallGoodsById(49));
    }
}
