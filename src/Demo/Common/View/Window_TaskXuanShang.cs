/*
 * Plays a timed, server-driven bounty sequence. The static show accepts a start packet, marks a
 * run active and starts lateLoad, which resets seat markers, builds the required and collected
 * item tables, steps through intro panels and then runs a LeanTween countdown of LimitSec seconds.
 * During the run setTaskInfo refreshes the local player's counts and the ranked seat markers. The
 * run ends through someoneDone, which plays the winner and reward steps, or through the countdown
 * reaching zero, which plays the failure step. isTasking admits one run at a time and lets only
 * the first of the two endings act.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using Demo.Lib;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using System;
using Demo.Common.Model;
using Demo.Common.Network;
using System.Collections;
using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// 悬赏任务
    /// </summary>
    public class Window_TaskXuanShang : MonoBehaviour
    {
        /// <summary>
        /// Set in Start; every static entry point does nothing while it is null, so packets that
        /// arrive before the object starts are dropped.
        /// </summary>
        public static GameObject instance = null;

        /// <summary>
        /// Set by show and cleared by someoneDone or endColck; setTaskInfo and someoneDone ignore
        /// packets while it is false.
        /// </summary>
        bool isTasking = false;//是否正在执行任务
        /// <summary>
        /// 第一步 开始
        /// </summary>
        public GameObject step1;
        /// <summary>
        /// 第二步 3秒倒计数
        /// </summary>
        public GameObject step2;
        /// <summary>
        /// 第三步 离开提示
        /// </summary>
        public GameObject step3;
        /// <summary>
        /// 第四步 清单界面
        /// </summary>
        public GameObject step4;
        /// <summary>
        /// 第五步 有人完成
        /// </summary>
        public GameObject step5;
        /// <summary>
        /// 第六步 显示奖励
        /// </summary>
        public GameObject step6;
        /// <summary>
        /// 第五步补充 没人完成
        /// </summary>
        public GameObject step5failed;
        public GameObject step3_3;
        public GameObject step3_2;
        public GameObject step3_1;
        public GameObject step4_time;
        public GameObject[] step4_fish_img;
        public GameObject[] step4_fish_num;
        public GameObject[] step4_site;
        public GameObject[] step4_site_num;

        public GameObject[] step5_site;
        public GameObject step5_nick;

        public GameObject step6_xiangzi;
        public GameObject step6_Reward;
        public GameObject[] step6_site;

        XuanshangConfigStart XuanshangConfig;//任务数据包
        /// <summary>
        /// Maps item id to required count, parsed from Requir in lateLoad; its enumeration order
        /// decides which display slot each item uses.
        /// </summary>
        Dictionary<int, int> needFish = new Dictionary<int, int>();
        /// <summary>
        /// Maps item id to the local player's current count. It is seeded with 0 for each required
        /// id, so setTaskFishInfo can look up every key.
        /// </summary>
        Dictionary<int, int> hasFish = new Dictionary<int, int>();
        void Start()
        {
            instance = gameObject;
            // When isPlayingJingDianType is true, starting the object also requests the next
            // new-player task and shows Window_TomorrowReward.
            if (Game.GetOne().isPlayingJingDianType())
            {
                PackSender.Send_CMD_NEWPLAYERTASK_GETNEXT_REQ();
                Window_TomorrowReward.show();
            }
               
        }

        public static Window_TaskXuanShang GetOne()
        {
            if (instance != null)
                return instance.GetComponent<Window_TaskXuanShang>();

            return null;
        }

        /// <summary>
        /// 获取到悬赏任务广播
        /// </summary>
        /// <param name="data"></param>
        public static void show(XuanshangConfigStart data)
        {
            DebugLog.Info("收到悬赏任务: XuanshangId->" + data.XuanshangId + ",LimitSec->" + data.LimitSec + ",Requir->" + data.Requir);
            // A start packet is dropped when no instance exists or a run is already active, which
            // covers the intro as well as the countdown.
            if (instance != null&&!GetOne().isTasking)
            {
                GetOne().isTasking = true;
                GetOne().XuanshangConfig = data;
                GetOne().StartCoroutine(GetOne().lateLoad());
            }
            // Runs whether or not the packet was accepted; onClose shows that window again when a
            // run ends.
            Window_BeginnersXuanShang.hideBXS();
        }
        
        /// <summary>
        /// 设置任务里面的信息
        /// </summary>
        /// <param name="data"></param>
        public static void setTaskInfo(XuanshangUpdate data)
        {
            if (instance != null && GetOne().isTasking)
            {
                DebugLog.Info("更新了悬赏任务: userId->" + data.userId + ",detail->" + data.detail);
               
                // Counts in detail replace stored values rather than adding to them, so each
                // update carries totals. For example, a count of 3 for item 5 makes its slot read
                // 3/10 when 10 are required.
                if (data.userId == UserInfo.Role.Id)
                {
                    List<CommonItemNum> listItem = ArrayUtil.GetItemList(data.detail);
                    for (int i = 0; i < listItem.Count; i++)
                    {
                        GetOne().hasFish[listItem[i].itemId] = (int)listItem[i].itemNum;  
                    }
                    GetOne().setTaskFishInfo();
                }
                
                int pit;
               
                // The four ranked entries are handled alike. A user id of 0 or below means the
                // rank is empty, seat 0 is accepted only when it belongs to the local player, and
                // a marker appears only once that user has at least one item. Markers are hidden
                // again only by the next lateLoad, so only their rank text changes between
                // updates.
                if (data.userId_1 > 0)
                {
                    pit = User.GetInstance(data.userId_1).Pit;
                    DebugLog.Info("第1名: userId->" + data.userId_1 + ",fishNum->" + data.fishNum_1 + ",座位->" + pit);
                    if (pit > 0 || (pit == 0 && data.userId_1 == UserInfo.Role.Id))
                    {
                        if (data.fishNum_1 > 0)
                        {
                            GetOne().step4_site[pit].SetActive(true);
                            GetOne().step4_site_num[pit].GetComponent<UILabel>().text = "1";
                        }
                    }
                }
                if (data.userId_2 > 0)
                {
                    pit = User.GetInstance(data.userId_2).Pit;
                    DebugLog.Info("第2名: userId->" + data.userId_2 + ",fishNum->" + data.fishNum_2 + ",座位->" + pit);
                    if (pit > 0 || (pit == 0 && data.userId_2 == UserInfo.Role.Id))
                    {
                        if (data.fishNum_2 > 0)
                        {
                            GetOne().step4_site[pit].SetActive(true);
                            GetOne().step4_site_num[pit].GetComponent<UILabel>().text = "2";
                        }
                    }
                }
                if (data.userId_3 > 0)
                {
                    pit = User.GetInstance(data.userId_3).Pit;
                    DebugLog.Info("第3名: userId->" + data.userId_3 + ",fishNum->" + data.fishNum_3 + ",座位->" + pit);
                    if (pit > 0 || (pit == 0 && data.userId_3 == UserInfo.Role.Id))
                    {
                        if (data.fishNum_3 > 0)
                        {
                            GetOne().step4_site[pit].SetActive(true);
                            GetOne().step4_site_num[pit].GetComponent<UILabel>().text = "3";
                        }
                    }
                }
                if (data.userId_4 > 0)
                {
                    pit = User.GetInstance(data.userId_4).Pit;
                    DebugLog.Info("第4名: userId->" + data.userId_4 + ",fishNum->" + data.fishNum_4 + ",座位->" + pit);
                    if (pit > 0 || (pit == 0 && data.userId_4 == UserInfo.Role.Id))
                    {
                        if (data.fishNum_4 > 0)
                        {
                            GetOne().step4_site[pit].SetActive(true);
                            GetOne().step4_site_num[pit].GetComponent<UILabel>().text = "4";
                        }
                    }
                }
            }
        }
        private void setTaskFishInfo()
        {

            int i = 0;
            foreach (KeyValuePair<int, int> fishInfo in needFish)
            {
                // Slots follow needFish order, and required items beyond the number of slots are
                // not shown. An item with no FishImg entry gets an empty sprite name.
                if (step4_fish_num.Length > i)
                {
                    step4_fish_img[i].GetComponent<UISprite>().spriteName = FishBase.FishImg.ContainsKey((FishType)fishInfo.Key) ? FishBase.FishImg[(FishType)fishInfo.Key] : string.Empty;
                    step4_fish_num[i].GetComponent<UILabel>().text = hasFish[fishInfo.Key]+"/"+fishInfo.Value;
                }
                i++;
            }
        }
        /// <summary>
        /// 谁完成了悬赏任务
        /// </summary>
        /// <param name="data"></param>
        public static void someoneDone(XuanshangEnd data)
        {
            if (instance != null && GetOne().isTasking)
            {
                int pit = User.GetInstance(data.userId).Pit;
                DebugLog.Info("有人完成了悬赏任务: userId->" + data.userId + ",itemId->" + data.itemId + ",itemNum->" + data.itemNum + ",pit->" + pit);
                // Seat 0 belonging to another user ends the run at once with no winner animation,
                // matching the seat-0 rule in setTaskInfo.
                if (pit == 0 && data.userId != UserInfo.Role.Id)
                {
                    GetOne().isTasking = false;
                    GetOne().step4.SetActive(false);
                    GetOne().step1.SetActive(false);
                    GetOne().onClose();
                    return;
                }
                // The nickname is wrapped in NGUI color tags for the label. isTasking is cleared
                // right after the coroutine starts, so when the still-running countdown reaches
                // zero it finds false and skips the failure step.
                GetOne().StartCoroutine(GetOne().goOnLoad(pit, data.itemId, (int)data.itemNum, "[FFFFFFFF]“[-][FFFE92FF]" + User.GetInstance(data.userId).NickName + "[-][FFFFFFFF]”[-]"));
                GetOne().isTasking = false;
            }
        }

        private IEnumerator lateLoad()
        {
            // Markers left from the previous run are hidden before anything is shown.
            for(int i = 0; i < step4_site.Length;i++){
				step4_site[i].SetActive(false);
            }
            for (int i = 0; i < step5_site.Length; i++){
                step5_site[i].SetActive(false);
            }
            for (int i = 0; i < step6_site.Length; i++){
                step6_site[i].SetActive(false);
            }

            needFish.Clear();
            hasFish.Clear();
            List<CommonItemNum> needFishList = ArrayUtil.GetItemList(XuanshangConfig.Requir);
            for (int i = 0; i < needFishList.Count; i++)
            {
                needFish[needFishList[i].itemId] = (int)needFishList[i].itemNum;
                hasFish[needFishList[i].itemId] = 0;
            }
            setTaskFishInfo();

            step1.SetActive(true);
            // Each tween is reset before it is enabled and played, so a repeat run starts from the
            // beginning instead of where the last one ended.
            step1.GetComponent<TweenPosition>().ResetToBeginning();
            step1.GetComponent<TweenScale>().ResetToBeginning();
            step1.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step1.GetComponent<TweenPosition>().enabled = true;
            step1.GetComponent<TweenScale>().enabled = true;
            step1.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step1.GetComponent<TweenPosition>().PlayForward();
            step1.GetComponent<TweenScale>().PlayForward();
            step1.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            // Timeline: 3 s for step1, 3 s for step2, then 1 s for each of the three step3 frames,
            // so the list appears about 9 seconds after show.
            yield return new WaitForSeconds(3f);
            step2.SetActive(true);
            step2.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step2.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step2.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(3f);
            step2.SetActive(false);
            step3.SetActive(true);
            step3_3.SetActive(true);
            yield return new WaitForSeconds(1f);
            step3_3.SetActive(false);
            step3_2.SetActive(true);
            yield return new WaitForSeconds(1f);
            step3_2.SetActive(false);
            step3_1.SetActive(true);
            yield return new WaitForSeconds(1f);
            step3_1.SetActive(false);
            step3.SetActive(false);
            step4.SetActive(true);
            step4.GetComponent<TweenPosition>().ResetToBeginning();
            step4.GetComponent<TweenPosition>().enabled = true;
            step4.GetComponent<TweenPosition>().PlayForward();
            // The countdown starts only now, so LimitSec is measured from when the list appears,
            // not from when the packet arrived.
            beginColck(XuanshangConfig.LimitSec, setColck);
        }

        /// <summary>
        /// 开启倒计时
        /// </summary>
        /// <param name="second">seconds</param>
        private void beginColck(int second, Action<float> onupdate)
        {
            // LeanTween.value animates a float from second down to 0 over second seconds on this
            // object and passes each value to onupdate; for example, 90 runs for 90 seconds.
            LeanTween.value(this.gameObject, onupdate, second, 0, second);
        }

        /// <summary>
        /// 设置倒计时
        /// </summary>
        /// <param name="val"></param>
        private void setColck(float val)
        {
            // The value is truncated, so 89.7 shows as 89, which second2String renders as 01:29.
            step4_time.GetComponent<UILabel>().text = second2String((int)val);
            // Detects the end by an exact 0, which depends on the tween's last update delivering
            // its end value.
            if (val == 0)
            {
                endColck();
            }
        }

        /// <summary>
        /// 倒计时结束
        /// </summary>
        private void endColck()
        {
            // Acts only when no one has completed the run, because someoneDone clears isTasking
            // first in that case.
            if (isTasking)
            {
                StartCoroutine(goOnLoadFailed());
                isTasking = false;
            }
        }

        /// <summary>
        /// 播放第五步
        /// </summary>
        /// <param name="site">鱼塘位置</param>
        /// <param name="Nick">获胜者昵称</param>
        private IEnumerator goOnLoad(int site, int itemId, int itemNum, string Nick)
        {
            step5_nick.GetComponent<UILabel>().text = Nick;
            ItemInfo ItemInfoTmp = Items.getItemById(itemId);
            // The reward line shows the full itemNum, even though the drop below is capped.
            step6_Reward.GetComponent<UILabel>().text = ItemInfoTmp.Name + " x " + itemNum;
            step4.SetActive(false);
            step1.SetActive(false);
            step5.SetActive(true);
            step5_site[site].SetActive(true);
            step5.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step5.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step5.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(3f);
            step5.SetActive(false);
            step6.SetActive(true);
            step6_xiangzi.SetActive(true);
            step6_site[site].SetActive(true);
            
            // Seat 0 here belongs to the local player, because someoneDone returns early for
            // anyone else on seat 0. The reward drops from the box, capped at 10 visuals so that
            // 25 items give 10, with UpdateUserInfo passed as the callback.
            if (site == 0)
            {
                yield return new WaitForSeconds(2f);
                FishBase.ThingsDrops(step6_xiangzi.transform.position, site, itemId, itemNum > 10 ? 10 : itemNum, UpdateUserInfo);
            }
            else
            {
                // Other seats send the box toward a screen corner: seat 1 to (470, 400), seat 2 to
                // (-470, 400) and seat 3 to (-470, -400), with onClose passed as the callback.
                int toX = (site == 0 || site == 1) ? 470 : -470;
                int toY = (site == 1 || site == 2) ? 400 : -400;
                RewardMove.Show(step6_xiangzi, new Vector3(toX, toY), 1f, 2f, onClose);
            }
            step6_xiangzi.SetActive(false);
        }

        /// <summary>
        /// 播放第五步补充
        /// </summary>
        private IEnumerator goOnLoadFailed()
        {
            // Reached only from endColck, when the countdown hits zero while the run is still
            // active; it waits 3 seconds and then closes.
            step1.SetActive(false);
            step4.SetActive(false);
            step5failed.SetActive(true);
            step5failed.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step5failed.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step5failed.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(3f);
            onClose();
        }
        private void onClose()
        {
            // Called by the failure path and the early seat-0 ending, and passed as a callback by
            // the reward path. It hides the last panels and shows Window_BeginnersXuanShang again,
            // undoing the hide in show.
            step5failed.SetActive(false);
            step6.SetActive(false);
            Window_BeginnersXuanShang.showBXS();
        }

        /// <summary>
        /// 设置时间为 第二秒形式
        /// </summary>
        public static string second2String(int second)
        {
            // Formats minutes and seconds with zero padding and drops whole hours: 3725 becomes
            // 125 after % 3600, giving "02:05".
            string f = second % 3600 / 60 < 10 ? "0" + second % 3600 / 60 : string.Empty + second % 3600 / 60;
            string m = second % 3600 % 60 < 10 ? "0" + second % 3600 % 60 : string.Empty + second % 3600 % 60;
            return f + ":" + m;
        }

        private void UpdateUserInfo()
        {
            // Plays a sound, asks the server for fresh user info and bag contents, then closes the
            // sequence.
            SoundCommon.PlayDiamondIn();
            PackSender.GetUserInfo();
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            onClose();
        }

        public static bool getIsTasking()
        {
            // Returns false when no instance exists, so callers need no null check.
            bool isTa = false;
            if (GetOne() != null)
                isTa = GetOne().isTasking;
            return isTa;
        }
    }
}
