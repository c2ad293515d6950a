/*
 * Shows a per-day reward panel built from a HappySevenDays config, which is held in a static field
 * that outlives the window. setConfig stores the config and calls show. On first use show creates
 * the prefab under "UI Root/Resolution" when IsBuyuGaming is true, or under the hall's MainPanel
 * otherwise, retrying every 0.2 s until that parent exists. setInfo picks the gifts for the
 * current daysFromReg and whether they can be claimed now, and Update counts NextSecond down and
 * calls setInfo again at zero. The submit button either sends the claim request or folds the
 * panel, and rewardResult handles the reply and requests the config again.
 */
using Demo.Buyu.View;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using System.Collections;
using UnityEngine;
namespace Demo.Common.View
{
    public class Window_TomorrowReward : MonoBehaviour
    {
        public static GameObject instance = null;
        /// <summary>
        /// Static so it survives OnClose; until setConfig runs it is a default-constructed config.
        /// </summary>
        private static HappySevenDays configs = new HappySevenDays();
        /// <summary>
        /// When false, show leaves the widget off; because a new instance hides its widget, it then
        /// stays hidden until showWidget is called.
        /// </summary>
        private static bool unlock = true;
        public GameObject info;
        public GameObject infoBody;
        public GameObject widget;
        public GameObject ButtonSubmit;
        public UILabel timer1;
        public UILabel timer2;
        public GameObject[] gifts;
        public GameObject fxKeLingQu;
        /// <summary>
        /// Fractional seconds left, seeded from NextSecond in setInfo and counted down in Update.
        /// </summary>
        float framet;

         void Start()
        {
            UIEventListener.Get(ButtonSubmit).onClick = onButtonSubmit;
            UIEventListener.Get(widget).onClick = showInfoSlow;
            UIEventListener.Get(widget).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(widget).onPress = onPressShowXiaoGuo;
            // When IsBuyuGaming is false, the widget is enlarged and moved to (-880, -160). The
            // panel's fold target moves to the same point, so the panel collapses into the widget.
            if (!Main.IsBuyuGaming())
            {
                widget.GetComponent<UISprite>().width = 130;
                widget.GetComponent<UISprite>().height = 130;
                widget.transform.localPosition = new Vector3(-880, -160, 0);
                infoBody.GetComponent<TweenPosition>().to = new Vector3(-880, -160, 0);
            }
            else
            {
                widget.transform.Find("Xiaoguo2").gameObject.SetActive(true);
            }
            fxKeLingQu.SetActive(false);
        }

        void Update()
        {
            if (framet > 0)
            {
                // NextSecond is written back only when the truncated time left is a whole second
                // below it, so the timer label changes once per second. For example, NextSecond 5
                // with framet 4.7 gives 5 - 4 = 1, so NextSecond becomes 4.
                framet -= Time.deltaTime;
                if (configs.NextSecond - (int)framet >= 1)
                {
                    // When truncation reaches 0 while NextSecond is still 1 or more, both are
                    // zeroed and setInfo runs, switching the panel to its claimable state.
                    if ((int)framet == 0 && configs.NextSecond > 0)
                    {
                        framet = 0;
                        configs.NextSecond = 0;
                        setTimer();
                        setInfo();
                    }
                    else {
                        configs.NextSecond = (int)framet;
                        setTimer();
                    }
                }
            }
        }

        public static Window_TomorrowReward GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            else
            {
                return instance.GetComponent<Window_TomorrowReward>();
            }
        }

