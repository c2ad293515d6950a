/*
 * Draws the head-to-head tables from a static seat map keyed by user id, and turns clicks on seats
 * and buttons into table requests. The static members can be filled by network handlers whether or
 * not a panel exists, and the instance methods then redraw from that map. SetEmptyTable must run
 * before any seat can show a name, because labels are found by indexing the built tables list.
 * Show either sends the game-type switch behind a waiting window or, when already in this game
 * type, redraws at once from the stored rewards and map.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// The hall's head-to-head panel: the table list (two seats a table), sit down
    /// (9 -> 10), ready (21 -> 22), leave (12 -> 13). Once both are ready the server starts the
    /// match and 16 enters the fishing room. Who sits where is kept in TableUserMap, updated
    /// also while the panel is closed.
    /// </summary>
    public class Pk2DanTouPanel : MonoBehaviour
    {
        /// <summary>
        /// Seat keys pack table and seat into one int as tableId * SeatsPerTable + seatId. Changing
        /// this changes every key built in SetEmptyTable and decoded in OnSeat.
        /// </summary>
        public const int SeatsPerTable = 2;
        public const int StatusReady = 1;

        public static List<RaceReward> RewardList = new List<RaceReward>();
        /// <summary>
        /// Holds one entry per seated user, keyed by userId, so a user can hold only one seat. The
        /// panel treats our own id being present here as our sitting at a table.
        /// </summary>
        public static Dictionary<uint, InTableUser> TableUserMap = new Dictionary<uint, InTableUser>();

        public GameObject tableGrid;        //parent of the tables
        public GameObject tableTemplate;    //a table: seat0/seat1 (with nick labels), LabelTableId
        public GameObject tableInfo;        //details of our own table
        public UILabel labelTableInfo;      //nicks and ready states of the two seats in the details
        public GameObject buttonReady;
        public GameObject buttonLeave;
        public GameObject buttonBack;
        public UILabel labelOpeningTime;
        public UILabel labelReward;

        public int maxTableId = 0;
        /// <summary>
        /// Index i holds table number i + 1, and SetSeatLabel relies on this order.
        /// </summary>
        public List<GameObject> tables = new List<GameObject>();

        private static Pk2DanTouPanel instance = null;

        public static Pk2DanTouPanel GetOne()
        {
            return instance;
        }

        /// <summary>
        /// Replaces the whole map, so users missing from the list are dropped; when ids repeat, the
        /// last entry wins.
        /// </summary>
        public static void SetTableUserMap(List<InTableUser> users)
        {
            TableUserMap.Clear();
            foreach (InTableUser user in users)
            {
                TableUserMap[user.userId] = user;
            }
        }

        /// <summary>
        /// Adds or overwrites by userId, so a user who moves seats replaces the old entry instead
        /// of appearing twice.
        /// </summary>
        public static void UpdateTableUserMap(InTableUser user)
        {
            TableUserMap[user.userId] = user;
        }

        /// <summary>
        /// Removes by userId only; the tableId and seatId of the passed user are not compared.
        /// </summary>
        public static void RemoveTableUserMap(InTableUser user)
        {
            TableUserMap.Remove(user.userId);
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            UIEventListener.Get(buttonReady).onClick = OnReady;
            UIEventListener.Get(buttonLeave).onClick = OnLeave;
            UIEventListener.Get(buttonBack).onClick = OnBack;
            if (tableTemplate != null)
            {
                // Clones are set active explicitly in SetEmptyTable, so hiding the template here
                // leaves them visible.
                tableTemplate.SetActive(false);
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Opens the panel and connects to the first head-to-head server.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            instance = this;
            tableInfo.SetActive(false);
            // When we are not yet in this game type, it shows the waiting window and asks the
            // server for the first head-to-head type. Otherwise the stored rewards and seat map
            // are drawn right away.
            if (!Game.GetOne().isPlayingPk2DanTouType())
            {
                Window_Waiting.Show(0.01f, string.Empty, 0, true);
                PackSender.sendGameType((int)GameType.Pk2DanTou_1);
            }
            else
            {
                SetReward(RewardList);
                UpdateTableUserList();
            }
        }

        void OnBack(GameObject go)
        {
            if (Game.GetOne().isPlayingPk2DanTouType())
            {
                // A leave-table request goes out only while our id is in the map, and always
                // before the leave-server request.
                if (TableUserMap.ContainsKey(UserInfo.Role.Id))
                {
                    RequestSender.Pk2Dantou_Send_LEAVE_RACE_TABLE_REQUEST();
                }
                RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            }
            gameObject.SetActive(false);
            HallController.GetOne().ShowMainPanel();
        }

        void OnReady(GameObject go)
        {
            InTableUser me;
            if (TableUserMap.TryGetValue(UserInfo.Role.Id, out me))
            {
                // Toggles the state: status 1 sends 0, and any other status sends StatusReady.
                // Nothing is sent while we are not seated.
                RequestSender.Pk2Dantou_Send_READY_REQUEST(me.status == StatusReady ? 0 : StatusReady);
            }
        }

        void OnLeave(GameObject go)
        {
            RequestSender.Pk2Dantou_Send_LEAVE_RACE_TABLE_REQUEST();
        }

        void OnSeat(GameObject go)
        {
            // Decodes the key stored in SetEmptyTable; key 7 gives table 3, seat 1.
            int key = (int)GameObjectData.Get(go).GetValue();
            int tableId = key / SeatsPerTable;
            int seatId = key % SeatsPerTable;
            // Refuses a second seat while we are seated and ignores clicks on occupied seats, so a
            // request goes out only for a free seat.
            if (TableUserMap.ContainsKey(UserInfo.Role.Id))
            {
                MessageToast.Show("请先离开当前的桌子");
                return;
            }
            if (GetSeatUser(tableId, seatId) != null)
            {
                return;
            }
            RequestSender.Pk2Dantou_Send_ENTER_RACE_TABLE_REQUEST(tableId, seatId);
        }

        /// <summary>
        /// Builds maxTableId empty tables (table numbers 1..maxTableId).
        /// </summary>
        public void SetEmptyTable(int maxTableId)
        {
            // Destroys the old table objects first, so calling this again rebuilds the grid
            // instead of appending to it.
            this.maxTableId = maxTableId;
            foreach (GameObject table in tables)
            {
                Destroy(table);
            }
            tables.Clear();
            for (int tableId = 1; tableId <= maxTableId; tableId++)
            {
                GameObject table = Instantiate(tableTemplate) as GameObject;
                table.transform.parent = tableGrid.transform;
                table.transform.localScale = Vector3.one;
                table.name = "table_" + tableId;
                table.SetActive(true);
                table.transform.Find("LabelTableId").GetComponent<UILabel>().text = tableId.ToString();
                for (int seatId = 0; seatId < SeatsPerTable; seatId++)
                {
                    GameObject seat = table.transform.Find("seat" + seatId).gameObject;
                    // Table 2 stores 4 on seat 0 and 5 on seat 1. Numbering starts at 1, so keys 0
                    // and 1 are never used.
                    GameObjectData.Get(seat).SetValue((object)(tableId * SeatsPerTable + seatId));
                    UIEventListener.Get(seat).onClick = OnSeat;
                }
                tables.Add(table);
            }
            if (tableGrid.GetComponent<UIGrid>() != null)
            {
                // Lays the new children out at once; the grid component is optional.
                tableGrid.GetComponent<UIGrid>().Reposition();
            }
            // Fills in names from the map, which may already hold users received before the tables
            // existed.
            UpdateTableUserList();
        }

        public void SetOpeningTime(string startTime, string endTime)
        {
            if (labelOpeningTime != null)
            {
                labelOpeningTime.text = startTime + "-" + endTime;
            }
        }

        public void SetReward(List<RaceReward> rewards)
        {
            string text = string.Empty;
            foreach (RaceReward reward in rewards)
            {
                // Adds one line per reward in list order; an empty list gives an empty label.
                text += "第" + reward.rank + "名: " + Items.getItemNameById(reward.itemId) + " x" + reward.itemNum + "\n";
            }
            if (labelReward != null)
            {
                labelReward.text = text.TrimEnd('\n');
            }
        }

        /// <summary>
        /// Redraws all tables and our own table's details from TableUserMap.
        /// </summary>
        public void UpdateTableUserList()
        {
            // These labels show nicks without the ready marker that UpdateTableUser adds.
            for (int tableId = 1; tableId <= tables.Count; tableId++)
            {
                for (int seatId = 0; seatId < SeatsPerTable; seatId++)
                {
                    InTableUser? user = GetSeatUser(tableId, seatId);
                    SetSeatLabel(tableId, seatId, user.HasValue ? user.Value.nick : string.Empty);
                }
            }
            InTableUser me;
            // The details view stays visible only while our own id is seated, and it is redrawn
            // for our table.
            if (TableUserMap.TryGetValue(UserInfo.Role.Id, out me))
            {
                ShowTableInfo(me.tableId);
            }
            else
            {
                tableInfo.SetActive(false);
            }
        }

        public void SetTableUser(InTableUser user)
        {
            // Writes only the seat label; the details view is not refreshed here.
            SetSeatLabel(user.tableId, user.seatId, user.nick);
        }

        public void EmptyTableUser(InTableUser user)
        {
            SetSeatLabel(user.tableId, user.seatId, string.Empty);
            InTableUser me;
            // Our details are redrawn only when the emptied seat belongs to our own table.
            if (TableUserMap.TryGetValue(UserInfo.Role.Id, out me) && me.tableId == user.tableId)
            {
                ShowTableInfo(me.tableId);
            }
        }

        public void UpdateTableUser(InTableUser user)
        {
            // Adds the ready marker only for status 1; any other status leaves the bare nick.
            string state = user.status == StatusReady ? "(准备)" : string.Empty;
            SetSeatLabel(user.tableId, user.seatId, user.nick + state);
        }

        public void UpdateInTableUser(InTableUser user)
        {
            InTableUser me;
            // Redraws the details only when the changed user sits at our table; other tables need
            // no details update.
            if (TableUserMap.TryGetValue(UserInfo.Role.Id, out me) && me.tableId == user.tableId)
            {
                ShowTableInfo(me.tableId);
            }
        }

        /// <summary>
        /// We left the table.
        /// </summary>
        public void LeaveTable()
        {
            tableInfo.SetActive(false);
        }

        public void ShowTableInfo(int tableId)
        {
            tableInfo.SetActive(true);
            // Gives one line per seat: the nick with its ready state, or a waiting line when the
            // seat is empty. Table 3 with one ready user gives the header, that user's line, then
            // the waiting line.
            string text = "桌子 " + tableId + "\n";
            for (int seatId = 0; seatId < SeatsPerTable; seatId++)
            {
                InTableUser? user = GetSeatUser(tableId, seatId);
                if (user.HasValue)
                {
                    text += user.Value.nick + (user.Value.status == StatusReady ? "  已准备" : "  未准备") + "\n";
                }
                else
                {
                    text += "等待加入\n";
                }
            }
            if (labelTableInfo != null)
            {
                labelTableInfo.text = text.TrimEnd('\n');
            }
        }

        private InTableUser? GetSeatUser(int tableId, int seatId)
        {
            // Scans every seated user and returns the first match, or null when the seat is empty.
            foreach (InTableUser user in TableUserMap.Values)
            {
                if (user.tableId == tableId && user.seatId == seatId)
                {
                    return user;
                }
            }
            return null;
        }

        private void SetSeatLabel(int tableId, int seatId, string nick)
        {
            // Out-of-range table or seat ids are ignored silently, which includes every call made
            // before SetEmptyTable has built tables.
            if (tableId < 1 || tableId > tables.Count || seatId < 0 || seatId >= SeatsPerTable)
            {
                return;
            }
            // Table number n sits at list index n - 1.
            Transform seat = tables[tableId - 1].transform.Find("seat" + seatId);
            if (seat != null)
            {
                seat.Find("nick").GetComponent<UILabel>().text = nick;
            }
        }
    }
}
