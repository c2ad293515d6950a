/*
 * Month-card panel driven by static state: isOverdue, MonthCardRewardGet and MonthCardLimitTime
 * decide whether the main button claims the reward, offers a renewal or offers a purchase. Show
 * hides the main hall panel, builds the window once, and remembers a mall type to reopen on close.
 * Close restores the hall, drops the instance and, for a positive mall type, opens that mall.
 * UpdatePlane runs after a reward is granted: it marks the reward taken, shows the gift popup,
 * requests fresh card status and updates an open window. setInfo redraws an open window.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using System;
using Demo.Common.Controller;
using Demo.Lib;

namespace Demo.Common.View
{
    public class window_YueKa : MonoBehaviour
    {
        public static bool isOverdue = true;
        public static GameObject instance;
        public GameObject GetGiftBtn;
        public GameObject CloseBtn;
        public GameObject LastDays;
        public GameObject gifts;
        public GameObject xuGouLabel;
        public GameObject gouMaiLabel;
        public static bool MonthCardRewardGet;
        public static long MonthCardLimitTime;
        static GlobalTaskQueue.DelegateTask ny;
        void Start()
        {
            UIEventListener.Get(GetGiftBtn).onClick = OnGetGift;
            UIEventListener.Get(CloseBtn).onClick = Close;
            
            setButtonText();
            showLimitTimeLabel();
        }

        void setButtonText()
        {
            String tmp;
            
            // The button claims when the card is active and the reward is unclaimed. An active
            // card that is already claimed shows renew, and an expired card shows buy whatever
            // MonthCardRewardGet holds.
            if (canGetGift())
            {
                tmp = "领取礼包";
            }
            else
            {

                if (!isOverdue && MonthCardRewardGet)
                {
                    tmp = "续购";
                }
                else
                {
                    tmp = "购买礼包";
                }
            }

            GetGiftBtn.transform.Find("Label").GetComponent<UILabel>().text = tmp;
        }

        /// <summary>
        /// This is only valid while instance is set, which setInfo and UpdatePlane check before
        /// calling it.
        /// </summary>
        public static window_YueKa GetOne()
        {
            return instance.GetComponent<window_YueKa>();
        }

        /// <summary>
        /// 获取月卡状态
        /// </summary>
        /// <returns>true表示已经购买月卡，false表示未购买月卡</returns>
        public static bool GetYueKaStatus()
        {
            return !isOverdue;
        }

        void OnGetGift(GameObject go)
        {
            
            if (canGetGift())
            {
                GetGift();
            }
            else
            {
                // When nothing can be claimed, the button opens mall goods 89. A goodsId that is
                // not positive means the goods are missing, and a message box is shown instead.
                MallConfig goods = MallGoods.getMallGoodsById(89);
                if(goods.goodsId > 0)
                {
                    Window_Mall.openMall(goods);
                }
                else
                {
                    MessageBox.Show("提示", "商品不存在", 1, "返回", null, null, "确认", null, null, string.Empty, 0, 0);
                }


            }
        }

        

        public static bool canGetGift()
        {

            return !isOverdue && !MonthCardRewardGet;
        }

        public static void GetGift()
        {
            PackSender.Send_CMD_MONTHCARD_GETREWARD_REQ();
        }

        
        static int mallType = -1;

        /// <summary>
        /// A second Show while the window is open keeps the existing window but still hides the
        /// hall and overwrites mallType.
        /// </summary>
        public static void Show(GameObject go = null,int mallTypeTmp = -1)
        {
            HallController.HideMainPanel(true);

            mallType = mallTypeTmp;
            if (instance == null)
            {
                UnityEngine.Object obj = ResManager.getOne().Load(ResKey.Common_Window_YueKaPanel_Window, string.Empty);
                GameObject tmp = obj as GameObject;

                instance = GameObject.Instantiate<GameObject>(tmp);
                if (go == null)
                {
                    go = GOManager.getOne().Get("UI Root/Resolution", string.Empty, false);
                }
                instance.transform.parent = go.transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;

                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
        }

        public static void UpdatePlane()
        {
            MonthCardRewardGet = true;
            
            // The popup's callback sends the VIP daily-presents request.
            Window_OpenGift.show("1:30000|3:20|96:5|97:2", 
                "恭喜", "成功领取月卡", 0,
                PackSender.Send_CMD_VIP_DAILYPRESENTS_REQ,
                Window_OpenGift.titleType.congregation, "领 取");

            // Card status is requested again from the server after the claim.
            PackSender.Send_CMD_MONTHCARD_STATUS_REQ();

            if(instance != null)
            {
                GetOne().GetGiftBtn.transform.Find("Label").GetComponent<UILabel>().text = "续购";
                GetOne().xuGouLabel.SetActive(true);
                GetOne().gouMaiLabel.SetActive(false);
                GetOne().showLimitTimeLabel();
            }
        }

        /// <summary>
        /// 根据月卡数据信息刷新面板
        /// </summary>
        public static void setInfo()
        {
            if(instance != null)
            {
                GetOne().setButtonText();
                GetOne().showLimitTimeLabel();
            }
        }

        void showLimitTimeLabel()
        {
            // Both values are read as DateTime ticks, and the days left are truncated toward zero,
            // so 2.9 days shows 2.
            TimeSpan t = new DateTime(window_YueKa.MonthCardLimitTime) - new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
            LastDays.GetComponent<UILabel>().text = ((int)(t.TotalDays)) + "";
            if (window_YueKa.isOverdue)   // 月卡过期了
            {                
                LastDays.transform.parent.gameObject.SetActive(false);
                gouMaiLabel.SetActive(true);
                xuGouLabel.SetActive(false);
            }
            else                 // 月卡没结束
            {
                LastDays.transform.parent.gameObject.SetActive(true);
                xuGouLabel.SetActive(true);             
                gouMaiLabel.SetActive(false);
            }
        }

        void Close(GameObject go)
        {
            HallController.HideMainPanel(false);

            instance = null;
            Destroy(gameObject);

            // Only a positive mallType reopens the mall, so the default of -1 just closes the
            // panel.
            if(mallType > 0)
            {
                Window_Mall.show(mallType);
            }
            DragonBall_Old.isPushing = false;
        }
    }
}
