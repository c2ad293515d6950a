/*
 * Drives the bonus-fish side button: a sliding detail panel with a prize pool label and a progress
 * bar toward the fish count needed. Update polls JiangJinYuConfig and refreshes the display only
 * when the pool gold or the current fish count changes. OnToggle slides the panel open or shut
 * with iTween and starts a three-second auto-close when it opens. OpenDetail and CloseDetail let
 * other code, such as GameTipsPanel, drive the panel. When the goal is reached and cannotClose is
 * set, the panel stays open.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;
using Demo.Lib;

public class JiangJinYuButton : MonoBehaviour {
    public GameObject buttonOpenPanel;
    public GameObject buttonToggle;
    public Widget_JinDuTiao widgetJinDuTiao;
    public GameObject labelTips;
    public UILabel labelJiangchi;
    public GameObject needHide;

    public GameObject spriteGuang;

    public bool cannotClose = false;

    bool isOpen = false;

    /// <summary>
    /// Both start at -1 so that the first Update with a role present refreshes the display.
    /// </summary>
    int lastCaijinFishNum = -1;
    long lastCaiJinFishGold = -1;

    public static JiangJinYuButton GetOne()
    {
        GameObject jiangJinYuObject = GOManager.getOne().Get("JiangJinYuButton");
        if(jiangJinYuObject != null)
        {
            return jiangJinYuObject.GetComponent<JiangJinYuButton>();
        }
        else
        {
            return null;
        }
    }

    void Start()
    {
        UIEventListener.Get(buttonToggle).onClick = OnToggle;
        UIEventListener.Get(buttonOpenPanel).onClick = OnOpenPanel;
   

        // Any stored value other than "false" keeps the panel from closing once the goal is
        // reached.
        if (LocalStorage.GetString(UserInfo.Role.Id+"JiangJinYu_Cannont_Close") != "false")
        {
            cannotClose = true;

        }

    }

    void Update()
    {
        if (JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold != lastCaiJinFishGold
            || JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum != lastCaijinFishNum)
        {
            if (Demo.Buyu.Model.User.Role != null)
            {
                lastCaiJinFishGold = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold;
                lastCaijinFishNum = JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum;
                labelJiangchi.text = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold.ToString();
                // Below the goal the progress bar is shown; at or above it, the tip label and the
                // glow are shown instead.
                if (JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum < JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
                {
                    labelTips.SetActive(false);
                    widgetJinDuTiao.gameObject.SetActive(true);
                    widgetJinDuTiao.SetCurr(JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum);
                    widgetJinDuTiao.SetTotal(JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum);
                    spriteGuang.SetActive(false);
                }
                else
                {
                    labelTips.SetActive(true);
                    widgetJinDuTiao.gameObject.SetActive(false);
                    spriteGuang.SetActive(true);
                }
            }
        }
    }

    void OnOpenPanel(GameObject go)
    {
        if (Demo.Buyu.View.NewbieGuide.GetNewbieState())
        {
            Demo.Common.View.MessageToast.Show("请先进行完新手引导~",  Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");

            return;
        }
        Demo.Common.View.Window_JiangJinYuPanel.show();
    }



    public void OnToggle(GameObject go)
    {
        // Only blocks closing: with the goal met and cannotClose set, an open panel stays open,
        // including when autoCloseDetail fires.
        if(isOpen && cannotClose == true && 
            JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
        {
            return;
        }
        isOpen = !isOpen;
        DebugLog.Info(" isOpen  "+isOpen);

        if (isOpen )
        {
            // Restarts the three-second auto-close each time the panel opens.
            lateCloseDetail();
            needHide.SetActive(true);

            Hashtable args = new Hashtable();
            args.Add("x", -320);
            args.Add("isLocal", true);
            args.Add("time", 0.3f);
            // Slides to local x -320 in 0.3 seconds; closing slides it back to -30.
            iTween.MoveTo(buttonOpenPanel, args);

        }
        else
        {
            Hashtable args = new Hashtable();
            args.Add("x", -30);
            args.Add("isLocal", true);
            args.Add("time", 0.3f);


            // iTween sends onhide to this object when the closing slide ends, so needHide is
            // hidden only after the motion finishes.
            args.Add("oncompletetarget", this.gameObject);
            args.Add("oncomplete", "onhide");

            iTween.MoveTo(buttonOpenPanel, args);
        }

    }

    void onhide()
    {
        needHide.SetActive(false);
    }


    IEnumerator autoCloseDetail()
    {
        yield return new WaitForSeconds(3.0f);
        CloseDetail();
    }

    public void lateCloseDetail()
    {
        // Stopping by name works because the coroutine was started by name. This restarts the
        // timer instead of running a second one alongside it.
        StopCoroutine("autoCloseDetail");
        StartCoroutine("autoCloseDetail");
    }

    public void OpenDetail()
    {
        // OnToggle is called only when the state differs, so repeated OpenDetail or CloseDetail
        // calls do nothing.
        if (isOpen == false)
        {
            OnToggle(null);
        }
    }

    public void CloseDetail()
    {
        if (isOpen == true)
        {
            OnToggle(null);
        }
    }


    public static void ShowFirstTips()
    {
        if(UserInfo.Role == null)
        {
            return;
        }

        // The per-role flag is set to "true" before tip 6 is shown. The tip is therefore requested
        // at most once per role, even when GameTipsPanel filters it out.
        if (LocalStorage.GetString(UserInfo.Role.Id+"__YIJING_CHOUGUOJIANGLE__")!="true"&&
           JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
        {
            LocalStorage.SetString(UserInfo.Role.Id+"__YIJING_CHOUGUOJIANGLE__", "true");
            Demo.Buyu.View.GameTipsPanel.Show(6);
            
        }
    }

}
