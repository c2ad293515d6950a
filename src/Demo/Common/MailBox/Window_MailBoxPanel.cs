/*
 * Drives the full-screen mailbox: a mail list on the left, and on the right the selected mail's
 * text, up to four reward icons and one button that either collects the rewards or deletes the
 * mail. Show creates a single panel instance held in the static instance field, picks the first
 * mail in MailBoxModel.mailListDic and calls ShowMailList, which rebuilds the list and then fills
 * the detail side. currentMailId links the list clicks, the detail view and the button handler.
 * The list and the detail view read MailBoxModel for their data, and they update it when a mail is
 * read, collected or deleted.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using LitJson;
using System;

namespace Demo.Common.MailBox
{
    /// <summary>
    /// 邮箱主界面
    /// </summary>
    public class Window_MailBoxPanel : MonoBehaviour
    {
        #region 成员

        /// <summary>
        /// 邮箱面板
        /// </summary>
        public static GameObject instance = null;
        
        /// <summary>
        /// 记录当前选中的邮箱类型
        /// </summary>
        public static GameObject nowtype;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public GameObject closeBtn;

        /// <summary>
        /// 一键领取按钮
        /// </summary>
        public GameObject getAllBtn;

        /// <summary>
        /// 详情界面的领取或者删除按钮
        /// </summary>
        public GameObject singleBtnSp;

        /// <summary>
        /// 左侧的列表界面
        /// </summary>
        public GameObject leftC;

        /// <summary>
        /// 右侧的邮件界面
        /// </summary>
        public GameObject rightC;

        /// <summary>
        /// 空状态
        /// </summary>
        public GameObject emptyMail;

        /// <summary>
        /// LeftItem
        /// </summary>
        public GameObject mailItem;

        /// <summary>
        /// 奖励ITem
        /// </summary>
        public GameObject rewardItem;

        /// <summary>
        /// 右侧详情上的邮箱内容
        /// </summary>
        public UILabel contentMailTitle;

        /// <summary>
        /// 右侧详情上的助力内容
        /// </summary>
        public UILabel contentMailText;

        /// <summary>
        /// 储存所有生成的左侧邮箱列表
        /// </summary>
        private List<GameObject> mailListItems = new List<GameObject>();

        /// <summary>
        /// 储存所有生成的右侧奖励列表
        /// </summary>
        private List<GameObject> rewardListItems = new List<GameObject>();

        /// <summary>
        /// 存储服务器推送邮件
        /// </summary>
        private List<MailList> allHasRewardMail = new List<MailList>();

        /// <summary>
        /// 记录右侧详情显示的左侧的邮件ID
        /// </summary>
        private int currentMailId = 0;

        /// <summary>
        /// 记录右侧单个邮件是删除还是领取
        /// </summary>
        private int singleStatu = 0;

        #endregion

        /// <summary>
        /// Event hookups are made here rather than in Show, because the buttons exist only once the
        /// prefab has been instantiated.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(closeBtn).onClick = OnClose;

            UIEventListener.Get(singleBtnSp).onClick = OnSingleBtnState;

            UIEventListener.Get(getAllBtn).onClick = SendGetMailAllClick;
        }

        /// <summary>
        /// 显示
        /// </summary>
        public static void Show()
        {
            // The prefab is only loaded and parented the first time. Later calls reuse the open
            // panel and only raise its depth and refresh its contents.
            if (instance == null)
            {
                HallController.HideMainPanel(true);
                GameObject oriPrefab = ResManager.getOne().Load(ResKey.MailBox_MailBoxPanel) as GameObject;
                instance = GameObject.Instantiate(oriPrefab) as GameObject; 
                instance.transform.parent = GOManager.getOne().Get(GoKeys.FULL_PATH_RESOLUTION).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;
            }

            // PanelDepth.getDepth is called twice, so the panel and its scroll view each get their
            // own depth value from it.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            instance.transform.Find("body/Left/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("body/Left/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;
            // The first mail in the dictionary's enumeration order is preselected and marked read.
            // This matches ShowMailList, which highlights the first clone it builds from the same
            // Values order.
            List<MailList> nowmail = new List<MailList>(Singleton<MailBoxModel>.Instance.mailListDic.Values);
            if (nowmail.Count > 0)
            {
                GetOne().currentMailId = nowmail[0].ID;
                Singleton<MailBoxModel>.Instance.SetMailReaded(GetOne().currentMailId);
            }
            GetOne().ShowMailList();
        }

        /// <summary>
        /// Returns null while no panel exists, so callers outside the panel must call Show first or
        /// check for null.
        /// </summary>
        public static Window_MailBoxPanel GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_MailBoxPanel>();
        }

        /// <summary>
        /// 展示左侧列表
        /// </summary>
        public void ShowMailList()
        {

            // Clones from the previous build are destroyed before the list is rebuilt, so repeated
            // calls never stack duplicate rows.
            for (int i = 0; i < GetOne().mailListItems.Count; i++)
            {
                Destroy(GetOne().mailListItems[i]);
            }
            mailListItems.Clear();
            leftC.SetActive(false);
            rightC.SetActive(false);
            emptyMail.SetActive(false);
            bool isfirst = true;
            foreach (MailList mailInfo in Singleton<MailBoxModel>.Instance.mailListDic.Values)
            {
                // mailItem is a hidden template row. Each mail gets a clone under the template's
                // own parent, so the parent's UIGrid lays the clones out.
                GameObject mailitem = GameObject.Instantiate(mailItem) as GameObject;
                mailitem.transform.parent = mailItem.transform.parent;
                mailitem.transform.localPosition = Vector3.zero;
                mailitem.transform.localEulerAngles = Vector3.zero;
                mailitem.transform.localScale = Vector3.one;
                // isChoose is set before SetMailInfoData because that call ends with IsChooseHigh,
                // which draws the highlight from the flag.
                if (isfirst)
                {
                    mailitem.GetComponent<Window_MailListItem>().isChoose = true;
                    Singleton<MailBoxModel>.Instance.lastMailItemInfo = mailitem;
                    isfirst = false;
                }


                mailitem.GetComponent<Window_MailListItem>().SetMailInfoData(mailInfo);
                UIEventListener.Get(mailitem).onClick = MailItemInfo;
                mailitem.SetActive(true);
                mailListItems.Add(mailitem);
            }
            // The template is hidden after cloning, so only the real rows are shown once the grid
            // repositions.
            mailItem.SetActive(false);
            mailItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // The empty state appears only when no rows were built and lastMailItemInfo is also
            // null. OnSingleBtnState clears that reference when the last mail is deleted.
            if (mailListItems.Count == 0 && Singleton<MailBoxModel>.Instance.lastMailItemInfo == null)
            {
                emptyMail.SetActive(true);
            }
            else
            {
                leftC.SetActive(true);
                rightC.SetActive(true);
                ShowSingleMailInfo(GetOne().currentMailId);
            }
        }

        /// <summary>
        /// 单个邮箱的详情
        /// </summary>
        /// <param name="mailID"></param>
        public void ShowSingleMailInfo(int mailID)
        {
            // Unknown ids are ignored and leave the detail side showing its previous content. This
            // covers the case where currentMailId is still 0 because no mail has been selected
            // yet.
            if (Singleton<MailBoxModel>.Instance.mailListDic.ContainsKey(mailID) == false)
            {
                return;
            }
            MailList mailInfo = Singleton<MailBoxModel>.Instance.mailListDic[mailID];
            contentMailTitle.text = mailInfo.title;
            contentMailText.text = mailInfo.contentText;
            rewardItem.SetActive(false);
            // The button state is read from the list row whose mail id equals currentMailId.
            // singleBtnStatu 1 means rewards are still waiting to be collected.
            foreach (GameObject go in mailListItems)
            {
                if (go.GetComponent<Window_MailListItem>().seltMallInfo.ID == GetOne().currentMailId)
                {
                    singleStatu = go.GetComponent<Window_MailListItem>().singleBtnStatu;
                    break;
                }
            }

            // State 1 shows the collect button and the reward area. Any other value shows the
            // delete button, hides the rewards and returns before any reward icons are built.
            if (singleStatu == 1)
            {
                singleBtnSp.GetComponent<UISprite>().spriteName = "anniu-xiaohuang";
                singleBtnSp.transform.Find("Label").GetComponent<UILabel>().color = ColorUtil.GetColorByString("93451EFF");
                singleBtnSp.transform.Find("Label").GetComponent<UILabel>().text = "领取";
                rewardItem.transform.parent.parent.gameObject.SetActive(true);

            }
            else
            {
                singleBtnSp.GetComponent<UISprite>().spriteName = "anniu-xiaolv";
                singleBtnSp.transform.Find("Label").GetComponent<UILabel>().color = ColorUtil.GetColorByString("046D00FF");
                singleBtnSp.transform.Find("Label").GetComponent<UILabel>().text = "删除";
                rewardItem.transform.parent.parent.gameObject.SetActive(false);
                return;
            }

            // Old reward clones are destroyed before new ones are built, so switching mails never
            // leaves the previous mail's icons in place.
            for (int i = 0; i < GetOne().rewardListItems.Count; i++)
            {
                Destroy(GetOne().rewardListItems[i]);
            }
            rewardListItems.Clear();
            if (mailInfo.itemList.Length > 0)
            {
                // itemList holds one entry per reward, separated by '|'. Each entry goes to
                // Window_MailRewardItem to be parsed.
                string[] rewardArr = mailInfo.itemList.Split('|');//需领奖内容
                int index = 0;
                foreach (string reward in rewardArr)
                {
                    // index counts the clones built so far. For "a|b|c|d|e", entries a to d are
                    // shown and the loop breaks when it reaches e.
                    if (index > 3)//最多显示4个道具奖励
                    {
                        break;
                    }
                    GameObject rewardObj = GameObject.Instantiate(rewardItem) as GameObject;
                    rewardObj.transform.parent = rewardItem.transform.parent;
                    rewardObj.transform.localEulerAngles = Vector3.zero;
                    rewardObj.transform.localPosition = Vector3.one;
                    rewardObj.transform.localScale = Vector3.one;
                    rewardObj.SetActive(true);
                    rewardListItems.Add(rewardObj);
                    rewardObj.GetComponent<Window_MailRewardItem>().SetRewardItemInfo(reward);
                    index++;

                }
                rewardItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            }
        }

        /// <summary>
        /// 点击左侧邮箱邮件
        /// </summary>
        /// <param name="button"></param>
        public void MailItemInfo(GameObject button)
        {
            // Clicking the row that is already selected does nothing, so the read marking and the
            // detail rebuild below are skipped.
            MailList mailInfo = button.GetComponent<Window_MailListItem>().seltMallInfo;
            if (GetOne().currentMailId == mailInfo.ID)
            {
                return;
            }
            GetOne().currentMailId = mailInfo.ID;
            // The previously selected row is read from the model and un-highlighted, so only one
            // row shows the selection background at a time.
            GameObject mail = Singleton<MailBoxModel>.Instance.lastMailItemInfo;
            if (mail != null)
            {
                mail.GetComponent<Window_MailListItem>().isChoose = false;
                mail.GetComponent<Window_MailListItem>().IsChooseHigh();
            }
            // The mail is marked read both in the model and on the row's own MailList, then the
            // row's icon and status text are redrawn from that flag.
            Singleton<MailBoxModel>.Instance.SetMailReaded(GetOne().currentMailId);
            button.GetComponent<Window_MailListItem>().seltMallInfo.userRead = true;
            button.GetComponent<Window_MailListItem>().MailSpriteStatu();
            button.GetComponent<Window_MailListItem>().GetMailTextStatu();

            button.GetComponent<Window_MailListItem>().isChoose = true;
            button.GetComponent<Window_MailListItem>().IsChooseHigh();

            // lastMailItemInfo is updated only after the detail view is built, so the next click
            // un-highlights this row.
            ShowSingleMailInfo(mailInfo.ID);
            Singleton<MailBoxModel>.Instance.lastMailItemInfo = button;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="button"></param>
        private void OnClose(GameObject button)
        {
            // The main panel is shown again before this panel is destroyed. instance is cleared so
            // the next Show builds a fresh panel.
            HallController.HideMainPanel(false);
            MailBoxModel.Tisp();
            instance = null;
            Destroy(gameObject);
        }



        /// <summary>
        /// 领取全部
        /// </summary>
        /// <param name="go"></param>
        private void SendGetMailAllClick(GameObject go)
        {

            // 0 is passed as the mail id for the collect-all request. The request is only sent
            // when the model reports at least one uncollected mail; otherwise a toast is shown.
            if (Singleton<MailBoxModel>.Instance.isHaveUnReceived())
            {
                RequestSender.Send_CMD_MAIL_GETITEM_REQ(0);
            }
            else
            {
                MessageToast.Show("您已经领过了");
            }
        }

        /// <summary>
        /// 点击删除和领取单个邮件
        /// </summary>
        /// <param name="go"></param>
        private void OnSingleBtnState(GameObject go)
        {
            // singleStatu is re-read from the selected row here, because GetedSingleMail can
            // change a row's state after the detail view was drawn.
            foreach (GameObject gooo in mailListItems)
            {
                if (gooo.GetComponent<Window_MailListItem>().seltMallInfo.ID == GetOne().currentMailId)
                {
                    singleStatu = gooo.GetComponent<Window_MailListItem>().singleBtnStatu;
                    break;
                }
            }
            if (singleStatu == 1)
            {
                // Collecting only sends the request. The row and the detail view change later, in
                // GetedSingleMail.
                RequestSender.Send_CMD_MAIL_GETITEM_REQ(GetOne().currentMailId);
            }
            else

            {
                // Deleting removes the mail from the model right away, without waiting for a
                // reply, and then selects the first remaining mail. When no mail is left,
                // lastMailItemInfo is cleared so ShowMailList shows the empty state.
                RequestSender.Send_CMD_MAIL_DELETE_ONE_REQ(GetOne().currentMailId);
                Singleton<MailBoxModel>.Instance.mailListDic.Remove(GetOne().currentMailId);
                List<MailList> nowmail = new List<MailList>(Singleton<MailBoxModel>.Instance.mailListDic.Values);
                if (nowmail.Count > 0)
                {
                    GetOne().currentMailId = nowmail[0].ID;
                    Singleton<MailBoxModel>.Instance.SetMailReaded(GetOne().currentMailId);
                }
                else
                {
                    Singleton<MailBoxModel>.Instance.lastMailItemInfo = null;
                }
                ShowMailList();
            }
        }

        /// <summary>
        /// Each row that has rewards and has not yet been collected is queued in allHasRewardMail
        /// and marked read and collected in the model. The list is then rebuilt and the queued
        /// rewards are shown one popup at a time.
        /// </summary>
        public void GetedAllMail()
        {
            for (int i = 0; i < mailListItems.Count; i++)
            {
                if (mailListItems[i].GetComponent<Window_MailListItem>().hasRewards && !mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.userReceived)
                {
                    allHasRewardMail.Add(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo);
                    Singleton<MailBoxModel>.Instance.SetMailReaded(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.ID);
                    Singleton<MailBoxModel>.Instance.SetMailuserReceived(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.ID);
                }
            }
            ShowMailList();
            ShowPopReward();

        }
        /// <summary>
        /// Takes the oldest queued mail and opens a gift window for it. ShowPopReward passes itself
        /// as the callback, so each time the callback runs, the next queued mail is shown until the
        /// queue is empty.
        /// </summary>
        private void ShowPopReward()
        {
            if (allHasRewardMail.Count == 0)
            {
                return;
            }
            int acID = allHasRewardMail[0].ID;
            allHasRewardMail.RemoveAt(0);

            Window_OpenGift.show(Singleton<MailBoxModel>.Instance.mailListDic[acID].itemList,
                                        Singleton<MailBoxModel>.Instance.mailListDic[acID].title, Singleton<MailBoxModel>.Instance.mailListDic[acID].contentText, 0,
                                        ShowPopReward, Window_OpenGift.titleType.congregation, "领 取");


        }
        /// <summary>
        /// 更改单个邮箱的领取状态
        /// </summary>
        public void GetedSingleMail(int mailId)
        {
            // The row's singleBtnStatu is set to 0 before ShowSingleMailInfo runs, so the detail
            // view switches to the delete button. mailId must still be a key in mailListDic,
            // because the gift window reads the mail from it directly.
            Singleton<MailBoxModel>.Instance.SetMailuserReceived(mailId);
            foreach (GameObject go in mailListItems)
            {
                if (go.GetComponent<Window_MailListItem>().seltMallInfo.ID == mailId)
                {
                    go.GetComponent<Window_MailListItem>().singleBtnStatu = 0;
                    go.GetComponent<Window_MailListItem>().seltMallInfo.userReceived = true;
                    go.GetComponent<Window_MailListItem>().GetMailTextStatu();
                    break;
                }
            }
            ShowSingleMailInfo(mailId);
            Window_OpenGift.show(Singleton<MailBoxModel>.Instance.mailListDic[mailId].itemList,
                Singleton<MailBoxModel>.Instance.mailListDic[mailId].title, Singleton<MailBoxModel>.Instance.mailListDic[mailId].contentText, 0,
                null, Window_OpenGift.titleType.congregation, "领 取");

        }
    }
}
