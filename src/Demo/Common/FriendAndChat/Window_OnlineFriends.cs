/*
 * Drives the friends panel's three tabs (friend list, pending requests and blacklist), all drawn
 * into one grid. A tab button or Show sets the static currentFT and redraws the tab highlights.
 * ShowContentLabelByType then writes the capacity text from the player's VIP level and rebuilds
 * rows from the matching FriendAndChatModel dictionary. Rows are Window_OnlineFriendsItem clones
 * of friendItem. The row with its option menu open is recorded in lastIsExpandItem, and this panel
 * collapses it when the list starts scrolling. An online-only toggle hides rows with status 0
 * except on the request tab.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Model;
using DevelopEngine;
using Demo.Common.View;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.FriendAndChat
{
    public class Window_OnlineFriends : MonoBehaviour
    {
        [HideInInspector]
        public GameObject lastIsExpandItem;//上一个被展开的item

        /// <summary>
        /// Static, so the last chosen tab is shared and kept between openings.
        /// </summary>
        public static FriendType currentFT = FriendType.FriendListBtn;
        public UIScrollView scrollView;
        public UIScrollBar scrollBar;
        public GameObject friendListBtn;
        public GameObject friendRequestBtn;
        public GameObject blacklistBtn;
        public UIGrid friendsListGrid;
        public GameObject friendItem;
        public GameObject offlineFriendsBtn;
        public UILabel tipInfoLabel;
        public UILabel friendsNumPercent;
        public UILabel friendsNumByVip;

        /// <summary>
        /// Not reset when switching tabs, so the filter carries over to the next tab shown. The
        /// request tab ignores it.
        /// </summary>
        private bool isOnlyShowOnline = false;
        private List<GameObject> friendItemsList = new List<GameObject>();

        private void Awake()
        {
            UIEventListener.Get(friendListBtn).onClick = OnFriendListBtn;
            UIEventListener.Get(friendRequestBtn).onClick = OnFriendRequestBtn;
            UIEventListener.Get(blacklistBtn).onClick = OnBlacklistBtn;
            UIEventListener.Get(offlineFriendsBtn).onClick = OnOfflineFriendsBtn;

            // Any drag of the scroll view collapses the open option menu.
            scrollView.onStartMove = OnHideExpand;
        }


        /// <summary>
        ///  初始化显示
        /// </summary>
        public void Show(FriendType ft = FriendType.FriendListBtn)
        {
            currentFT = ft;
            ShowCurrentFriendBtn();
            ShowContentLabelByType();
        }

        private void OnFriendListBtn(GameObject btu)
        {
            currentFT = FriendType.FriendListBtn;
            ShowCurrentFriendBtn();
            ShowContentLabelByType();
        }
        private void OnFriendRequestBtn(GameObject btu)
        {
            currentFT = FriendType.FriendRequestBtn;
            ShowCurrentFriendBtn();
            ShowContentLabelByType();
        }

        private void OnBlacklistBtn(GameObject btu)
        {
            
            currentFT = FriendType.BlacklistBtn;
            ShowCurrentFriendBtn();
            ShowContentLabelByType();
        }

        //展示好友/请求/黑名单的提示内容
        public void ShowContentLabelByType()
        {
            int selfvip = UserInfo.Role.viplv;
            int count = MonoSingleton<FriendAndChatModel>.Instance.friendsListDic.Count; //好友数量
            switch (currentFT)
            {
                case FriendType.FriendListBtn:
                    // Below level 10 the text previews the next level's cap. For example, level 3
                    // shows level 4 with a cap of 30.
                    if (selfvip < 10)
                    {
                        friendsNumByVip.text = "[FFFFC5FF]升级至[C06154FF] 贵族" + (selfvip + 1) + "[FFFFC5FF]，好友上限可提升至[C06154FF] " + GetFriendOrBlacklistCount(0, selfvip+ 1) + " [FFFFC5FF]人";
                    }
                    else
                    {
                        friendsNumByVip.text = "好友上限已无法提升";
                    }
                    // Shows the friends dictionary's size over the cap for the current level. For
                    // example, 8 friends at level 0 shows 8/10.
                    friendsNumPercent.text = "好友数量：" + count + "/" + GetFriendOrBlacklistCount(0, selfvip);
                    tipInfoLabel.text = "不显示离线玩家";
                    offlineFriendsBtn.SetActive(true);
                    ShowListContent(MonoSingleton<FriendAndChatModel>.Instance.friendsListDic);
                    break;
                case FriendType.FriendRequestBtn:
                    if (selfvip < 10)
                    {
                        friendsNumByVip.text = "[FFFFC5FF]升级至[C06154FF] 贵族" + (selfvip + 1) + "[FFFFC5FF]，好友上限可提升至[C06154FF] " + GetFriendOrBlacklistCount(0, selfvip+1) + " [FFFFC5FF]人";
                    }
                    else
                    {
                        friendsNumByVip.text = "好友上限已无法提升";
                    }
                    // The request tab also shows the friend count and friend cap, not the number
                    // of requests.
                    friendsNumPercent.text = "好友数量：" + count + "/" + GetFriendOrBlacklistCount(0, selfvip);
                    tipInfoLabel.text = "申请信息最多保存24小时，请及时处理";
                    // The online filter button is hidden on the request tab.
                    offlineFriendsBtn.SetActive(false);
                    ShowListContent(MonoSingleton<FriendAndChatModel>.Instance.friendsRequestDic);
                    break;
                case FriendType.BlacklistBtn:
                    if (selfvip < 10)
                    {
                        friendsNumByVip.text = "[FFFFC5FF]升级至[C06154FF] 贵族" + (selfvip + 1) + "[FFFFC5FF]，黑名单上限可提升至[C06154FF] " + GetFriendOrBlacklistCount(1, selfvip+1) + " [FFFFC5FF]人";
                    }
                    else
                    {
                        friendsNumByVip.text = "黑名单上限已无法提升";
                    }
                    // The blacklist tab recounts from friendBlacklistDic and uses the halved cap
                    // (type 1).
                    count = MonoSingleton<FriendAndChatModel>.Instance.friendBlacklistDic.Count; //黑名单数量
                    friendsNumPercent.text = "黑名单数量：" + count + "/" + GetFriendOrBlacklistCount(1, selfvip);
                    tipInfoLabel.text = "不显示离线玩家";
                    offlineFriendsBtn.SetActive(true);
                    ShowListContent(MonoSingleton<FriendAndChatModel>.Instance.friendBlacklistDic);
                    break;
                default:
                    break;
            }
        }

        
        //往好友列表内添加好友
        public void ShowListContent(Dictionary<uint,FriendsCommonStruct> lstFriends)
        {
            // Old rows are destroyed first so each rebuild starts from an empty list.
            for (int i = 0; i < friendItemsList.Count; i++)
            {
                Destroy(friendItemsList[i].gameObject);
            }
            friendItemsList.Clear();
            foreach (var fr in lstFriends.Keys)
            {
                GameObject a = Instantiate(friendItem) as GameObject;
                a.transform.parent = friendItem.transform.parent;
                a.transform.localPosition = new Vector3(0, 0, 0);
                a.transform.localScale = Vector3.one;
                a.transform.localEulerAngles = Vector3.zero;
                // The row receives its entry and the current tab; the tab decides which buttons
                // the row shows.
                a.GetComponent<Window_OnlineFriendsItem>().SetFriendItemData(lstFriends[fr], currentFT);
                // The name encodes an order. Status 2 with VIP 5 gives "7_5" and status 0 with VIP
                // 5 gives "9_5", so under ordinal name order the higher status comes first, then
                // the higher VIP.
                a.name = (9 - lstFriends[fr].onlineStatus) + "_" + (10 - lstFriends[fr].vipLevel);
                friendItemsList.Add(a);
                a.SetActive(true);
            }
            friendItem.SetActive(false);
            // The filter is reapplied right after a rebuild, since new rows start active.
            ShowToggleLst();
        }

        //vip等级对应着玩家拥有的好友列表的上限
        private int GetFriendOrBlacklistCount(int type, int vipLevel)
        {
            // VIP level maps to the friend cap in tiers: 0 gives 10, 1–3 give 20, 4–6 give 30, 7–9
            // give 40, and 10 gives 60. Any other level falls back to 10.
            int num = 10;
            switch (vipLevel)
            {
                case 0:
                    //白银
                    num = 10;
                    break;
                case 1:
                case 2:
                case 3:
                    //黄金
                    num = 20;
                    break;
                case 4:
                case 5:
                case 6:
                    //铂金
                    num = 30;
                    break;
                case 7:
                case 8:
                case 9:
                    //钻石
                    num = 40;
                    break;
                case 10:
                    //终极
                    num = 60;
                    break;
            }
            // Type 0 returns the friend cap and type 1 half of it, using integer division (level 5
            // gives 15). Any other type returns the friend cap.
            if (type == 0)
            {
                return num;
            }
            else if (type == 1)
            {
                //黑名单数量是好友数量的一半
                return (num / 2);
            }
            else
            {
                return num;
            }
        }

        //点击任何地方点击当前打开的expand要收起来
        public void OnHideExpand()
        {
            // Only the recorded row collapses, and its HideOpt also clears lastIsExpandItem.
            if (lastIsExpandItem != null)
            {
                lastIsExpandItem.GetComponent<Window_OnlineFriendsItem>().HideOpt();
            }
        }


        //显示好友/黑名单/请求三个btn
        private void ShowCurrentFriendBtn()
        {
            // Each tab's "Define" child is left active and its "Current" child turned off. Then
            // only the selected tab's "Current" is turned back on.
            friendListBtn.transform.Find("Define").gameObject.SetActive(true);
            friendListBtn.transform.Find("Current").gameObject.SetActive(false);

            friendRequestBtn.transform.Find("Define").gameObject.SetActive(true);
            friendRequestBtn.transform.Find("Current").gameObject.SetActive(false);

            blacklistBtn.transform.Find("Define").gameObject.SetActive(true);
            blacklistBtn.transform.Find("Current").gameObject.SetActive(false);

            if (currentFT == FriendType.FriendListBtn)
            {
                friendListBtn.transform.Find("Current").gameObject.SetActive(true);
            }
            else if (currentFT == FriendType.FriendRequestBtn)
            {
                friendRequestBtn.transform.Find("Current").gameObject.SetActive(true);
            }
            else if (currentFT == FriendType.BlacklistBtn)
            {
                blacklistBtn.transform.Find("Current").gameObject.SetActive(true);
            }
            
        }

        //只显示在线的玩家
        private void OnOfflineFriendsBtn(GameObject btu)
        {
            // Flips the filter and shows the "Toggle_S" mark while the filter is on.
            isOnlyShowOnline = !isOnlyShowOnline;
            if (!isOnlyShowOnline)
            {
                btu.transform.Find("Toggle_S").gameObject.SetActive(false);
            }
            else
            {
                btu.transform.Find("Toggle_S").gameObject.SetActive(true);
            }
            ShowToggleLst();
        }


        //根据isOnlyShowOnline隐藏或者显示离线列表内容
        private void ShowToggleLst()
        {
            // The request tab always shows offline rows; on the other tabs the filter decides
            // whether they show. Rows with any status other than 0 are not touched here.
            if (!isOnlyShowOnline || currentFT == FriendType.FriendRequestBtn)
            {
                foreach (var item in friendItemsList)
                {
                    if (item.GetComponent<Window_OnlineFriendsItem>().friendData.onlineStatus == 0)
                    {
                        item.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                foreach (var item in friendItemsList)
                {
                    if (item.GetComponent<Window_OnlineFriendsItem>().friendData.onlineStatus == 0)
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
            // The grid is relaid so the layout reflects the visibility changes, and the scrollbar
            // returns to 0.
            friendItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            scrollBar.value = 0;
        }

        //红点提示
        public void SetRequestRedDot()
        {
            // Reads the static hasNewFriendRequest flag. This must be called again whenever the
            // flag changes.
            friendRequestBtn.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewFriendRequest);
        }
    }
}
