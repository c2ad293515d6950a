/*
 * Runs the mail window: it keeps a shared static mail list, builds one row per mail that is not
 * both read and received, and sends claim requests to the server. The flow is setMailList to store
 * data, show to create or raise the window and rebuild rows, openMail to send a claim, and
 * openMailBack to apply the server reply. Because instance, mailList and hasNewMail are static,
 * the reply handler can update state and the new-mail flag while the window is closed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.Model;
using Object = UnityEngine.Object;

namespace Demo.Common.View
{
    public class Window_Mail : MonoBehaviour
    {
        /// <summary>
        /// The live window object, or null when it is closed. show creates it and OnClose clears
        /// it, so GetOne works only while it is non-null.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// Shared mail data. setMailReaded and setMailuserReceived edit its entries in place, and
        /// showMailList reads it to rebuild the rows.
        /// </summary>
        public static List<MailList> mailList = new List<MailList>();
        public GameObject ButtonClose;
        public GameObject mailItemPrefab;
        public GameObject ButtonMailItemGetAll;
        private static UIEventListener.VoidDelegate mx;
        private static UIEventListener.VoidDelegate mz;
        /// <summary>
        /// Rows cloned by the last showMailList call. They are destroyed before each rebuild so
        /// rows are not duplicated.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();
        public static GameObject nowtype = null;
        /// <summary>
        /// True while any mail in mailList is unread. tisp recomputes it after every change to the
        /// list.
        /// </summary>
        public static bool hasNewMail = false;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            // Data 0 on the claim-all button tells openMail, the server and openMailBack to act on
            // every mail at once.
            GameObjectData.Get(ButtonMailItemGetAll).SetValue(0);
            UIEventListener.Get(ButtonMailItemGetAll).onClick = openMail;
        }

        public static Window_Mail GetOne()
        {
            return Window_Mail.instance.GetComponent<Window_Mail>();
        }

        public static void show()
        {
            // The window is built only on the first show. Later calls skip this block and only
            // raise its depth and refresh the list.
            if (Window_Mail.instance == null)
            {
                HallController.HideMainPanel(true);
                GameObject prefab_common = ResManager.getOne().Load(ResKey.Common_Window_MailPanel_Window, string.Empty) as GameObject;
                Window_Mail.instance = Object.Instantiate(prefab_common) as GameObject;
                Window_Mail.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                Window_Mail.instance.transform.localPosition = Vector3.zero;
                Window_Mail.instance.transform.localEulerAngles = Vector3.zero;
                Window_Mail.instance.transform.localScale = Vector3.one;
            }

            // The window panel and its scroll-view panel each get a depth from PanelDepth and
            // sorting order 400, so the window draws above the other panels.
            Window_Mail.instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            Window_Mail.instance.GetComponent<UIPanel>().sortingOrder = 400;
            Window_Mail.instance.transform.Find("body/Right/ScrollView").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            Window_Mail.instance.transform.Find("body/Right/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;

            Window_Mail.GetOne().showMailList();
            tisp();
        }

        public static void setMailList(List<MailList> mailListTmp)
        {
            // This only stores the list and recomputes hasNewMail. The rows stay as they are until
            // showMailList runs again.
            Window_Mail.mailList = mailListTmp;
            tisp();
        }

        public void showMailList()
        {
            for (int i = 0; i < Window_Mail.GetOne().cloneGameObject.Count; i++)
            {
                Object.Destroy(Window_Mail.GetOne().cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            foreach (MailList mailObj in Window_Mail.mailList)
            {
                // A mail is skipped only when it is both read and received. A read mail that still
                // has unclaimed rewards keeps its row.
                if (!mailObj.userRead || !mailObj.userReceived)//已读 已领取 不显示
                {
                    GameObject clone_mailItemPrefab = Object.Instantiate(mailItemPrefab) as GameObject;
                    clone_mailItemPrefab.transform.parent = mailItemPrefab.transform.parent;
                    // The row starts far off-screen, and the grid repositioned at the end of this
                    // method sets its real place.
                    clone_mailItemPrefab.transform.localPosition = new Vector3(4000, 2000, 0);
                    clone_mailItemPrefab.transform.localEulerAngles = Vector3.zero;
                    clone_mailItemPrefab.transform.localScale = Vector3.one;
                    clone_mailItemPrefab.SetActive(true);
                    cloneGameObject.Add(clone_mailItemPrefab);
                    clone_mailItemPrefab.transform.Find("title").GetComponent<UILabel>().text = mailObj.title;
                    // createTime is taken as DateTime ticks and shown as month-day.
                    clone_mailItemPrefab.transform.Find("time").GetComponent<UILabel>().text = new DateTime(mailObj.createTime).ToString("MM-dd");
                    GameObjectData.Get(clone_mailItemPrefab).SetValue(mailObj.ID);
                    UIEventListener.Get(clone_mailItemPrefab).onClick = Window_Mail.openMail;
                    //设置领取
                    bool hasItem = false;
                    GameObject itemDemo = clone_mailItemPrefab.transform.Find("rewards").gameObject;
                    if (mailObj.itemList.Length > 0)
                    {
                        // itemList holds entries in the form "id:count" separated by "|". Split
                        // returns at least one element, so hasItem is true for any non-empty
                        // itemList.
                        string[] itemListArr = mailObj.itemList.Split('|');
                        if (itemListArr.Length > 0)
                        {
                            hasItem = true;
                            if (mailObj.userReceived)
                            {
                                clone_mailItemPrefab.transform.Find("Sprite/Sprite").GetComponent<UISprite>().spriteName = "icon-youjianyilingqv";
                            }
                            else
                            {
                                clone_mailItemPrefab.transform.Find("Sprite/Sprite").GetComponent<UISprite>().spriteName = "icon-youjianmeilingqv";
                            }

                            int l = 0;
                            foreach (string itemInfo in itemListArr)
                            {
                                // No more than two rewards are drawn per row. Entries that are not
                                // exactly "id:count" are skipped and do not use up a slot.
                                if (l >= 2)
                                {
                                    break;
                                }
                                string[] itemInfoArr = itemInfo.Split(':');
                                if (itemInfoArr.Length == 2)
                                {
                                    GameObject newItem = Object.Instantiate(itemDemo) as GameObject;
                                    newItem.transform.parent = itemDemo.transform.parent;
                                    // Each reward is shifted 310 units right of the template. The
                                    // first sits at the template x and the second at x+310.
                                    newItem.transform.localPosition = new Vector3(itemDemo.transform.localPosition.x + l * 310, itemDemo.transform.localPosition.y, itemDemo.transform.localPosition.z);
                                    newItem.transform.localEulerAngles = Vector3.zero;
                                    newItem.transform.localScale = Vector3.one;
                                    newItem.SetActive(true);
                                    if (Items.getItemById(int.Parse(itemInfoArr[0])).UseType == 17)//月卡类型
                                    {
                                        // For this item type the count is divided by 24 and
                                        // rounded up, so 30 becomes 1.25, which is shown as 2.
                                        double cc = Math.Ceiling((int.Parse(itemInfoArr[1]) / 24.0f));
                                        newItem.transform.Find("num").GetComponent<UILabel>().text = "x " + cc + "天";
                                    }
                                    else
                                    {
                                        newItem.transform.Find("num").GetComponent<UILabel>().text = "x " + itemInfoArr[1];
                                    }

                                    if (Items.itemDict.ContainsKey(int.Parse(itemInfoArr[0])))
                                    {
                                        UISprite iconSprite = newItem.transform.Find("icon").GetComponent<UISprite>();
                                        ItemInfo iteminfo = Items.getItemById(int.Parse(itemInfoArr[0]));
                                        iconSprite.spriteName = iteminfo.ImgID.ToString();
                                    }

                                    newItem.SetActive(true);
                                    l++;
                                }
                            }
                        }
                    }
                    // The template is hidden after its copies are made, so only the cloned rewards
                    // are visible.
                    itemDemo.SetActive(false);
                    if (hasItem)
                    {
                        clone_mailItemPrefab.transform.Find("Label").gameObject.SetActive(true);
                        clone_mailItemPrefab.transform.Find("Sprite").gameObject.SetActive(true);
                    }
                    else
                    {
                        clone_mailItemPrefab.transform.Find("Label").gameObject.SetActive(false);
                        clone_mailItemPrefab.transform.Find("Sprite").gameObject.SetActive(false);
                    }
                }

            }
            // The noMail placeholder is shown only when no rows were built.
            if (cloneGameObject.Count > 0)
            {
                Window_Mail.instance.transform.Find("body/Right/noMail").gameObject.SetActive(false);
            }
            else
            {
                Window_Mail.instance.transform.Find("body/Right/noMail").gameObject.SetActive(true);
            }
            mailItemPrefab.SetActive(false);
            mailItemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // If the scroll view has moved sideways, a SpringPanel is added or reused to pull it
            // back to the origin.
            if (mailItemPrefab.transform.parent.parent.transform.localPosition.x != 0)
            {
                if (mailItemPrefab.transform.parent.parent.GetComponent<SpringPanel>() != null)
                {
                    mailItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().target = Vector3.zero;
                    mailItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;
                }
                else
                {
                    mailItemPrefab.transform.parent.parent.gameObject.AddComponent<SpringPanel>();
                    mailItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().target = Vector3.zero;
                    mailItemPrefab.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;
                }
            }
        }

        public static void openMail(GameObject button)
        {
            int mailId = (int)GameObjectData.Get(button).Data;
            // An empty list stops only the claim-all request. Any other id is sent to the server
            // without a check.
            if (mailId == 0 && Window_Mail.mailList.Count == 0)
            {
                return;
            }
            PackSender.Send_CMD_MAIL_GETITEM_REQ(mailId);
        }

        public static void openMailBack(GetMailRep getMailRep)
        {
            if (getMailRep.result)
            {
                // A reply with id 0 answers claim-all. Every mail is marked read and received, and
                // the server's reason text is shown.
                if (getMailRep.id == 0)
                {
                    MessageBox.Show("提示", getMailRep.reason, 2, "返回", null, null,
                            "确认", null, null, string.Empty);
                    #region 一键已领取
                    foreach (MailList mObj in Window_Mail.mailList)
                    {
                        setMailReaded(mObj.ID);
                        setMailuserReceived(mObj.ID);
                    }
                    if (Window_Mail.instance != null)
                    {
                        Window_Mail.show();
                    }
                    else
                    {
                        tisp();
                    }
                    #endregion
                }
                else
                {
                    setMailReaded(getMailRep.id);
                    setMailuserReceived(getMailRep.id);
                    if (Window_Mail.instance != null)
                    {
                        // The reward popup is opened before the list is rebuilt. The rebuild then
                        // drops the row, because the mail is now read and received.
                        Window_Mail.GetOne().showMailReward(getMailRep.id);
                        Window_Mail.show();
                    }
                    else
                    {
                        tisp();
                    }
                }
                // After any successful claim, user info and bag contents are requested again so
                // the new rewards show up there.
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
            else
            {
                MessageToast.Show(getMailRep.reason, MessageToast.speed.normal, "[73BDEE]");
            }
        }

        static void tisp()
        {
            Window_Mail.hasNewMail = false;
            foreach (MailList mObj in Window_Mail.mailList)
            {
                if (!mObj.userRead)
                {
                    Window_Mail.hasNewMail = true;
                }
            }
        }

        static void setMailReaded(int id)
        {
            MailList mailObj = new MailList();
            // Only the first entry with a matching id is changed. Writing the copy back keeps the
            // change in the list even if MailList is a value type.
            for (int i = 0; i < Window_Mail.mailList.Count; i++)
            {
                if (id == Window_Mail.mailList[i].ID)
                {
                    mailObj = Window_Mail.mailList[i];
                    mailObj.userRead = true;
                    Window_Mail.mailList[i] = mailObj;
                    break;
                }
            }
        }

        static void setMailuserReceived(int id)
        {
            MailList mailObj = new MailList();
            for (int i = 0; i < Window_Mail.mailList.Count; i++)
            {
                if (id == Window_Mail.mailList[i].ID)
                {
                    mailObj = Window_Mail.mailList[i];
                    mailObj.userReceived = true;
                    Window_Mail.mailList[i] = mailObj;
                    break;
                }
            }
        }

        void showMailReward(int id)
        {
            for (int i = 0; i < Window_Mail.mailList.Count; i++)
            {
                if (id == Window_Mail.mailList[i].ID)
                {
                    // Opens the gift popup with the mail's raw itemList, title and body text.
                    // Nothing happens if the id is not in the list.
                    Window_OpenGift.show(Window_Mail.mailList[i].itemList, Window_Mail.mailList[i].title, Window_Mail.mailList[i].contentText,
                        0, null, Window_OpenGift.titleType.congregation, "领 取");
                    break;
                }
            }
        }

        void OnClose(GameObject button)
        {
            HallController.HideMainPanel(false);
            // Clearing the static reference makes the next show build a new window instead of
            // reusing this destroyed one.
            Window_Mail.instance = null;
            Object.Destroy(this.gameObject);
        }
    }
}
