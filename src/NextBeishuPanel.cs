/*
 * Slide-out panel showing the next cannon multiple the player can unlock, its price and its gold
 * reward. Every tenth frame Update shows either the reward with glow effects when the shell
 * balance covers the price, or a progress bar toward it. OnToggle slides the unlock button out or
 * back, OpenDetail and CloseDetail wrap it, and an opened panel closes itself after three seconds.
 * Unlocking sends a buy request when affordable, otherwise opens the unlock panel.
 */
using UnityEngine;
using System.Collections;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Buyu.View;
using Demo.Buyu.Network;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using System;

public class NextBeishuPanel : MonoBehaviour {
    public UISprite spritePao;
    public GameObject buttonJieSuo;
    public GameObject buttonBg;
    public UILabel labelNextBeishu;

    public GameObject needHide;

    public GameObject spriteGuang;
    public GameObject Texiao;
    public UILabel zengsongNum;
    public Widget_JinDuTiao widgetZuanshi;

    public GameObject ForgePaoButton;
    int maxBeishu;

    int mFrame = 0;
    long lastRoleShell;
    int lastNextBeishu;

    bool isOpen;

    public static NextBeishuPanel GetOne() {
        GameObject go = GOManager.getOne().Get("NextBeishu");
        if (go != null) {
            return go.GetComponent<NextBeishuPanel>();
        }
        return null;
    }

    void Start() {     
        // The last entry of the multiple list counts as the maximum, and the panel destroys itself
        // once the player reaches it.
        maxBeishu = UserCannonBeishu.paoBeishuList[UserCannonBeishu.paoBeishuList.Count - 1].Multiple;

        UIEventListener.Get(buttonBg).onClick = OnToggle;
        UIEventListener.Get(buttonJieSuo).onClick = OnJieSuoPanel;
    }

    void Update() {
        mFrame++;
        if (mFrame % 10 == 0) {
            if (User.Role != null) {
                if (UserInfo.MyCurrentMaxPaoBeishu >= maxBeishu) {
                    Destroy(gameObject);
                }
                int nextBeishu = UserCannonBeishu.GetInfoByBeishu(UserInfo.MyCurrentMaxPaoBeishu).Next;
                if (lastRoleShell != UserInfo.Role.shell || lastNextBeishu != nextBeishu) {
                    labelNextBeishu.text = nextBeishu + "";
                    long gNextPrice = 0;
                    try {
                        // NeedCaiLiao is split on colons and its second field is the price, e.g.
                        // "x:500" gives 500; a missing field or non-numeric text ends this refresh
                        // early.
                        gNextPrice = int.Parse(UserCannonBeishu.GetInfoByBeishu(nextBeishu).NeedCaiLiao.Split(':')[1]);
                    } catch (Exception) {
                        return;
                    }
                    long zengsongShell = UserCannonBeishu.GetInfoByBeishu(nextBeishu).RewardGold;
                    // When affordable, the reward amount and glow replace the progress bar;
                    // otherwise the bar shows shell against price, both cast to int.
                    if (UserInfo.Role.shell >= gNextPrice) {
                        zengsongNum.gameObject.SetActive(true);
                        widgetZuanshi.gameObject.SetActive(false);
                        zengsongNum.text = zengsongShell + "";
                        spriteGuang.SetActive(true);
                        Texiao.SetActive(true);
                    } else {
                        zengsongNum.gameObject.SetActive(false);
                        widgetZuanshi.gameObject.SetActive(true);

                        widgetZuanshi.SetCurr((int)UserInfo.Role.shell);
                        widgetZuanshi.SetTotal((int)gNextPrice);
                      
                        spriteGuang.SetActive(false);
                        Texiao.SetActive(false);
                    }
                }
            }
        }
    }

