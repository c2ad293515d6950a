using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.Controller;

namespace Demo.Common.View
{
    /// <summary>
    /// 28-day sign-in. The server sends the cumulative reward steps (SetData) and the player's
    /// sign-in state (SetLeiJiData); the panel shows how many days are signed, signs today, claims
    /// the cumulative steps reached, and offers a paid re-sign-in (mall type 27) once today is
    /// signed. Both data parts are kept while the panel is closed.
    /// </summary>
    public class Window_SignInPanel : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// The last sign-in state from the server. PackAgent marks chargedToday on a recharge.
        /// </summary>
        public static SignUpDetail detailSign;

        /// <summary>
        /// Date of the last sign-in; MinValue until the first detail reply, so the daily pop-up
        /// asks for the panel then.
        /// </summary>
        public static DateTime lastSign = DateTime.MinValue;

        static List<LeiJiSignUpConfig> leijiConfigs = new List<LeiJiSignUpConfig>();

        /// <summary>
        /// The cumulative step whose claim was sent last, until the next state reply.
        /// </summary>
        static int pendingLeiJi = 0;

        public GameObject buttonClose;
        public GameObject buttonSign;
        public GameObject buttonReSign;
        public UILabel labelSignDays;
        public GameObject leijiPrefab;

        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonSign).onClick = OnSign;
            UIEventListener.Get(buttonReSign).onClick = OnReSign;
        }

        public static Window_SignInPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_SignInPanel>();
            }
            return null;
        }

        public static void Show()
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_SignInPanel);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().setContent();
            // Config and state are asked again on every open, so the panel shows the server's
            // current view once the replies arrive.
            QianDaoController.Send_CMD_SIGNUP_CONFIG_REQ();
            QianDaoController.Send_CMD_SIGNUP_USERDETAIL_REQ();
        }

        public static void SetData(List<LeiJiSignUpConfig> configs)
        {
            leijiConfigs = configs ?? new List<LeiJiSignUpConfig>();
            leijiConfigs.Sort((a, b) => a.days.CompareTo(b.days));
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        public static void SetLeiJiData(SignUpDetail detail)
        {
            detailSign = detail;
            // There is no reply of its own to a cumulative claim: the state asked right after it
            // shows the step as claimed, and only then is its reward shown.
            if (pendingLeiJi > 0 && LeiJiClaimed(pendingLeiJi))
            {
                for (int i = 0; i < leijiConfigs.Count; i++)
                {
                    if (leijiConfigs[i].days == pendingLeiJi)
                    {
                        Window_OpenGift.show(leijiConfigs[i].reward, "累计签到奖励", "累计签到" + pendingLeiJi + "天", 0, null, Window_OpenGift.titleType.congregation, "领 取");
                    }
                }
            }
            pendingLeiJi = 0;
            lastSign = detail.lastSignTime > 0 ? new DateTime(detail.lastSignTime) : DateTime.MinValue;
            if (GetOne() != null)
            {
                GetOne().setContent();
            }
        }

        /// <summary>
        /// True when today (server time) has been signed: the server says so, or the last sign-in
        /// falls on today.
        /// </summary>
        public static bool SignedToday()
        {
            DateTime now = Handle_CMD_SYSTIME_GET_REP.SYSTIME > 0 ? new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME) : DateTime.Now;
            return detailSign.todaySigned || lastSign.Date >= now.Date;
        }

        /// <summary>
        /// True when the cumulative step for days has already been claimed.
        /// </summary>
        public static bool LeiJiClaimed(int days)
        {
            if (string.IsNullOrEmpty(detailSign.leijiGet))
            {
                return false;
            }
            string[] got = detailSign.leijiGet.Split('|');
            for (int i = 0; i < got.Length; i++)
            {
                if (got[i].Trim() == days.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        void setContent()
        {
            bool signed = SignedToday();
            labelSignDays.text = detailSign.signDays.ToString();
            buttonSign.SetActive(!signed);
            buttonReSign.SetActive(signed && getReSignGoods().goodsId > 0);

            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            leijiPrefab.SetActive(true);
            for (int i = 0; i < leijiConfigs.Count; i++)
            {
                LeiJiSignUpConfig c = leijiConfigs[i];
                GameObject row = WindowLoader.CloneRow(leijiPrefab);
                leijiPrefab.SetActive(true);
                WindowLoader.SetText(row, "days", c.days + "天");
                List<CommonItemNum> items = ArrayUtil.GetItemList(c.reward);
                WindowLoader.SetText(row, "reward", items.Count > 0 ? FormatOutput.GetItemShow(items[0].itemId, items[0].itemNum) : string.Empty);
                WindowLoader.SetSprite(row, "icon", items.Count > 0 ? items[0].itemId.ToString() : string.Empty);
                bool claimed = LeiJiClaimed(c.days);
                bool reached = detailSign.signDays >= c.days;
                Transform get = row.transform.Find("ButtonGet");
                if (get != null)
                {
                    get.gameObject.SetActive(reached && !claimed);
                    GameObjectData.Get(get.gameObject).SetValue(c.days);
                    UIEventListener.Get(get.gameObject).onClick = OnGetLeiJi;
                }
                Transform done = row.transform.Find("claimed");
                if (done != null)
                {
                    done.gameObject.SetActive(claimed);
                }
                rows.Add(row);
            }
            leijiPrefab.SetActive(false);
            WindowLoader.Reposition(leijiPrefab);
        }

        static MallConfig getReSignGoods()
        {
            List<MallConfig> list = MallGoods.getMallGoodsList(27);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return default(MallConfig);
        }

        void OnSign(GameObject go)
        {
            if (SignedToday())
            {
                MessageToast.Show("今天已经签到过了", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            QianDaoController.Send_CMD_SIGNUP_USERSIGN_REQ();
        }

        /// <summary>
        /// The paid re-sign-in is a mall purchase; Window_Mall checks the yuanbao and confirms.
        /// </summary>
        void OnReSign(GameObject go)
        {
            MallConfig goods = getReSignGoods();
            if (goods.goodsId > 0)
            {
                Window_Mall.openMall(goods);
            }
        }

        void OnGetLeiJi(GameObject go)
        {
            int days = (int)GameObjectData.Get(go).GetValue();
            pendingLeiJi = days;
            QianDaoController.Send_CMD_SIGNUP_LEIJIREWARD_REQ(days);
            QianDaoController.Send_CMD_SIGNUP_USERDETAIL_REQ();
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }

        /// <summary>
        /// Sign-in reply: reward is the reward text "itemId:num|...". The state is asked again so
        /// the panel shows today as signed.
        /// </summary>
        public void PopJiangLi(string reward)
        {
            Window_OpenGift.show(reward, "签到成功", "恭喜您获得签到奖励", 0, null, Window_OpenGift.titleType.congregation, "领 取");
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            QianDaoController.Send_CMD_SIGNUP_USERDETAIL_REQ();
        }

        /// <summary>
        /// VIP daily presents reply: reward text "itemId:num|...".
        /// </summary>
        public static void PopVipPresents(string reward)
        {
            Window_OpenGift.show(reward, "贵族每日礼包", "恭喜您领取贵族每日礼包", 0, null, Window_OpenGift.titleType.congregation, "领 取");
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
            DragonBall_Old.isPushing = false;
        }
    }
}
