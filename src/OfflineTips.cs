/*
 * Shows a reconnecting notice with a 20 second countdown measured from when it started. Every 10
 * frames it recomputes the remaining seconds. At 15, 10 and 5 seconds it closes the socket and
 * reconnects, sending a reconnect packet once connected. At 0 it clears needReconnect, reports the
 * socket closed and destroys itself. Show keeps a single instance, and hideTips removes it only if
 * a heartbeat arrived after it appeared.
 */
using UnityEngine;

using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Common.Network;
using Demo.Common.Controller;


public class OfflineTips : MonoBehaviour {

    public UILabel labelContent;

    private string tipsContent = "网络不给力啊，正在拼命重连中...  ";

    private long startTick;

    const int getOutTime = 20;

    const int warningTime = 10;

    private int lastRemainTime = 0;

    private int iframe = 0;

    // Use this for initialization
    void Start () {
        startTick = ServerTime.GetOne().GetLocalTimeTick();
    }
	
	// Update is called once per frame
	void Update () {
        if (iframe++ % 10 == 0)
        {
            // Elapsed ticks divided by 10,000,000 give whole seconds, so 7.5 s elapsed leaves 20 -
            // 7 = 13.
            int remainTime = getOutTime - (int)((ServerTime.GetOne().GetLocalTimeTick() - startTick) / 10000000);
            remainTime = remainTime > 0 ? remainTime : 0;
            // This block runs only when the displayed second changes, so each reconnect point
            // fires once.
            if (lastRemainTime != remainTime)
            {
                labelContent.text = tipsContent + remainTime;
                lastRemainTime = remainTime;
                if (remainTime > 0 && remainTime % 5 == 0)
                {
                    GlobalSocket.GetInstance(false).close();

                    GlobalSocket.GetInstance(false).connect(() =>
                    {
                        PackSender.SendReconnectServer();
                    });
                }
                if (remainTime == 0)
                {
					Debug.LogError(" 彻底断了 ");
                    needReconnect = false;
                    GlobalSocket.OnSocketClose();
                    Hide();

                }
            }
        }

    }

    public void Hide()
    {
        GameObject.Destroy(gameObject);
    }

    private static GameObject instance = null;
    public static bool isShowing(){
        // A destroyed instance compares equal to null under Unity's overloaded ==, so this turns
        // false after Hide.
        return OfflineTips.instance != null;
    }
    public static OfflineTips GetOne()
    {
        // Call this only while isShowing is true; otherwise instance is null.
        return OfflineTips.instance.GetComponent<OfflineTips>();
    }
    public static void Show()
    {
        if (instance == null)
        {
            UnityEngine.Object offline = ResManager.getOne().Load(ResKey.Common_Widget_Offline, "");
            instance = GameObject.Instantiate(offline as GameObject);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
            instance.transform.localPosition = new Vector3(0, 0, 0);
            instance.transform.localScale = new Vector3(1, 1, 1);
            instance.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
    public static void hideTips()
    {
        if (isShowing())
        {
            // A heartbeat time earlier than the notice's start tick does not count, so the notice
            // stays.
            if (GetOne().startTick > HeartBeatPackage.lastHeartBeatTime)
            {
                return;
            }
            GetOne().Hide();
        }
    }

    public static bool needReconnect = true;
}