    public void OnJieSuoPanel(GameObject go) {
        // Enough shell sends the buy request; otherwise the unlock panel opens unless the newbie
        // guide is still running, which shows a toast instead. The detail view is then closed.
        int nextBeishu = UserCannonBeishu.GetInfoByBeishu(UserInfo.MyCurrentMaxPaoBeishu).Next;
        long gNextPrice = int.Parse(UserCannonBeishu.GetInfoByBeishu(nextBeishu).NeedCaiLiao.Split(':')[1]);
        if (UserInfo.Role.shell >= gNextPrice) {
            PackSender.Send_CMD_BUY_CANNONMULTIPLE_REQ();
        } else {
            
            if (NewbieGuide.GetNewbieState()) {
                MessageToast.Show("请先进行完新手引导~", MessageToast.speed.normal, "[73BDEE]");
            }
            else {
                DebugLog.Info("打开面板");
                UnlockPaoBeishuPanel.Show();
            }
        }
        CloseDetail();
    }

    /// <summary>
    /// Returns 0 when the price can't be parsed, which OnToggle treats as not affordable; it also
    /// rewrites the next-multiple label.
    /// </summary>
    long GetNextPrice() {
        int nextBeishu = UserCannonBeishu.GetInfoByBeishu(UserInfo.MyCurrentMaxPaoBeishu).Next;
        labelNextBeishu.text = nextBeishu + "";
        long gNextPrice = 0;
        try {
            gNextPrice = int.Parse(UserCannonBeishu.GetInfoByBeishu(nextBeishu).NeedCaiLiao.Split(':')[1]);
        } catch (Exception) {
            return 0;
        }
        return gNextPrice;
    }

    /// <summary>
    /// Delays opening by 0.2 seconds; OpenDetail starts this only while the panel is closed.
    /// </summary>
    IEnumerator toggle() {
        yield return new WaitForSeconds(0.2f);
        OnToggle(null);
    }

    public void OnToggle(GameObject go) {

        // While the next multiple is affordable, each toggle advances the newbie guide, and an
        // open panel refuses to close, including the timed auto-close, showing tip 5 for 3 seconds
        // if the max multiple is below 10.
        if (UserInfo.Role.shell >= GetNextPrice() && GetNextPrice() > 0) {
            #region 新手引导
            Demo.Buyu.View.NewbieGuide.Step2();

            if (isOpen) {
                if (Demo.Common.Model.UserInfo.MyCurrentMaxPaoBeishu < 10)
                Demo.Buyu.View.GameTipsPanel.Show(5, 3f, true);
                return;
            }
            #endregion
        }
        // Opening restarts the single three-second auto-close and slides the unlock button to
        // local x -320; closing slides it back to -30 and hides needHide only when the 0.3 second
        // tween calls onhide.
        isOpen = !isOpen;
        DebugLog.Info(" isOpen  " + isOpen);
        if (isOpen) {
            lateCloseDetail();
            needHide.SetActive(true);
            Hashtable hash = new Hashtable();
            hash.Add("x", -320);
            hash.Add("isLocal", true);
            hash.Add("time", 0.30f);
            iTween.MoveTo(buttonJieSuo, hash);

        } else { 
            Hashtable hash = new Hashtable();
            hash.Add("x", -30);
            hash.Add("isLocal", true);
            hash.Add("time", 0.30f);
            hash.Add("oncompletetarget", this.gameObject);
            hash.Add("oncomplete", "onhide");
            iTween.MoveTo(buttonJieSuo, hash);
           
        }
    }

    void onhide() {
        needHide.SetActive(false);  
    }

    IEnumerator autoCloseDetail() {
        yield return new WaitForSeconds(3f);
        CloseDetail();
    }

    public void lateCloseDetail() {
        StopCoroutine("autoCloseDetail");
        StartCoroutine("autoCloseDetail");
    }

    public void OpenDetail() {
        if (!isOpen) {
            StartCoroutine(toggle());
        }
    }

    public void CloseDetail() {
        if (isOpen) {
            OnToggle(null);
        }
    }
}
