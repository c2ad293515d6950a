/*
 * Shows the player's info, the online count, a tip line and a single countdown label. Each
 * countdown is an iTween value tween from 15 to 0 over 15 seconds that calls an update method by
 * name on every frame. beginColck first removes any iTween already on this object, so starting one
 * clock replaces the previous one. The update methods act once per whole-second change. The
 * betting clock refreshes bet totals each second, and the settlement clock fires the GoldPanel
 * settlement steps at fixed seconds.
 */
using UnityEngine;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
namespace Demo.NiuNiu.View
{
    public class OtherUIPanel : MonoBehaviour
    {
        public UILabel timer;
        public UISprite myHeadImg;
        public UILabel myNick;
        public UILabel myGold;
        public UILabel allUserNum;
        public UILabel tips;

        /// <summary>
        /// Last whole second seen by each clock. setclock sets it to 16 so the first tick, 15,
        /// counts as a change.
        /// </summary>
        int time1 = 15;
        int time2 = 15;
        int time3 = 15;
        // Use this for initialization
        void Start()
        {
            setUserInfo();
            // The first clock only updates the label.
            beginColck(15, "setTimerLabel", "timeEnd");
        }
        void beginColck(int second, string onupdate, string oncomplete)
        {
            if (this.gameObject.GetComponent<iTween>() != null)
            {
                Destroy(this.gameObject.GetComponent<iTween>());
            }
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", second, "to", 0, "time", second, "onupdate", onupdate, "onupdatetarget", this.gameObject, "oncomplete", oncomplete, "oncompletetarget", this.gameObject));
        }
        void setTimerLabel(float val)
        {
            timer.text = ((int)val).ToString();
        }
        void timeEnd()
        {
        }

        //设置减速的时间计数器1
        public void setclock1()
        {
            time1 = 16;
            beginColck(15, "setTimerLabel1", "timeEnd1");
        }
        /// <summary>
        /// The cast truncates, so 14.7 shows as 14. The bet-total request goes out once per
        /// displayed second, not once per frame.
        /// </summary>
        void setTimerLabel1(float val)
        {
            int temptime = (int)val;
            if (temptime != time1)
            {
                timer.text = temptime.ToString();
                RequestSender.Instance.Send_GET_ALL_BET_GOLD_ARRAY_REQUEST();//每秒刷新押注总额
                if (temptime < 6)
                {
                    SoundNiuNiu.PlayDJSSound();
                }
            }
            time1 = temptime;
        }
        void timeEnd1()
        {
        }

        //2
        public void setclock2()
        {
            time2 = 16;
            beginColck(15, "setTimerLabel2", "timeEnd2");
        }
        void setTimerLabel2(float val)
        {
            int temptime = (int)val;
            if (temptime != time2)
            {
                timer.text = temptime.ToString();
            }
            time2 = temptime;
        }
        void timeEnd2()
        {

        }

        //3
        public void setclock3()
        {
            time3 = 16;
            beginColck(15, "setTimerLabel3", "timeEnd3");
        }
        /// <summary>
        /// The settlement schedule runs GoldDonghua2 at 14, GoldDonghua3 at 13, GoldDonghua4 at 11
        /// and GoldDonghua5 at 9. At 10 and 7 it checks whether jieSuanWan holds exactly 4 entries.
        /// If so, adding a fifth entry makes any later check fail, so the result panel opens only
        /// once.
        /// </summary>
        void setTimerLabel3(float val)
        {
            int temptime = (int)val;
            if (temptime != time3)
            {
                timer.text = temptime.ToString();

                //开金币动画
                if (temptime == 14)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua2();//给庄家筹码回到庄家那里
                }
                if (temptime == 13)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua3();//庄赢，庄飞回庄家那里
                }
                if (temptime == 10)
                {
                    if (NiuNiuController.instance.goldPanelGO.jieSuanWan.Count == 4)
                    {
                        NiuNiuController.instance.goldPanelGO.jieSuanWan.Add(1);
                        NiuNiuController.instance.showResultPanel();
                    }
                }
                if (temptime == 11)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua4();//庄败，庄家给赢的玩家筹码
                }

                if (temptime == 9)
                {
                    NiuNiuController.instance.goldPanelGO.GoldDonghua5();//庄败，庄家的钱给谁，
                }
                if (temptime == 7)
                {
                    if (NiuNiuController.instance.goldPanelGO.jieSuanWan.Count == 4)
                    {
                        NiuNiuController.instance.goldPanelGO.jieSuanWan.Add(1);
                        NiuNiuController.instance.showResultPanel();
                    }
                }
                if (temptime < 6)
                {
                    //播放倒计时音效
                    SoundNiuNiu.PlayDJSSound();
                }
            }
            // Stored whether or not it changed; getTime3 returns this value.
            time3 = temptime;
        }
        void timeEnd3()
        {
        }

        //获取3的时间进度
        public int getTime3()
        {
            return time3;
        }


        public void setUserInfo()
        {
            // The avatar id, turned into text, is used directly as the sprite name.
            myHeadImg.spriteName = User.Role.AvatarId.ToString();
            myNick.text = User.Role.Nick;
            myGold.text = User.Role.Gold.ToString();
        }
        //people count
        public void setUserNum(int num)
        {
            allUserNum.text ="在线玩家："+ num+"人";
        }

        //tips
        public void setTips(string str)
        {
            tips.text = str;
        }
    }
}
