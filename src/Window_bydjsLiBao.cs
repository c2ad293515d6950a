/*
 * Shows a three-gift pack window that pages horizontally between the gifts not yet bought. Show
 * records the mall type to reopen on close and builds the window once. It then either closes the
 * window at once when alreadyBuy holds three ids, or hides bought gifts through ShowContent and
 * slides the grid to the current page. Push uses PlayerPrefs keys tied to the role id to decide
 * whether a given call may open the window. Each get button opens its gift's mall entry, and
 * closing destroys the window, reopens the mall at the recorded type and plays the close sound.
 */
using UnityEngine;
using Demo;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Common.Model;
using SdkConnect;
using System.Collections.Generic;
using System;

public class Window_bydjsLiBao : MonoBehaviour 
{
    /// <summary>
    /// Pages are 1-based. ShowContent sets allPage to 3 minus the bought count and pulls nowPage
    /// back to 1 when it falls outside, so a fresh window starts on page 2 unless fewer than two
    /// gifts remain.
    /// </summary>
    private int allPage = 3;
    private int nowPage = 2;
    public GameObject[] CloseBtn;
    public GameObject grid;
    public GameObject leftBtn;
    public GameObject RightBtn;
    public GameObject[] getBtn;
    public GameObject[] icon1;
    public GameObject[] icon2;
    public GameObject[] icon3;
    public GameObject[] iconNum1;
    public GameObject[] iconNum2;
    public GameObject[] iconNum3;
    public GameObject[] tempOBJ;   //购买过后不显示的东西
    public GameObject[] danTou;
    public UISprite pricePic;
    public static GameObject instance = null;
    /// <summary>
    /// Goods ids counted as bought. ShowContent hides each matching gift, and Show closes the
    /// window once three ids are present.
    /// </summary>
    public static List<int> alreadyBuy = new List<int>();
    private static int mallType = 2;

    /// 读表 金猪来了
    public static int goods1
    {
        get
        {
            // ChargeType 1 or 3 selects entry 156 and any other value selects 134; Start shows the
            // 6yuanzi sprite only for 134.
            if (SdkOthers.ChargeType() == 1 || SdkOthers.ChargeType() == 3)
            {
                return 156;
            }
            return 134;
        }
    }
    public static int goods2 = 135;
    public static int goods3 = 136;

    void Start() 
    {
        for (int i = 0; i < CloseBtn.Length; i++)
        {
            UIEventListener.Get(CloseBtn[i]).onClick = Close;
        }
        IconRun();
        UIEventListener.Get(leftBtn).onClick = onLeft;
        UIEventListener.Get(RightBtn).onClick = onRight;
        UIEventListener.Get(getBtn[0]).onClick = onGet1;
        UIEventListener.Get(getBtn[1]).onClick = onGet2;
        UIEventListener.Get(getBtn[2]).onClick = onGet3;
        if (goods1 == 134)
        {
            pricePic.spriteName = "6yuanzi";
        }
        else
        {
            pricePic.spriteName = "10yuanzi";
        }
        SoundCommon.PlayXinShouLiBaoOpen();
    }

