/*
 * Button handler that opens the cannon-change panel on the VIP cannon page and hides the player's
 * cannon menu, unless the newbie guide blocks the click.
 */
using UnityEngine;
using Demo.Common.FriendAndChat;
using Demo.Buyu.Network;
using Demo.Common.View;
using Demo.Buyu.View;

public class ChangePaoButton : MonoBehaviour {

	void Start () {
        UIEventListener.Get(this.gameObject).onClick = OnOpenPanel;
	}

    void OnOpenPanel(GameObject go) {
        if (NewbieGuide.newbieTips()) {
            return;
        }
        PaoChange.Show(PaoChange.PaoType.vipPao);
        Demo.Buyu.View.Pao.GetRolePao().HidePaoMenu();
    }
}
