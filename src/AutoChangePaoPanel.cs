/*
 * Shows a small countdown panel, then asks the server for fresh user info and a cannon change and
 * removes itself. Show creates one copy under the UI root, and creates another only after the
 * earlier one is destroyed, since Unity treats destroyed objects as null.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Buyu.Network;

public class AutoChangePaoPanel : MonoBehaviour {
    static GameObject instance;
    public UILabel labelTime;
    int totalTimes = 1;

    void Start() {
        InvokeRepeating("onChangeTime", 0, 1f);
    }

    void onChangeTime() {
        // With totalTimes starting at 1, the first tick (run at once by Start) shows 0, and the
        // next tick a second later drops to -1, sends both requests and destroys the panel.
        totalTimes--;
        if (totalTimes < 0) {
            PackSender.GetUserInfo(true);
            RequestSender.Send_CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST();
            Destroy(gameObject);
        }
        labelTime.text = totalTimes + "";
    }

    static public void Show() {
        if (instance == null) {
            GameObject go = ResManager.getOne().Load(ResKey.Common_Widget_AutoChangePaoTipsPanel) as GameObject;
            Transform paoButton = GOManager.getOne().Get("UI Root/Resolution").transform;
            instance = GameObject.Instantiate(go) as GameObject;
            instance.transform.parent = paoButton;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;
        }
    }
}
