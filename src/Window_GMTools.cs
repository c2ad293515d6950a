/*
 * Provides a GM window that finds a player by nickname and can remove players from that player's
 * table. onSubmit sends the nickname to the server. beginEnterGameServer stores the lookup result
 * and requests the game id for its server, and CheckTableInfoOfUser marks the server as entered
 * and asks for everyone at that user's table. setTableInfoOfUserData then shows up to four seats,
 * and the four seat buttons kick by seat index. The static instance holds the single window, every
 * static entry point does nothing while it is closed, and closing sends a leave request only if
 * the table query step was reached.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common;
using Demo.Common.Network;
using SdkConnect;

public class Window_GMTools : MonoBehaviour {
    public UIInput inputNick;
    public GameObject buttonSubmit;
    public GameObject buttonClose;
    public GameObject content1;
    public GameObject content2;
    public UILabel[] nicks;
    public UILabel[] vips;
    public GameObject button0;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;

    /// <summary>
    /// The one open window. show() sets it and onClose clears it, which lets show() build a new
    /// one.
    /// </summary>
    public static GameObject instance = null;



    /// <summary>
    /// beginEnterGameServer stores findNickData and CheckTableInfoOfUser reads it, so the two must
    /// run in that order. isEnteredServer decides whether onClose sends a leave request.
    /// </summary>
    GM_find_nick_result findNickData;
    bool isEnteredServer = false;

    void Start()
    {
        UIEventListener.Get(buttonSubmit).onClick = onSubmit;
        UIEventListener.Get(buttonClose).onClick = onClose;
        UIEventListener.Get(button0).onClick = onSubmit0;
        UIEventListener.Get(button1).onClick = onSubmit1;
        UIEventListener.Get(button2).onClick = onSubmit2;
        UIEventListener.Get(button3).onClick = onSubmit3;
        content1.SetActive(true);
        content2.SetActive(false);
    }

    public static Window_GMTools GetOne()
    {
        if (instance != null)
        {
            return instance.GetComponent<Window_GMTools>();
        }
        return null;
    }

    public static void show()
    {
        if (instance == null)
        {
            GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_GMTools, "") as GameObject;
            instance = GameObject.Instantiate(obj);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;
        }
        // Depth and sortingOrder are reapplied even when the window already exists.
        instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
    }

    public static void beginEnterGameServer(GM_find_nick_result data)
    {
        if (GetOne() != null)
        {
            GetOne().findNickData = data;
            PackSender.sendGetGameId((int)data.serverid);
        }
    }

    public static void CheckTableInfoOfUser()
    {
        if (GetOne() != null)
        {
            GetOne().isEnteredServer = true;
            GameCommonRequestSender.SendSELECT_USER_TABLE_ALLUSERS_ARRAY(GetOne().findNickData.uid);
        }
    }

    public static void setTableInfoOfUserData(List<TableUserInfo> data)
    {
        if (GetOne() != null)
        {
            GetOne().setList(data);
        }
    }
    /// <summary>
    /// Table of the listed users, used by the seat buttons. It stays 0 until a list arrives and
    /// keeps its last value afterwards.
    /// </summary>
    int tableId;

    void setList(List<TableUserInfo> data)
    {
        GetOne().content1.SetActive(false);
        GetOne().content2.SetActive(true);
        // Seat ids key a dictionary so seats can be filled in order 0 to 3. A repeated seat id
        // keeps the later entry, and tableId ends as the last entry's table.
        Dictionary<int, TableUserInfo> dict = new Dictionary<int, TableUserInfo>();
        for (int i = 0; i < data.Count; i++)
        {
            dict[data[i].seatId] = data[i];
            this.tableId = data[i].tableId;
        }
        // Only seats 0 to 3 are shown, so nicks and vips need at least four labels each. Seats
        // with no entry are cleared; for example, users at seats 0 and 2 leave labels 1 and 3
        // blank.
        for (int i = 0; i < 4; i++)
        {
            if (dict.ContainsKey(i))
            {
                nicks[i].text = dict[i].nick;
                vips[i].text = "贵族" + dict[i].vipLevel;
            }
            else
            {
                nicks[i].text = "";
                vips[i].text = "";
            }
        }
    }

    void onSubmit(GameObject go)
    {
        string nick = inputNick.value;

        if (nick == "")
        {
            Demo.Common.View.MessageToast.Show("昵称不能为空", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        PackSender.Send_CMD_GM_GOT_SERVERID_REQ(nick);
    }
    void onSubmit0(GameObject go)
    {
        // Each seat button sends a kick for its fixed seat index on the stored tableId.
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(new KickEnterUser() { tableId = this.tableId, seatId = 0 });
    }
    void onSubmit1(GameObject go)
    {
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(new KickEnterUser() { tableId = this.tableId, seatId = 1 });
    }
    void onSubmit2(GameObject go)
    {
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(new KickEnterUser() { tableId = this.tableId, seatId = 2 });
    }
    void onSubmit3(GameObject go)
    {
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(new KickEnterUser() { tableId = this.tableId, seatId = 3 });
    }

    void onClose(GameObject go)
    {
        // Leave is sent only once CheckTableInfoOfUser has run. instance is cleared before the
        // object is destroyed so that show() can create a new window.
        if (isEnteredServer == true)
        {
            GameCommonRequestSender.SendLeaveGameRequest();
        }

        instance = null;
        Destroy(this.gameObject);
    }
}
