/*
 * Private chat window with a left list of partners and a right list of messages for the partner
 * whose id is in the static currentChattingID. All data is read from FriendAndChatModel.Instance.
 * Show rebuilds both lists and the header. Clicking a list item runs RefreshChatContentById, which
 * swaps the content and moves the highlight. Both lists are built by cloning a template
 * (friendListItem or messageItem) into the template's parent, keeping the clones for destruction
 * on the next rebuild, then hiding the template and asking the UIGrid to reposition. The buttons
 * wired in Start send a message, clear the current conversation locally, or open the gift window.
 */
using DevelopEngine;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Demo.Common;
using Demo.Common.View;

namespace Demo.Common.FriendAndChat
{
    public class Window_PrivateChat : MonoBehaviour
    {
        public GameObject friendListItem;//私聊列表中聊天对象的item
        public GameObject chattingFriend;//要显示的对象父物体
        public UILabel chattingFriendNick_L;//聊天对象昵称
        public UISprite chattingFriendVipLv_S;//聊天对象vip等级
        public UISprite chattingFriendHeadImg_S;//聊天对象头像
        public GameObject giveAwayBtn;//赠送物品按钮
        public GameObject clearChatLstBtn;//清空聊天列表按钮

        public GameObject messageItem;//聊天列表中的条目
        public UIInput inputChatMsg;//用户输入的聊天内容
     
        public GameObject userInputSendBtn;//用户输入发送
        
        /// <summary>
        /// Static, so every instance shares it and the value survives reopening the window. 0 means
        /// no partner is selected, and Show and OnUserInputSendBtn check for it.
        /// </summary>
        [HideInInspector]
        public static uint currentChattingID = 0;
        [HideInInspector]
        public uint lastChattingID = 0;
        /// <summary>
        /// These lists own the instantiated clones; each rebuild destroys the old ones before
        /// creating new ones.
        /// </summary>
        List<GameObject> cloneFriendLstItems = new List<GameObject>();
        List<GameObject> cloneMessageLstItems = new List<GameObject>();
 