        public static int getDaysFromReg()
        {
            return configs.daysFromReg;
        }
        public static void setConfig(HappySevenDays data)
        {
            configs = data;
            show();
        }
        public static void rewardResult(ResultResponse data)
        {
            // reasonCode is reused as the seconds until the next claim, whether or not the claim
            // succeeded.
            configs.NextSecond = (int)data.reasonCode;
            if (data.isSuccessed)
            {
                if (GetOne() != null)
                {
                    for (int i = 0; i < GetOne().gifts.Length; i++)
                    {
                        // Each gift slot flies toward the bag icon, or to the fixed point (470,
                        // -400) when IsBuyuGaming is true.
                        RewardMove.Show(GetOne().gifts[i], Main.IsBuyuGaming() ? new Vector3(470, -400) : FunctionMenu.BagIconPosition);
                    }
                }
                // A reasonCode of 0 destroys the window; any other value only folds the info panel
                // away.
                if (data.reasonCode == 0)
                {
                    
                    if (GetOne() != null)
                    {
                        GetOne().OnClose(null);
                    }
                }
                else if (GetOne() != null)
                {
                    GetOne().doHideInfo();
                }
                PackSender.GetUserInfo();
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
            // Sent on success and on failure alike.
            PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ();
            
        }

        public static void setUnlock(bool data)
        {
            unlock = data;
        }

        public static void show()
        {
            // Nothing is shown while daysFromReg is 0 or below.
            if (configs.daysFromReg > 0)
            {
                if (instance == null)
                {
                    GameObject cell = ResManager.getOne().Load(ResKey.Common_Window_tomorrowReward, string.Empty) as GameObject;
                    instance = GameObject.Instantiate(cell);
                    if (Main.IsBuyuGaming())
                    {
                        Transform trans = GOManager.getOne().Get("UI Root/Resolution") != null ? GOManager.getOne().Get("UI Root/Resolution").transform : null;
                        // Without a parent, the new copy is destroyed and show is queued again in
                        // 0.2 s, repeating until the parent exists; configs stays set across
                        // retries.
                        if (trans == null)
                        {
                            GameObject.Destroy(instance);
                            instance = null;
                            GlobalTaskQueue.AddTask(delegate()
                             {
                                 show();
                             }, 0.2f);

                            return;
                        }
                        instance.transform.parent = trans;
                    }
                    else
                    {
                        if (HallController.GetOne() == null)
                        {
                            GameObject.Destroy(instance);
                            instance = null;
                            GlobalTaskQueue.AddTask(delegate()
                            {
                                show();
                            }, 0.2f);

                            return;
                        }
                        instance.transform.parent = HallController.GetOne().MainPanel.transform;
                    }

                    instance.transform.localPosition = Vector3.zero;
                    instance.transform.localScale = Vector3.one;
                    instance.transform.localEulerAngles = Vector3.zero;
                    
                    // A new instance starts with both the info panel and the widget hidden.
                    Window_TomorrowReward.GetOne().doHideInfo();
                    Window_TomorrowReward.GetOne().hideWidget();
                }
                Window_TomorrowReward.GetOne().setInfo();

                // GetOne is checked again because setInfo may already have cleared instance
                // through OnClose.
                if (GetOne() != null && unlock)
                {
                    Window_TomorrowReward.GetOne().showWidget();
                }
                    
            }
        }

        private void setInfo()
        {
            // alreadyGet is a '|'-separated list of claimed day numbers, compared as strings.
            string[] alreadyget = configs.alreadyGet.Split(new char[] { '|' });
            string gifts = string.Empty;
            // For days 2 to 7, an unclaimed current day shows that day's gifts and forces
            // NextSecond to 0 so they can be claimed now. A claimed day shows the next day's gifts
            // with the server countdown; for example, day 3 with alreadyGet "2|3" shows
            // dayReward_4. Day 1 shows dayReward_2, and a claimed day 7 or any other day count
            // closes the window.
            switch (configs.daysFromReg)
            {
                case 1:
                    gifts = configs.dayReward_2;
                    break;
                case 2:
                    if (System.Array.IndexOf(alreadyget, "2") == -1)
                    {
                        gifts = configs.dayReward_2;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        gifts = configs.dayReward_3;
                    }
                    break;
                case 3:
                    if (System.Array.IndexOf(alreadyget, "3") == -1)
                    {
                        gifts = configs.dayReward_3;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        gifts = configs.dayReward_4;
                    }
                    break;
                case 4:
                    if (System.Array.IndexOf(alreadyget, "4") == -1)
                    {
                        gifts = configs.dayReward_4;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        gifts = configs.dayReward_5;
                    }
                    break;
                case 5:
                    if (System.Array.IndexOf(alreadyget, "5") == -1)
                    {
                        gifts = configs.dayReward_5;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        gifts = configs.dayReward_6;
                    }
                    break;
                case 6:
                    if (System.Array.IndexOf(alreadyget, "6") == -1)
                    {
                        gifts = configs.dayReward_6;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        gifts = configs.dayReward_7;
                    }
                    break;
                case 7:
                    if (System.Array.IndexOf(alreadyget, "7") == -1)
                    {
                        gifts = configs.dayReward_7;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        OnClose(null);
                    }
                    break;
                default:
                    OnClose(null);
                    break;
            }
            setTimer();
            // The countdown restarts from the value chosen above, so a forced 0 stops Update from
            // counting.
            framet = configs.NextSecond;
            if (configs.NextSecond == 0)
            {
                ButtonSubmit.transform.Find("Label").GetComponent<UILabel>().text = "领取奖励";
            }
            else
            {
                ButtonSubmit.transform.Find("Label").GetComponent<UILabel>().text = "我知道了";
            }

            System.Collections.Generic.List<CommonItemNum> listGift = ArrayUtil.GetItemList(gifts);
            for(int i=0;i< listGift.Count;i++)
            {
                // Gifts beyond the number of slots are ignored, and slots beyond the gift list
                // keep whatever they showed before.
                if (this.gifts.Length > i)
                {
                    ItemInfo item = Items.getItemById(listGift[i].itemId);
                    this.gifts[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                    this.gifts[i].transform.Find("Sprite/Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
                    this.gifts[i].transform.Find("Sprite/name").GetComponent<UILabel>().text = item.Name;
                    this.gifts[i].transform.Find("Sprite/num").GetComponent<UILabel>().text = Demo.Lib.FormatOutput.GetItemShow(listGift[i].itemId,listGift[i].itemNum);
                }
            }
        }
        
        private void setTimer()
        {
            string seconStr = TimeUtil.seconds2FormatStr2(configs.NextSecond);
            timer1.text = seconStr;
            // Below one second, the second label shows a claimable text instead of the time.
            if (configs.NextSecond < 1)
            {
                timer2.text = "可领取";
                fxKeLingQu.SetActive(false);
            }
            else {
                timer2.text = seconStr;
                fxKeLingQu.SetActive(false);
            }
        }

        /// <summary>
        /// Same logic as the click handler below, but callable from code without a button. A
        /// NextSecond of 0 sends the claim request; otherwise the panel folds and the widget shows.
        /// </summary>
        public void onButtonSubmit()
        {
            if (configs.NextSecond == 0)
            {
                PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_REQ();
            }
            else
            {
                hideInfoSlow();
                showWidget();
            }
        }
        /// <summary>
        /// Bound to ButtonSubmit in Start.
        /// </summary>
        private void onButtonSubmit(GameObject button)
        {
            if (configs.NextSecond == 0)
            {
                PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_REQ();
            }
            else
            {
                hideInfoSlow();
                showWidget();
            }
        }

        public void showWidget()
        {
            widget.SetActive(true);
        }
        public void hideWidget()
        {
            widget.SetActive(false);
        }

        /// <summary>
        /// Static coroutine, so some MonoBehaviour has to start it; after 0.5 s it opens the panel
        /// only if an instance still exists.
        /// </summary>
        public static IEnumerator showInfo()
        {
            yield return new WaitForSeconds(0.5f);
            if (GetOne() != null)
            {
                GetOne().doShowInfo();
            }
        }

        public void showInfoSlow(GameObject button)
        {
            UserCommitBtn.CommitCheckBtn(CommitButtonType.TomorrowGiftBtn);
            // The panel is raised above others with a fresh depth and sorting order 400 before it
            // is shown.
            info.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            info.GetComponent<UIPanel>().sortingOrder = 400;
            doShowInfo();
            // Playing the tweens in reverse unfolds the panel from the widget.
            infoBody.GetComponent<TweenScale>().PlayReverse();
            infoBody.GetComponent<TweenPosition>().PlayReverse();
            // Removes the deactivate handler that hideInfoSlow adds, so finishing this unfold does
            // not hide the panel again.
            EventDelegate.Remove(infoBody.GetComponent<TweenPosition>().onFinished,doHideInfo);
            
        }

        public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
        {
            if (isPressed)
            {
                SoundCommon.playButton();
                // Squashes the widget vertically to 90% while pressed and restores it on release.
                Button.transform.localScale = new Vector3(1, 0.9f);
            }
            else
            {
                Button.transform.localScale = new Vector3(1, 1);
            }
        }
        public void onHoverShowXiaoGuo(GameObject Button, bool isHover)
        {
            // No hover lift when IsBuyuGaming is true; otherwise the widget rises 10 units on
            // hover and drops back when the pointer leaves.
            if (Main.IsBuyuGaming())
                return;
            if (isHover)
            {
                Button.transform.localPosition += new Vector3(0,10,0);
            }
            else
            {
                Button.transform.localPosition -= new Vector3(0,10,0);
            }
        }

        public void hideInfoSlow()
        {
            infoBody.GetComponent<TweenScale>().PlayForward();
            infoBody.GetComponent<TweenPosition>().PlayForward();
            // doHideInfo deactivates the panel once the fold tween finishes.
            EventDelegate.Add(infoBody.GetComponent<TweenPosition>().onFinished, doHideInfo);
        }

        public void doShowInfo()
        {
            info.SetActive(true);
        }
        public void doHideInfo()
        {
            info.SetActive(false);
        }

        private void OnClose(GameObject button)
        {
            // instance is cleared first so GetOne returns null at once, while Unity destroys the
            // object at the end of the frame.
            instance = null;
            GameObject.Destroy(gameObject);
        }
    }
}
