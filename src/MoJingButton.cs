/*
 * Button that opens the MoJing transform window on each click, with no newbie-guide check.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Common.FriendAndChat;
using Demo.Common.View;

public class MoJingButton : MonoBehaviour {

	void Start () {
        UIEventListener.Get(this.gameObject).onClick = OnMoJingClick;
	}

    public void OnMoJingClick(GameObject btu) {
        Window_MoJingTransform.Show();
    }
}