    public static Window_bydjsLiBao GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_bydjsLiBao>();
    }

    /// 如果买过，则不会弹
    public static void Show(int type = 2)
    {
        mallType = type;
        if (instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_bydjsLiBao, string.Empty) as GameObject;
            instance = (GameObject)GameObject.Instantiate(res);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero; //以vector3为参数 赋值为 四元数

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }

        // The window is created before this check, so with three bought gifts it is built and
        // destroyed in the same call, and Close reopens the mall.
        if (alreadyBuy.Count == 3)
        {
            GetOne().Close(null);
            return;
        }

        GetOne().ShowContent();
        GetOne().pageRefresh();
    }

    /// 弹出提示
    // 参数 type打开商城类型， pushType 显示几次类型 0显示一次  1 每日显示  2 显示5次
    public static void Push(int type, int pushType)
    {
        bool shouldPop = false;
        if (pushType == 0)
        {
            // pushType 0 pops only while the role's key is absent, and then marks the key with 1.
            if (!PlayerPrefs.HasKey("bydjsLiBao_" + UserInfo.Role.Id))
            {
                PlayerPrefs.SetInt("bydjsLiBao_" + UserInfo.Role.Id, 1);
                shouldPop = true;
            }
        }
        else if (pushType == 1)
        {
            // pushType 1 adds today's date to the key, so it pops at most once per calendar day
            // for each role.
            if (!PlayerPrefs.HasKey("bydjsLiBao_" + DateTime.Now.ToString("yyyyMMdd") + "_" + UserInfo.Role.Id))
            {
                PlayerPrefs.SetInt("bydjsLiBao_" + DateTime.Now.ToString("yyyyMMdd") + "_" + UserInfo.Role.Id, 1);
                shouldPop = true;
            }
        }
        else if (pushType == 2)///首冲的时候弹5次
        {
            // pushType 2 counts pops in the same key as pushType 0 and stops once the count
            // reaches 5. From no key it pops five times; after a pushType 0 call has stored 1, it
            // pops four more times.
            if (!PlayerPrefs.HasKey("bydjsLiBao_" + UserInfo.Role.Id)||PlayerPrefs.GetInt("bydjsLiBao_" + UserInfo.Role.Id)<5)
            {
                PlayerPrefs.SetInt("bydjsLiBao_" + UserInfo.Role.Id, PlayerPrefs.HasKey("bydjsLiBao_" + UserInfo.Role.Id) ? PlayerPrefs.GetInt("bydjsLiBao_" + UserInfo.Role.Id) + 1 : 1);
                shouldPop = true;
            }
        }
        //如果不是已经拥有 则推出礼包
        if (alreadyBuy.Count < 3 && shouldPop)
        {
            Show(type);
        }
    }

    public void ShowContent()
    {
        if (alreadyBuy.IndexOf(goods1) != -1)
        {
            tempOBJ[0].SetActive(false);
        }

        if (alreadyBuy.IndexOf(goods2) != -1)
        {
            tempOBJ[1].SetActive(false);
        }

        if (alreadyBuy.IndexOf(goods3) != -1)
        {
            tempOBJ[2].SetActive(false);
        }
        // Example: with one gift bought allPage becomes 2, so a nowPage of 3 resets to 1 while a
        // nowPage of 2 is kept.
        allPage = 3 - alreadyBuy.Count;
        if (allPage < nowPage)
        {
            nowPage = 1;
        }

        tempOBJ[0].transform.parent.GetComponent<UIGrid>().repositionNow = true; //设置显示隐藏物体的位置变化

        SetPerItem(goods1, icon1, iconNum1);
        SetPerItem(goods2, icon2, iconNum2);
        SetPerItem(goods3, icon3, iconNum3);
    }

    /// <summary>
    /// Fills one gift card. The mall entry's detail must list at least four items, and whichY needs
    /// four sprites for their icons. whichN needs five entries: entry 0 holds a FourNum child for
    /// the cost, entries 1 to 3 show items two to four by name and count, and entry 4 shows hotType
    /// as the original price.
    /// </summary>
    public void SetPerItem(int id, GameObject[] whichY, GameObject[] whichN)
    {
        MallConfig tmall = MallGoods.getMallGoodsById(id);
        List<CommonItemNum> itemList = ArrayUtil.GetItemList(tmall.detail);
        ItemInfo info1 = Items.getItemById(itemList[0].itemId);
        ItemInfo info2 = Items.getItemById(itemList[1].itemId);
        ItemInfo info3 = Items.getItemById(itemList[2].itemId);
        ItemInfo info4 = Items.getItemById(itemList[3].itemId);
        whichY[0].GetComponent<UISprite>().spriteName = info1.ImgID.ToString();
        whichY[1].GetComponent<UISprite>().spriteName = info2.ImgID.ToString();
        whichY[2].GetComponent<UISprite>().spriteName = info3.ImgID.ToString();
        whichY[3].GetComponent<UISprite>().spriteName = info4.ImgID.ToString();
        whichN[4].GetComponent<UILabel>().text = "礼品原价：" + tmall.hotType + "元宝";
        whichN[0].transform.Find("FourNum").GetComponent<UILabel>().text = tmall.costNum.ToString();
        // Items with UseType 17 show their count divided by 24, rounded up, with a 天 suffix, so 30
        // becomes 2天 and 48 also becomes 2天; other items show the raw count.
        whichN[1].GetComponent<UILabel>().text = "[FCFFE0FF]" + info2.Name + "[-] [F5FF59FF]x " + (info2.UseType == 17 ? Math.Ceiling(itemList[1].itemNum / (float)24) + "天" : itemList[1].itemNum.ToString()) + "[-]";
        whichN[2].GetComponent<UILabel>().text = "[FCFFE0FF]" + info3.Name + "[-] [F5FF59FF]x " + (info3.UseType == 17 ? Math.Ceiling(itemList[2].itemNum / (float)24) + "天" : itemList[2].itemNum.ToString()) + "[-]";
        whichN[3].GetComponent<UILabel>().text = "[FCFFE0FF]" + info4.Name + "[-] [F5FF59FF]x " + (info4.UseType == 17 ? Math.Ceiling(itemList[3].itemNum / (float)24) + "天" : itemList[3].itemNum.ToString()) + "[-]";
    }


    /// 金猪头顶图标动画
    private void IconRun()
    {
        TweenUtil.TweenMove(danTou[0], new Vector3(-392, 50, 0), new Vector3(-392, 88, 0), 2, 0, UITweener.Style.PingPong, UITweener.Method.EaseIn);
        TweenUtil.TweenMove(danTou[1], new Vector3(-392, 50, 0), new Vector3(-392, 88, 3), 2, 0, UITweener.Style.PingPong, UITweener.Method.EaseIn);
        TweenUtil.TweenMove(danTou[2], new Vector3(0, -10, 0), new Vector3(0, 30, 0), 2, 0, UITweener.Style.PingPong, UITweener.Method.EaseOut);
    }

    private void Close(GameObject go)
    {
        instance = null;
        Destroy(gameObject);
        Window_Mall.show(mallType);
        SoundCommon.PlayXinShouLiBaoClose();
    }

    #region 翻页
    private void onLeft(GameObject go)
    {
        nowPage--;
        // Moving left from page 1 wraps to the last page, and moving right past allPage wraps to
        // page 1.
        if (nowPage <= 0)
        {
            nowPage = allPage;
        }
        pageRefresh();
    }

    private void onRight(GameObject go)
    {
        nowPage++;
        if (nowPage > allPage)
        {
            nowPage = 1;
        }
        pageRefresh();
    }
    #endregion

    #region 购买的回调
    private void onGet1(GameObject go)
    {
        Window_Mall.openMall(MallGoods.getMallGoodsById(goods1));
    }
    private void onGet2(GameObject go)
    {
        Window_Mall.openMall(MallGoods.getMallGoodsById(goods2));
    }
    private void onGet3(GameObject go)
    {
        Window_Mall.openMall(MallGoods.getMallGoodsById(goods3));
    }
    #endregion

    #region 动画相关
    private void pageRefresh()
    {
        if (nowPage > 0 && nowPage <= allPage)
        {
            TweenPosition tp = grid.GetComponent<TweenPosition>();
            tp.from = grid.transform.localPosition;
            // Each page is 1920 wide, so page 1 tweens the grid to x 0 and page 3 to x -3840,
            // starting from wherever the grid currently sits.
            tp.to = new Vector3(-(nowPage - 1) * 1920, 0, 0);
            // Resetting before PlayForward restarts the tween even if a previous slide is still
            // running or has finished.
            tp.GetComponent<TweenPosition>().ResetToBeginning();
            tp.GetComponent<TweenPosition>().enabled = true;
            tp.GetComponent<TweenPosition>().PlayForward();
        }
    }
    #endregion
}