        void Start()
        {
            UIEventListener.Get(giveAwayBtn).onClick = OnGiveAwayBtn;
            UIEventListener.Get(clearChatLstBtn).onClick = OnClearChatLstBtn;
            UIEventListener.Get(userInputSendBtn).onClick = OnUserInputSendBtn;
        }
        //显示
        public void Show()
        {
            chattingFriend.SetActive(true);
            
            // With no partner selected, the header and the template are hidden and neither list is
            // rebuilt.
            if(currentChattingID== 0)
            {
                chattingFriend.SetActive(false);
                friendListItem.SetActive(false);
                return;
            }
            ShowPrivateChatFriendList();
            // Requires currentChattingID to have entries in both privateChatDicByFriendId and
            // privateFriendsLst.
            RefreshChatContent(FriendAndChatModel.Instance.privateChatDicByFriendId[currentChattingID]);

            
                        RefreshChattingFriendInfo(currentChattingID);
                        lastChattingID = currentChattingID;
          
        }
        //显示私聊好友列表
        void ShowPrivateChatFriendList()
        {
            for (int i = 0; i < cloneFriendLstItems.Count; i++)
            {
                // Unity defers Destroy to the end of the frame, so old clones still exist until
                // then even though the list is cleared at once.
                GameObject.Destroy(cloneFriendLstItems[i]);
            }
            cloneFriendLstItems.Clear();

            // Row order comes from sortByIdLst. Each entry's privateUserId is the key used to look
            // up the friend data in privateFriendsLst.
            List<FriendAndChatModel.PrivateFriendStruct> sortByIdLst= FriendAndChatModel.Instance.sortByIdLst;
            for (int i = 0; i < sortByIdLst.Count; i++)
            {
                GameObject go = GameObject.Instantiate(friendListItem);
                // Assigning transform.parent keeps the world transform, so the local position,
                // rotation and scale are reset explicitly afterwards.
                go.transform.parent = friendListItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                cloneFriendLstItems.Add(go);
                UIEventListener.Get(go).onClick = RefreshChatContentById;
                FriendsCommonStruct itemnFriendsList= FriendAndChatModel.Instance.privateFriendsLst[sortByIdLst[i].privateUserId].priavateFriend;
                go.GetComponent<Window_PrivateChatFriendsItem>().SetPrivateChatFriendItemData(itemnFriendsList);//将消息放入Item中
                // Rows for partners other than the current one are dimmed to 0.7 alpha; the
                // selected row keeps the template's alpha.
                if (itemnFriendsList.UserId != currentChattingID)
                {
                    go.GetComponent<UISprite>().alpha = 0.7f;
                }
            }
            friendListItem.SetActive(false);
            // Scrolling is turned on only beyond 9 rows. For example, 9 partners leave dragging
            // off and 10 turn it on.
            if (cloneFriendLstItems.Count <= 9)
            {
                // Assumes the layout is template, then a UIGrid parent, then a UIScrollView
                // grandparent; the message list relies on the same layout.
                friendListItem.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;
            }
            else
            {
                friendListItem.transform.parent.parent.GetComponent<UIScrollView>().enabled = true;
            }
            friendListItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }
        //刷新聊天内容根据id
        void RefreshChatContentById(GameObject go)
        {
            // The clicked row's id comes from the friendData stored on it by
            // SetPrivateChatFriendItemData.
            uint id = go.GetComponent<Window_PrivateChatFriendsItem>().friendData.UserId;
           
                // Clicking the partner who is already selected skips the rebuild but still
                // re-applies the highlight below.
                if (currentChattingID != id)
                {
           
                    RefreshChatContent(FriendAndChatModel.Instance.privateChatDicByFriendId[id]);//刷新右侧聊天内容
                      RefreshChattingFriendInfo(id);
                }
          
            foreach (GameObject item in cloneFriendLstItems)
            {
                item.GetComponent<UISprite>().alpha = 0.7f;
            }
            go.GetComponent<UISprite>().alpha = 1f;
            // The previous id is saved before currentChattingID moves to the clicked partner.
            lastChattingID = currentChattingID;
            currentChattingID = id;
        }
        //刷新右侧聊天内容由消息接收直接调用
        public void RefreshChatContent(List<PerSonalChat_Rep> lstChatContent)
        {

            for (int i = 0; i < cloneMessageLstItems.Count; i++)
            {
                GameObject.Destroy(cloneMessageLstItems[i]);
            }
            cloneMessageLstItems.Clear();
           
            // The whole list is rebuilt from the given list each time, so the cost grows with the
            // length of the history.
            for (int i = 0; i < lstChatContent.Count; i++)
            {
                GameObject go = GameObject.Instantiate(messageItem);
                go.transform.parent = messageItem.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                cloneMessageLstItems.Add(go);
                go.SetActive(true);
                go.GetComponent<Window_PrivateChatMessageItem>().SetChatItemData(lstChatContent[i]);//将消息放入Item中
            }
            messageItem.SetActive(false);
              // The scroll threshold here is 5 messages, compared with 9 rows for the partner
              // list.
              if (cloneMessageLstItems.Count <= 5)
            {
                messageItem.transform.parent.parent.GetComponent<UIScrollView>().enabled = false;
            }
            else
            {
                messageItem.transform.parent.parent.GetComponent<UIScrollView>().enabled = true;
            }
            messageItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            
        }
        //刷新正在聊天对象的信息
        void RefreshChattingFriendInfo(uint id)
        {
            
            FriendsCommonStruct friend = FriendAndChatModel.Instance.privateFriendsLst[id].priavateFriend;
            chattingFriendNick_L.text = friend.nick;
            // The sprite name is built from the level; for example, vipLevel 3 gives "vip3".
            chattingFriendVipLv_S.spriteName = "vip" + friend.vipLevel;
            chattingFriendHeadImg_S.spriteName = friend.headImg.ToString();

            // Marks the partner's messages as read, so both Show and selecting a partner clear the
            // unread state.
            FriendAndChatModel.Instance.SetPerSonalChatRead(id);
            
        }
        //用户输入发送聊天信息
        public void OnUserInputSendBtn(GameObject go)
        {
            string msg = inputChatMsg.value;
            // Trim is used only for this check; the untrimmed text is what gets sent. Empty input
            // is rejected before the partner check.
            if(msg.Trim().Length==0)
            {
                MessageToast.Show("你还没有输入内容呢~", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if(currentChattingID==0)
            {
                MessageToast.Show("请选择聊天对象~",MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            RequestSender.Send_CMD_CHAT_PERSONAL_REQ(new PerSonalChat { userId = currentChattingID, chatMsg = msg });//发送私聊请求
            // The input is cleared as soon as the request is sent; this method does not add the
            // message to the list itself.
            inputChatMsg.value = string.Empty;
        }
        //清空私聊消息列表
        void OnClearChatLstBtn(GameObject go)
        {
            // Replaces the stored conversation with a new empty list on this side only; no request
            // is sent.
            FriendAndChatModel.Instance.privateChatDicByFriendId[currentChattingID] = new List<PerSonalChat_Rep>();
            RefreshChatContent(FriendAndChatModel.Instance.privateChatDicByFriendId[currentChattingID]);
        }
        //赠送物品
        void  OnGiveAwayBtn(GameObject go)
        {
            // Requires currentChattingID to have an entry in privateFriendsLst. Only the partner's
            // nick is passed to the gift window.
            FriendAndChatModel.PrivateFriendStruct friend = FriendAndChatModel.Instance.privateFriendsLst[currentChattingID];
            Demo.Common.View.Window_giveThing.show(friend.priavateFriend.nick);
        }
        
    }
}
