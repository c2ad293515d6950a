/*
 * Runs a hall panel that lists game servers and, for the chosen server, a grid of tables showing
 * fill state, lock icons and a password dialog. SetServerList builds one row per server and
 * auto-selects the first. serverOnClick leaves the current game server and, 0.1 s later through
 * the global task queue, asks for the chosen game id. Table states arrive through SetTableList,
 * which also starts a five-second table-info poll that onClose cancels. The first child of each
 * grid is kept and skipped, so table row k sits at child index k and carries k as its table id.
 * The tableId and changeRoom fields link the click handlers to the server responses that follow.
 */
using Demo.Buyu.Network;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Demo.Common.View
{
    /// <summary>
    /// Lives on the object HallController exposes as BossZhuanChangPanel, and GetOne reaches it
    /// through that reference.
    /// </summary>
    public class BossZhuanChangePanel : MonoBehaviour
    {
        public GameObject[] ServerList;
        public GameObject prefabServer;
        public GameObject prefabTable;
        public UIGrid gridServer;
        public UIGrid gridTable;
        public GameObject buttonClose;

        public UILabel labelTitle;
        public UILabel labelTips;
        public GameObject labelTips1;

        public GameObject buttonQuickStart;

        public Dictionary<int, GameObject> tableMap = new Dictionary<int, GameObject>();
        public static List<GameServerInfo> serverInfoList = null;

        public GameObject createPwd;
        /// <summary>
        /// Table id from the last table click or lock button, read later by CreatePwd,
        /// closeCreatePwd and enterRoom, and compared in SetTableListPwdOne.
        /// </summary>
        private Int32 tableId;
        /// <summary>
        /// Set when a server is picked. In password game types SetTableList clears it after sending
        /// the lock-state request, so lock icons are reset and the request is sent only once per
        /// switch.
        /// </summary>
        private bool changeRoom;

        private Int64 taskId;

        /// <summary>
        /// Returns null when no HallController exists, otherwise the component on the hall's panel
        /// object.
        /// </summary>
        public static BossZhuanChangePanel GetOne()
        {
            if ((UnityEngine.Object)HallController.GetOne() != (UnityEngine.Object)null)
            {
                return HallController.GetOne().BossZhuanChangPanel.GetComponent<BossZhuanChangePanel>();
            }
            return (BossZhuanChangePanel)null;
        }

        /// <summary>
        /// Assumes GetOne is not null. Quick start stays greyed out until a server row is selected,
        /// and the hall main panel is hidden.
        /// </summary>
        public static void Show()
        {
            BossZhuanChangePanel one = BossZhuanChangePanel.GetOne();
            one.gameObject.SetActive(true);
            one.quickStartEnable(false);
            HallController.GetOne().MainPanel.SetActive(false);
        }

        public void SetServerList(List<GameServerInfo> serverInfoList)
        {
            // Only the first child of each grid survives, and every later child is destroyed.
            int num = 0;
            foreach (Transform transform in gridServer.transform)
            {
                ++num;
                if (num != 1)
                    UnityEngine.Object.Destroy((UnityEngine.Object)transform.gameObject);
            }
            num = 0;

            foreach (Transform transform in gridTable.transform)
            {
                ++num;
                if (num != 1)
                {
                    UnityEngine.Object.Destroy((UnityEngine.Object)transform.gameObject);
                    tableMap.Clear();
                }
            }
            // Stays visible until SetTableList receives data and hides it.
            labelTips1.SetActive(true);

            GameObject current = null;
            foreach (GameServerInfo gameServerInfo in serverInfoList)
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(prefabServer);
                go.transform.parent = prefabServer.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                go.transform.Find("Label").GetComponent<UILabel>().text = gameServerInfo.gameName;
                go.transform.Find(("current/Label")).GetComponent<UILabel>().text = gameServerInfo.gameName;
                // The game id is stored on the row so serverOnClick can read it back when the row
                // is clicked.
                GameObjectData.Get(go).SetValue((object)gameServerInfo.gameId);
                UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.serverOnClick);
                gridServer.AddChild(go.transform);

                // Remembers the first row for automatic selection below, and an empty list selects
                // nothing.
                if (current == null)
                {
                    current = go;
                }
            }

            gridServer.repositionNow = true;
            if (current != null)
            {
                serverOnClick(current);
            }
        }

        /// <summary>
        /// Re-enables quick start, sends the leave request and shows the waiting window. The
        /// game-id request is then queued to run 0.1 s later, and the highlight moves to the
        /// clicked row.
        /// </summary>
        private void serverOnClick(GameObject go)
        {
            quickStartEnable();
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            Window_Waiting.Show(0.7f, string.Empty, 0.5f, true);

            // Marks the next SetTableList call as the first one for this server.
            changeRoom = true;
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                int gameId = (Int32)GameObjectData.Get(go).GetValue();
                PackSender.sendGetGameId(gameId);
            }), 0.1f, string.Empty);

            // Clears every row's highlight, so only the clicked row keeps its current marker.
            foreach (Transform child in gridServer.transform)
            {
                child.Find("current").gameObject.SetActive(false);
            }
            go.transform.Find("current").gameObject.SetActive(true);
        }

        /// <summary>
        /// Called by name through InvokeRepeating and CancelInvoke, so renaming it silently stops
        /// the poll.
        /// </summary>
        private void GetOnLineUserCount()
        {
            GameCommonRequestSender.Request_GET_TABLE_INFO_ARRAY_REQUEST();
        }


        /// <summary>
        /// Child index i, counted with the kept first child at 0, is matched against each entry's
        /// tableId, and state 1 turns the lock icon on. For example, entries {tableId 2, state 1}
        /// and {3, 0} light only row 2. A null list changes nothing.
        /// </summary>
        public void SetTableListPwd(List<TableLockState> tableLockList)
        {
            if (tableLockList != null)
            {
                // Reused across children; it only holds the entry being compared.
                TableLockState newLockState = new TableLockState();
                var i = 0;

                foreach (Transform child in gridTable.transform)
                {
                    if (i == 0)
                    {
                        i++;
                        continue;
                    }

                    bool locked = false;
                    // If no entry matches, the icon stays off.
                    for (int j = 0; j < tableLockList.Count; j++)
                    {
                        newLockState = tableLockList[j];
                        if (newLockState.tableId == i)
                        {
                            locked = newLockState.state == 1;
                            break;
                        }
                    }

                    child.transform.Find("spLock").gameObject.SetActive(locked);
                    i++;
                }
            }
        }

        /// <summary>
        /// Only the row whose index equals lockState.tableId is updated, so a tableId of 0 or
        /// beyond the grid touches no row.
        /// </summary>
        public void SetTableListPwdOne(TableLockState lockState)
        {
            var i = 0;
            foreach (Transform child in gridTable.transform)
            {
                if (i == 0)
                {
                    i++;
                    continue;
                }

                if (i == lockState.tableId)
                {
                    child.transform.Find("spLock").gameObject.SetActive(lockState.state == 1 ? true : false);
                    break;
                }

                i++;
            }

            // When the table whose password dialog is open becomes unlocked, that dialog is
            // closed.
            if (lockState.tableId == this.tableId && lockState.state == 0)
            {
                if (createPwd.activeInHierarchy)
                {
                    createPwd.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each byte is one table's state. The grid is resized to one row per byte plus the kept
        /// first child, then rows are filled in order. State 4 shows the full marker and any other
        /// value the not-full label, and the byte also sets the progress bar.
        /// </summary>
        public void SetTableList(List<byte> tableInfoList)
        {
            labelTips1.SetActive(false);
            int num = 0;
            // Cancelling first stops repeated calls from stacking polls. The refresh runs every 5
            // s, with the first call 5 s from now.
            CancelInvoke("GetOnLineUserCount");
            InvokeRepeating("GetOnLineUserCount", 5, 5);

            int arrlen = tableInfoList.Count;
            // Leaves out the kept first child, which is never a table row.
            int gridNum = gridTable.transform.childCount - 1;

            if (gridNum < arrlen)
            {
                // Example: 10 states and 7 existing rows add 3 rows.
                for (num = 0; num < arrlen - gridNum; num++)
                {
                    var gameObject = UnityEngine.Object.Instantiate(prefabTable);
                    gameObject.transform.parent = prefabServer.transform.parent;
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.transform.localEulerAngles = Vector3.zero;
                    gameObject.SetActive(true);
                    gridTable.AddChild(gameObject.transform);
                }
            }
            else if (tableInfoList.Count < gridNum)
            {
                num = 0;
                // Destroy takes effect at frame end, so the loop below stops before the rows being
                // removed during this frame.
                foreach (Transform child in gridTable.transform)
                {
                    ++num;
                    // Keeps the first child and the first Count rows, so a Count of 5 keeps
                    // children 0 to 5.
                    if (num <= tableInfoList.Count + 1) continue;
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }

            num = 0;
            foreach (Transform child in gridTable.transform)
            {
                if (num == 0)
                {
                    num++;
                    continue;
                }

                // Stops at rows that still exist this frame after Destroy and would index past the
                // list.
                if (num > arrlen) break;
                // Row num reads state index num - 1.
                var state = tableInfoList[num - 1];
                child.transform.Find(("LabelDeskId")).GetComponent<UILabel>().text = num.ToString();
                child.transform.Find(("spStateMan")).gameObject.SetActive(state == 4);
                child.transform.Find(("LabelStateWeiMan")).gameObject.SetActive(!(state == 4));

                child.transform.Find("JinDuTiao").GetComponent<Widget_JinDuTiao>().SetCurr(state);

                // The row number doubles as the table id read by tableOnClick and
                // btnOpenCreateClick.
                GameObjectData.Get(child.gameObject).SetValue((object)num);
                UIEventListener.Get(child.gameObject).onClick = new UIEventListener.VoidDelegate(this.tableOnClick);

                // On the first list after a server switch, this shows the lock-create button only
                // for password game types. It also clears every lock icon before fresh lock states
                // arrive.
                if (changeRoom)
                {
                    if (Game.GetOne().isGameTypePwd())
                    {
                        child.transform.Find("btnOpenCreate").gameObject.SetActive(true);
                        UIEventListener.Get(child.transform.Find("btnOpenCreate").gameObject).onClick = btnOpenCreateClick;
                    }
                    else
                    {
                        child.transform.Find("btnOpenCreate").gameObject.SetActive(false);
                    }

                    child.transform.Find("spLock").gameObject.SetActive(false);
                }

                num++;
            }

            // If the grid holds only its first child, changeRoom stays set and the next list tries
            // the request again.
            if (Game.GetOne().isGameTypePwd() && changeRoom)
            {
                if (gridTable.transform.childCount > 1)
                {
                    changeRoom = false;
                    //通知服务器请求状态.
                    GameCommonRequestSender.Request_GET_TABLE_LOCK_STATE_ARRAY_REQUEST();
                }
            }
        }

        /// <summary>
        /// Quick start is hidden for password game types and shown otherwise.
        /// </summary>
        public void setQuickStartStatus()
        {
            if (Game.GetOne().isGameTypePwd())
            {
                buttonQuickStart.SetActive(false);
            }
            else
            {
                buttonQuickStart.SetActive(true);
            }
        }

        /// <summary>
        /// The button is a child of the table row, so the table id comes from its parent. It
        /// refuses when viplv is below 6 or the row shows the full marker, and otherwise sends a
        /// lock-start request with flag 1. The reply is handled in sendTableLockResponse.
        /// </summary>
        private void btnOpenCreateClick(GameObject go)
        {
            tableId = (int)GameObjectData.Get(go.transform.parent.gameObject).GetValue();
            Int32 viplv = UserInfo.Role.viplv;
            if (viplv < 6)
            {
                MessageBox.Show("提示",
                    "您当前不能设置加密房间，贵族6才可以设置密码噢", 1, "返回",
                    null, null, "确认", null, null, String.Empty);
                return;
            }

            if (go.transform.parent.Find("spStateMan").gameObject.activeInHierarchy)
            {
                MessageBox.Show("提示", "房间已满，请选择其他房间加密！", 1, "返回", null, null, "确认",
                    null, null, String.Empty);
                return;
            }

            GameCommonRequestSender.Request_SEND_TABLE_START_LOCK_REQUEST(tableId, 1);
        }

        /// <summary>
        /// Success with reasonCode 0 shows nothing. Any other successful reply opens the dialog in
        /// create mode with an empty password, and a failure shows result.reason.
        /// </summary>
        public void sendTableLockResponse(ResultResponse result)
        {
            if (result.isSuccessed)
            {
                if (result.reasonCode == 0)
                {
                    return;
                }

                createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value = string.Empty;
                createPwd.transform.Find("btnCreate").gameObject.SetActive(true);
                createPwd.transform.Find("btnEnterRoom").gameObject.SetActive(false);
                createPwd.transform.Find("desc").gameObject.SetActive(true);
                createPwd.SetActive(true);

            }
            else
            {
                MessageBox.Show("提示", result.reason, 1, "返回", null, null, "确认",
                    null, null, String.Empty);
            }
        }

        /// <summary>
        /// At least 4 characters must remain after trimming, but the untrimmed input is what gets
        /// sent.
        /// </summary>
        private void CreatePwd(GameObject go)
        {
            string pwd = createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value;
            if (pwd.Trim().Length < 4)
            {
                MessageToast.Show("密码位数不足，请重新输入", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            GameCommonRequestSender.Request_CREATE_TABLE_PASSWORD_REQUEST(tableId, pwd);
        }

        /// <summary>
        /// On success the player enters the table with the password just typed, through enterRoom.
        /// </summary>
        public void CreatePwdResponse(ResultResponse result)
        {
            if (result.isSuccessed)
            {
                enterRoom(null);
            }
            else
            {
                createPwd.SetActive(false);
                MessageBox.Show("提示", result.reason, 1, "返回", null, null, "确认",
                    null, null, String.Empty);

            }
        }

        /// <summary>
        /// The desc element is visible only in create mode, so closing from create mode sends flag
        /// 0 for tableId. In enter mode the dialog just closes.
        /// </summary>
        private void closeCreatePwd(GameObject go)
        {
            if (createPwd.transform.Find("desc").gameObject.activeInHierarchy)
            {
                GameCommonRequestSender.Request_SEND_TABLE_START_LOCK_REQUEST(tableId, 0);
            }
            createPwd.SetActive(false);
        }

        /// <summary>
        /// In password game types, a locked row opens the dialog in enter mode and an unlocked row
        /// enters with an empty password. Other game types enter directly.
        /// </summary>
        private void tableOnClick(GameObject go)
        {
            tableId = (int)GameObjectData.Get(go).GetValue();
            if (Game.GetOne().isGameTypePwd())
            {
                if (go.transform.Find("spLock").gameObject.activeInHierarchy)
                {
                    createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value = string.Empty;
                    createPwd.transform.Find("btnCreate").gameObject.SetActive(false);
                    createPwd.transform.Find("btnEnterRoom").gameObject.SetActive(true);
                    createPwd.transform.Find("desc").gameObject.SetActive(false);
                    createPwd.SetActive(true);
                }
                else
                {
                    GameCommonRequestSender.Request_ENTER_GAME_TABLE_WITH_PASS_REQUEST(tableId, string.Empty);
                }
            }
            else
            {
                GameCommonRequestSender.Request_ENTER_GAME_TABLE_REQUEST(tableId);
            }
        } 

        /// <summary>
        /// Shared by the enter-mode button and CreatePwdResponse, and go is ignored.
        /// </summary>
        private void enterRoom(GameObject go)
        {
            string pwd = this.createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value;
            GameCommonRequestSender.Request_ENTER_GAME_TABLE_WITH_PASS_REQUEST(this.tableId, pwd);
        }

        /// <summary>
        /// Success needs no action here, and only a failure shows its reason.
        /// </summary>
        public void enterRoomResponse(ResultResponse result)
        {
            if (result.isSuccessed)
            {
            }
            else
            {
                MessageBox.Show("提示", result.reason, 1, "返回", null, null, "确认",
                    null, null, String.Empty);
            }
        }

        /// <summary>
        /// Wires the dialog buttons once, so the dialog's children must keep the names btnCreate,
        /// btnEnterRoom, closeMe, InputPassword and desc.
        /// </summary>
        private void Start()
        {
            prefabServer.SetActive(false);
            prefabTable.SetActive(false);
            createPwd.SetActive(false);
            UIEventListener.Get(buttonClose).onClick = onClose;
            UIEventListener.Get(buttonQuickStart).onClick = onQuickStart;
            UIEventListener.Get(createPwd.transform.Find("btnCreate").gameObject).onClick = CreatePwd;
            UIEventListener.Get(createPwd.transform.Find("btnEnterRoom").gameObject).onClick = enterRoom;
            UIEventListener.Get(createPwd.transform.Find("closeMe").gameObject).onClick = closeCreatePwd;
        }

        /// <summary>
        /// Each plain and password variant of a game type share the same text. Other types keep the
        /// previous labels, and the first branch sets only the title.
        /// </summary>
        private void OnEnable()
        {
            GameType gameType = Game.GetOne().GetGameType();
            if (gameType == GameType.BossZhan || gameType == GameType.BossZhanPwd)
            {
                labelTitle.text = "首领专场";
            }
            else if (gameType == GameType.BossZhuanChang || gameType == GameType.BossZhuanChangPwd)
            {
                labelTitle.text = "机甲兽专场";
                labelTips.text = "击败深渊机甲兽后必掉导弹，炮倍越高，导弹越多！";
            }
            else if (gameType == GameType.BossBaoJi || gameType == GameType.BossBaoJiPwd)//暴鸡
            {
                labelTitle.text = "暴击专场";
                labelTips.text = "击败寒冰龙必掉导弹，概率掉落5倍导弹奖励！";
            }
            else if (gameType == GameType.JuLong || gameType == GameType.JuLongPwd)
            {
                labelTitle.text = "巨龙巢穴";
                labelTips.text = "深渊魔龙300-3000倍随机奖励，快来试试运气吧！";
            }

        }

        /// <summary>
        /// Disabling greys the sprite and moves its BoxCollider centre far away so clicks miss it,
        /// without deactivating the object.
        /// </summary>
        private void quickStartEnable(Boolean enable = true)
        {
            if (enable)
            {
                buttonQuickStart.GetComponent<UISprite>().color = new Color(1, 1, 1);
                buttonQuickStart.GetComponent<BoxCollider>().center = Vector3.zero;
            }
            else
            {
                buttonQuickStart.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
                buttonQuickStart.GetComponent<BoxCollider>().center = new Vector3(10000, 10000);
            }
        }

        /// <summary>
        /// Sends -2 instead of a row number.
        /// </summary>
        private void onQuickStart(GameObject go)
        {
            GameCommonRequestSender.Request_ENTER_GAME_TABLE_REQUEST(-2);
        }

        /// <summary>
        /// Stops the table-info poll and hides the panel, but does not reactivate the hall main
        /// panel that Show hid.
        /// </summary>
        private void onClose(GameObject go)
        {
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            CancelInvoke("GetOnLineUserCount");

            HallController.GetOne().BossZhuanChangPanel.SetActive(false);
        }
    }
}
