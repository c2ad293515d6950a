/*
 * Button that hides itself as soon as it starts; if shown again, a click opens the activities
 * board with no activity selected, unless the newbie guide blocks it.
 */
using UnityEngine;
using Demo.Common.FriendAndChat;
using Demo.Common.View;
using Demo.Buyu.View;

public class MianFeiJinBiButton : MonoBehaviour {

	void Start () {
        gameObject.SetActive(false); 
        Demo.Common.View.Window_Chat.comingTime = System.DateTime.Now;
        UIEventListener.Get(this.gameObject).onClick = OnOpenPanel;
	}

    void OnOpenPanel(GameObject go) {
        if (NewbieGuide.newbieTips()) {
            return;
        }
        Window_ActivitiesBoardPanel.Show(ActivityType.none);
    }
}
