/*
 * Chat button that opens the online chat tab of the friend-and-chat window, and shows a red dot
 * with a scale tween while any friend request, private chat or service chat is pending.
 */
using UnityEngine;
using Demo.Common.FriendAndChat;
using Demo.Common.View;
using Demo.Buyu.View;

public class ChatButton : MonoBehaviour {
    bool alertFriendChat;
    Transform redDot;

    public int type = 1;

	void Start () {
        Demo.Common.View.Window_Chat.comingTime = System.DateTime.Now;
        UIEventListener.Get(this.gameObject).onClick = OnOpenPanel;
	}
	
	void Update () {
        // Recomputes only when some flag differs from the cached state, then caches the OR of all
        // three; e.g. cached false plus a new private chat gives true and turns the dot on.
        if (FriendAndChatModel.hasNewFriendRequest != alertFriendChat || FriendAndChatModel.hasNewPrivateChat != alertFriendChat || FriendAndChatModel.hasNewServiceChat != alertFriendChat) {
            alertFriendChat = FriendAndChatModel.hasNewPrivateChat || FriendAndChatModel.hasNewFriendRequest || FriendAndChatModel.hasNewServiceChat;
            doAlertPrivateChat();
        }
    }

    void OnOpenPanel(GameObject go) {
        if (NewbieGuide.newbieTips()) {
            return;
        }
        Window_FriendAndChat.Show(OpenType.onlineChat,true);
        Demo.Buyu.View.Pao.GetRolePao().HidePaoMenu();
    }

    public void doAlertPrivateChat() {
        // The RedDot child is looked up once and cached; without it neither the dot nor the tween
        // is changed.
        if (redDot == null) {
            redDot = transform.Find("RedDot");
        }

        if (redDot != null) {
            redDot.gameObject.SetActive(alertFriendChat);
            transform.GetComponent<TweenScale>().enabled = alertFriendChat;
        }
    }
}
