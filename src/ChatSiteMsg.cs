/*
 * Shows chat bubbles at seat positions and a global chat banner, each hidden again after a delay.
 * The last ChatSiteMsg to run Start becomes the static instance that the static show methods
 * forward to; calls made before any Start are ignored.
 */
using UnityEngine;
using System.Collections;

public class ChatSiteMsg : MonoBehaviour {
    public GameObject[] siteChat;
    public GameObject GlobalChat;
    static GameObject instance = null;
    void Start () {
        instance = gameObject;
	}

    public static void showSiteChat(int site, string msg) {
        if (instance != null) {
            instance.GetComponent<ChatSiteMsg>().doShowSiteChat(site, msg);
        }
    }

    void doShowSiteChat(int site, string msg) {
        // Seat indexes past the configured bubbles are ignored; the background is the label size
        // plus 40 by 24, e.g. a 200x30 label gets a 240x54 background.
        if (siteChat.Length > site) {
            siteChat[site].transform.Find("Content").GetComponent<UILabel>().text = msg;
            siteChat[site].transform.Find("Bg").GetComponent<UISprite>().width  = siteChat[site].transform.Find("Content").GetComponent<UILabel>().width + 40;
            siteChat[site].transform.Find("Bg").GetComponent<UISprite>().height = siteChat[site].transform.Find("Content").GetComponent<UILabel>().height + 24;
            StartCoroutine (ShowAndLateHide(siteChat[site]));
        }
    }

    IEnumerator ShowAndLateHide(GameObject go) {
        go.SetActive(true);
        yield return new WaitForSeconds(8f);
        go.SetActive(false);
    }

    public static void showGlobalChat(uint uid,string name, string msg) {
        if (instance != null) {
            instance.GetComponent<ChatSiteMsg>().doShowGlobalChat(uid,name, msg);
        }
    }

    void doShowGlobalChat(uint  uid, string name, string msg) {
        GlobalChat.transform.Find("Panel/Label").GetComponent<UILabel>().text = name + "：" + msg;
        Demo.Common.Model.QQzuan.setSprite(uid, GlobalChat.transform.Find("Panel/Label/QQzuan").GetComponent<UISprite>());
        // Restarting the name-started coroutine cancels the pending hide, so the banner stays up
        // 15 seconds after the latest message.
        StopCoroutine("ShowAndLateHideGlobalChat");
        StartCoroutine("ShowAndLateHideGlobalChat");
    }


    IEnumerator ShowAndLateHideGlobalChat() {
        GlobalChat.SetActive(true);
        yield return new WaitForSeconds(15f);
        GlobalChat.SetActive(false);
    }
}
