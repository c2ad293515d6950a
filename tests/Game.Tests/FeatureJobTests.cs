using System;
using System.Linq;
using Demo.Common.Activity;
using Demo.Common.FriendAndChat;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using DevelopEngine;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs of the hall's features: log in, open the window from the hall, the request, the
    // stand-in's reply, what the user sees (labels, windows, the model) and the server's state.
    [Collection("engine")]
    public class FeatureJobTests
    {
        /// <summary>
        /// Every window path starts here. Windows made from prefabs carry the "(Clone)" suffix that
        /// instantiated copies get, so their paths name the copy rather than the prefab.
        /// </summary>
        const string Res = "UI Root/Resolution/";
        const string Menu = Res + "MainPanel/";
        const string Mall = Res + "MallPanel(Clone)";
        /// <summary>
        /// Constants ending in "/" are prefixes to which child names are appended directly. Mall
        /// and Tasks have no trailing slash, so their children are written with a leading slash
        /// (Mall + "/goldLabel").
        /// </summary>
        const string Mailbox = Res + "MailBoxPanel(Clone)/";
        const string Chat = Res + "Window_FriendAndChatPanel(Clone)/";
        const string Tasks = Res + "DailyTaskPanel(Clone)";
        const string SignIn = Res + "SignInPanel(Clone)/";
        const string YueKa = Res + "YueKaPanel(Clone)/";
        /// <summary>
        /// One server is shared by every test in the collection. Accounts and content changes made
        /// by one test are still there in the next, which is why names are made unique and content
        /// edits are undone.
        /// </summary>
        readonly ServerFixture fixture;

        /// <summary>
        /// xUnit passes in the collection's ServerFixture; the constructor only keeps it.
        /// </summary>
        public FeatureJobTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Counts the accounts made by OtherAccount and becomes part of their nicknames, so two
        /// helper accounts with one prefix still differ. It is static and never reset, so it keeps
        /// rising across tests in one run.
        /// </summary>
        static int serial;

        // A new account (setup runs before it logs in) logged in through the login panel; the hall
        // open, the day's popup closed.
        static Account Login(Client c, string prefix, Action<Account> setup = null)
        {
            // Login is LogInOnly followed by closing the day's popup, so callers always start on
            // the bare hall.
            Account a = LogInOnly(c, prefix, setup);
            // The hall counts as reached when either the main panel or the month-card popup is
            // active, since the popup can be what shows first. 30 s allows for the whole login
            // exchange.
            Assert.True(c.Until(() => c.Active(Menu) || c.Active(YueKa), 30f));
            // the day's popup (DragonBall_Old.showPush): sign-in if not signed today, else the month-card offer
            c.Until(() => c.Active(SignIn) || c.Active(YueKa), 2f);
            // One more frame before clicking, as the Shown helper explains for new windows: a
            // popup that just opened wires its buttons in Start.
            c.Step(1);
            // Only the popup that is active is closed. If both checks fail, nothing is clicked and
            // the assertion after them decides.
            if (c.Active(SignIn)) c.Do("click " + SignIn + "buttonClose");
            if (c.Active(YueKa)) c.Do("click " + YueKa + "CloseBtn");
            // A popup left open after the close clicks, or a hall that never appeared, fails the
            // login here rather than in the caller.
            Assert.True(c.Active(Menu));
            return a;
        }

        static Account LogInOnly(Client c, string prefix, Action<Account> setup)
        {
            // The account name comes from HallJobTests.NewName with the given prefix; it also
            // serves as the nickname.
            string name = HallJobTests.NewName(prefix);
            Account a;
            // The account is made and adjusted by setup under the server's Sync lock, so every
            // change setup makes is in place before the login request is submitted.
            lock (c.Server.Sync)
            {
                // Every account in these tests has the password "secret1"; later logins and the
                // rename windows type it again.
                a = c.Server.CreateAccount(name, "secret1", name);
                if (setup != null) setup(a);
            }
            HallJobTests.SubmitLogin(c, name, "secret1");
            // Login is complete once the client's UserInfo.Role carries this account's id. A role
            // left from an earlier test has another id, so it cannot satisfy this wait early.
            Assert.True(c.Until(() => UserInfo.Role != null && UserInfo.Role.Id == a.Id, 30f));
            return a;
        }

        static Account OtherAccount(Client c, string prefix)
        {
            lock (c.Server.Sync)
            {
                // The other account is never logged in here; a test that needs it online connects
                // it with OtherPlayer. The nickname is prefix plus the next serial value, for
                // example "x3" when the prefix is "x" and serial was 2.
                return c.Server.CreateAccount(HallJobTests.NewName(prefix), "secret1", prefix + (++serial));
            }
        }

        // Waits for path to show and still be there a frame later: a new window wires its buttons
        // in Start, and a list the server's reply rebuilds replaces its rows.
        static bool Shown(Client c, string path, float seconds = 5f)
        {
            // The condition steps one frame inside the check and tests again. A path that shows
            // and is replaced in the next frame, such as a list row rebuilt by a reply, does not
            // count as shown.
            return c.Until(() =>
            {
                if (!c.Active(path)) return false;
                c.Step(1);
                return c.Active(path);
            }, seconds);
        }

        static string Text(Client c, string path)
        {
            // The object must exist, or the test fails with an assertion. The label is then read
            // from the object itself, not from its children.
            GameObject go = c.Find(path);
            Assert.NotNull(go);
            return go.GetComponent<UILabel>().text;
        }

        // How many packages of cmd the server has received (all clients).
        static int Received(Client c, Message_First_CMD cmd)
        {
            // The log is read under Sync because the server adds to it from its own side. Entries
            // look like "<command number>/0", and the count covers every client, so tests compare
            // a count taken before an action with one taken after.
            lock (c.Server.Sync)
            {
                return c.Server.PacketLog.Count(p => p == (uint)cmd + "/0");
            }
        }

        // The console's click on the child of listPath whose labels show text (a list holds many
        // objects of one name; a console path takes the first).
        static void ClickWithText(Client c, string listPath, string text)
        {
            // The list object must exist. Only its direct children are searched, and the first
            // active one with a label showing exactly the given text in its subtree is clicked.
            GameObject list = c.Find(listPath);
            Assert.NotNull(list);
            for (int i = 0; i < list.transform.childCount; i++)
            {
                GameObject item = list.transform.GetChild(i).gameObject;
                // Inactive rows are skipped, because a list may hold hidden rows left from an
                // earlier fill.
                if (!item.activeInHierarchy || !item.GetComponentsInChildren<UILabel>().Any(l => l.text == text)) continue;
                // The click is delivered as press down, press up, then click, the order a real
                // touch gives. DontRequireReceiver keeps children without those handlers from
                // failing the call.
                item.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                item.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                item.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                // Two frames let the click's results, such as a message box opening, settle before
                // the caller checks them.
                c.Step(2);
                return;
            }
            // Reached only when no active child shows the text.
            Assert.Fail("no item showing " + text + " below " + listPath);
        }

        // The hall's way to the mall: VIP page -> charge -> the gift window -> closing it opens the mall.
        static void OpenMall(Client c)
        {
            // The VIP page's charge button leads to the gift window, whose close opens the mall.
            // The price label is checked on the way, so a change to this route fails here.
            c.Do("click " + Menu + "ButtonVipDesc");
            c.Do("click " + Res + "VipDescriptionPanel(Clone)/ChargeButton");
            Assert.True(c.Until(() => c.Active(Res + "bydjsLiBaoPanel(Clone)"), 2f));
            Assert.Equal("礼品原价：10元宝", Text(c, Res + "bydjsLiBaoPanel(Clone)/iconNum1[4]"));
            c.Do("click " + Res + "bydjsLiBaoPanel(Clone)/CloseBtn[0]");
            // The mall must be active within 2 s of closing the gift window.
            Assert.True(c.Until(() => c.Active(Mall), 2f));
        }

        // The friends tab's row of friend (null while not listed); its options open with
        // operateFriendBtn (Window_OnlineFriendsItem.cs:130).
        static string FriendRow(Client c, Account friend)
        {
            // Searches the friends panel's direct children for an active row showing the friend's
            // nickname. It returns that row's path with a trailing slash, so callers append child
            // names such as "friendGameStatus".
            GameObject panel = c.Find(Chat + "onlineFriendsPanel");
            for (int i = 0; i < panel.transform.childCount; i++)
            {
                GameObject row = panel.transform.GetChild(i).gameObject;
                if (row.activeInHierarchy && row.GetComponentsInChildren<UILabel>().Any(l => l.text == friend.Nick)) return Chat + "onlineFriendsPanel/" + row.name + "/";
            }
            // Null means no active row shows the nickname yet. Callers poll this inside Until
            // rather than asserting at once.
            return null;
        }

        // A second player online: logs b in over its own link (the login package as PackSender.sendLogin
        // builds it) and keeps the first commands of what the server sends it.
        sealed class OtherPlayer : IDisposable
        {
            /// <summary>
            /// One raw TCP link per extra player, separate from the client under test, so the
            /// server sees two sessions.
            /// </summary>
            readonly System.Net.Sockets.TcpClient tcp = new System.Net.Sockets.TcpClient();
            public readonly System.Collections.Concurrent.ConcurrentQueue<uint> Received = new System.Collections.Concurrent.ConcurrentQueue<uint>();

            /// <summary>
            /// Connects to the server's port on the loopback address and sends a single login
            /// package. Account and password lengths are filled in from the strings themselves.
            /// </summary>
            public OtherPlayer(Client c, Account b)
            {
                tcp.Connect("127.0.0.1", c.Server.TcpPort);
                SLoginInfo login = new SLoginInfo();
                login.cAccount = b.Name;
                login.cPassword = b.Password;
                login.LenAccount = b.Name.Length;
                login.LenPsw = b.Password.Length;
                // The head is built for CMD_LOGIN and joined with the body into one byte array,
                // then written in one call.
                byte[] bytes = NetUtil.GetFullPackageMsgBytes(NetUtil.GetPackageHead((uint)Message_First_CMD.CMD_LOGIN), login);
                tcp.GetStream().Write(bytes, 0, bytes.Length);
                // A background thread reads the server's pushes, so the test thread is never
                // blocked and the thread cannot keep the process alive after the tests.
                System.Threading.Thread t = new System.Threading.Thread(Read);
                t.IsBackground = true;
                t.Start();
                // The constructor returns only once the server holds a session for b, so callers
                // can rely on b being online.
                Assert.True(c.Until(() => c.Server.SessionOf(b.Id) != null, 5f));
            }

            void Read()
            {
                try
                {
                    System.IO.Stream st = tcp.GetStream();
                    // Each package starts with a 12-byte head. Its first four bytes are taken as
                    // the command, kept in Received, and bytes 8 to 11 as the body's length.
                    byte[] head = new byte[12];
                    while (true)
                    {
                        // Fill returns false when the stream ends, which ends the thread. An
                        // exception, such as the one Close causes during a read, is swallowed by
                        // the catch below and ends it too.
                        if (!Fill(st, head)) return;
                        Received.Enqueue(BitConverter.ToUInt32(head, 0));
                        // The body is read and dropped. Reading it keeps the stream lined up, so
                        // the next 12 bytes read are the next package's head.
                        byte[] body = new byte[BitConverter.ToUInt32(head, 8)];
                        if (!Fill(st, body)) return;
                    }
                }
                catch (Exception) { }
            }

            static bool Fill(System.IO.Stream st, byte[] buf)
            {
                for (int n = 0; n < buf.Length; )
                {
                    // Stream.Read may return fewer bytes than asked, so the loop continues from
                    // offset n. A result of zero or less means the link is closed.
                    int r = st.Read(buf, n, buf.Length - n);
                    if (r <= 0) return false;
                    n += r;
                }
                return true;
            }

            /// <summary>
            /// Closing the link ends b's session. The private-chat test relies on this to show the
            /// friend going offline.
            /// </summary>
            public void Dispose()
            {
                tcp.Close();
            }
        }

        // ------------------------------------------------------------ jobs

        [Fact]
        public void VipPageShowsHowMuchToPayForTheNextLevelAndEachLevelsPresents()
        {
            using (Client c = new Client(fixture))
            {
                // With no setup the account starts at VIP 0. The page shows progress toward level
                // 1 and the first level's present count.
                Login(c, "vip");
                c.Do("click " + Menu + "ButtonVipDesc");
                string vip = Res + "VipDescriptionPanel(Clone)/";
                Assert.True(c.Active(vip));
                Assert.Equal("0/6", Text(c, vip + "VipJindutiao/shuzhi"));
                Assert.Contains("贵族1", Text(c, vip + "levelupTips"));
                Assert.Equal("2000", Text(c, vip + "VipBlock(Clone)/Grid/Sprite(Clone)/Label"));
            }
        }

        [Fact]
        public void MallListsTheGoodsAndBuyingWithDiamondsTakesThemAndGivesTheGold()
        {
            using (Client c = new Client(fixture))
            {
                // Accounts start with 20000 gold and 50 diamonds, as the labels below show.
                Account a = Login(c, "mall");
                OpenMall(c);
                // Goods are read by their label text, not by row position, because ClickWithText
                // clicks the first active row that shows it.
                Assert.Equal("20000", Text(c, Mall + "/goldLabel"));
                Assert.Equal("50", Text(c, Mall + "/shellLabel"));
                ClickWithText(c, Mall, "1000金币");
                Assert.Equal("你确定购买1000金币", Text(c, Res + "MessageBox(Clone)/labelContent"));
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                // the first purchase of coin goods pays the double the row shows (Window_Mall.cs:387)
                Assert.True(c.Until(() => Text(c, Mall + "/shellLabel") == "40", 5f));
                // First purchase: diamonds go 50 to 40 and gold 20000 to 22000, twice the 1000 the
                // row names.
                Assert.Equal("22000", Text(c, Mall + "/goldLabel"));
                Assert.Equal(40, a.Diamond);
                Assert.Equal(22000, a.Gold);
                Assert.True(HallJobTests.ToastShown("购买成功"));
                // The second purchase of the same goods pays the plain amount: diamonds 40 to 30,
                // gold 22000 to 23000.
                ClickWithText(c, Mall, "1000金币");
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                Assert.True(c.Until(() => a.Diamond == 30, 5f));
                Assert.Equal(23000, a.Gold);
            }
        }

        [Fact]
        public void ThePropsTabSellsTheRenameCardForGold()
        {
            using (Client c = new Client(fixture))
            {
                // 60000 gold so that the card's price can be paid: gold ends at 10000, so the card
                // costs 50000 gold, and diamonds stay at 50.
                Account a = Login(c, "gold", x => x.Gold = 60000);
                OpenMall(c);
                // The props tab is chosen before searching for the card's label, since
                // ClickWithText only sees the rows currently active.
                c.Do("click " + Mall + "/TypeButtons2[2]");
                Assert.True(c.Active(Mall + "/TypeButtons2[2]/current"));
                ClickWithText(c, Mall, "改名卡");
                Assert.Equal("你确定购买改名卡", Text(c, Res + "MessageBox(Clone)/labelContent"));
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                Assert.True(c.Until(() => Text(c, Mall + "/goldLabel") == "10000", 5f));
                Assert.Equal(10000, a.Gold);
                // Item 31 is the rename card that later tests give through setup.
                Assert.Equal(1, a.Items[31]);
                Assert.Equal(50, a.Diamond);
            }
        }

        [Fact]
        public void PayingRealMoneyAsksTheServerForAnOrderAndCreditsNothing()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "pay");
                OpenMall(c);
                // The buy-request count is taken before the click, because the log also holds
                // other clients' packages.
                int buys = Received(c, Message_First_CMD.CMD_MALL_BUY_REQ);
                ClickWithText(c, Mall, "1万金币");
                // Real-money goods open the payment choice at once, without the confirm box the
                // diamond goods show.
                Assert.True(c.Active(Res + "SelectPayType(Clone)"));
                c.Do("click " + Res + "SelectPayType(Clone)/buttonAlipay");
                Assert.True(c.Until(() => c.Active(Res + "WebPC(Clone)"), 5f));
                // The server keeps a line for each order request; exactly one was made here,
                // naming the goods, count and channel.
                Assert.Equal(new[] { "goods 1 x1 channel 2" }, a.PayRequests);
                // 60 frames give any credit that might follow the order time to arrive; gold must
                // still be 20000 on the server, in the model and on the label.
                c.Step(60);
                Assert.Equal(20000, a.Gold);
                Assert.Equal(20000, UserInfo.Role.Gold);
                Assert.Equal("20000", Text(c, Mall + "/goldLabel"));
                // real-money goods never go the in-game buy way
                Assert.Equal(buys, Received(c, Message_First_CMD.CMD_MALL_BUY_REQ));
            }
        }

        [Fact]
        public void MailListShowsTheWelcomeMailAndTakingItsRewardCreditsIt()
        {
            using (Client c = new Client(fixture))
            {
                // setup adds a second mail after the welcome mail, so the list has two rows and
                // the "#2" row can be clicked below.
                Account a = Login(c, "mail", x => c.Server.AddMail(x, 1, "第二封", "...", string.Empty));
                c.Do("click " + Menu + "ButtonMail");
                Assert.True(c.Active(Mailbox));
                Assert.Equal("欢迎来到捕鱼", Text(c, Mailbox + "mailItem(Clone)/mailTitle_L"));
                Assert.Equal("未领取", Text(c, Mailbox + "mailItem(Clone)/mailStatu_L"));
                Assert.Equal("x 5000", Text(c, Mailbox + "body/Right/Rewards/Grid/rewardItem(Clone)/rewardNum"));
                // opening the box reads the first mail
                Assert.True(c.Until(() => a.Mails[0].Read, 2f));
                c.Do("click " + Mailbox + "singleBtnSp");
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)"), 5f));
                // Taking the welcome mail's reward: gold 20000 to 25000 and diamonds 50 to 60. The
                // claim button then turns into the delete button.
                Assert.True(a.Mails[0].Received);
                Assert.Equal(25000, a.Gold);
                Assert.Equal(60, a.Diamond);
                Assert.True(c.Until(() => UserInfo.Role.Gold == 25000, 5f));
                Assert.Equal("删除", Text(c, Mailbox + "singleBtnSp/Label"));
                // rows of one name: the console takes the Nth as tree shows it
                Assert.Contains("mailItem(Clone)#2", c.Do("tree " + Mailbox));
                c.Do("click " + Mailbox + "mailItem(Clone)#2");
                Assert.True(c.Until(() => a.Mails[1].Read, 2f), "the second mail was not opened");
            }
        }

        [Fact]
        public void FriendsTabListsTheFriendsTheServerKeeps()
        {
            using (Client c = new Client(fixture))
            {
                // b exists only on the server and never logs in, so the friends list shows it
                // offline.
                Account b = OtherAccount(c, "好友乙");
                // Friendship is stored on both accounts, as the server keeps it.
                Login(c, "fl", a => { a.Friends.Add(b.Id); b.Friends.Add(a.Id); });
                // the list the login asked for has come
                Assert.True(c.Until(() => MonoSingleton<FriendAndChatModel>.Instance.friendsListDic.ContainsKey(b.Id), 10f));
                // The tab is opened only after the friend is in the model, so the list the tab
                // builds already includes b.
                c.Do("click " + Menu + "ButtonFriendAndChat");
                c.Do("click " + Chat + "friendsBtn");
                Assert.True(c.Until(() => c.Active(Chat + "onlineFriendsPanel"), 2f));
                // One friend out of a limit of ten, as the counter label reads.
                Assert.Equal("好友数量：1/10", Text(c, Chat + "onlineFriendsPanel/friendsNumPercent"));
                Assert.NotNull(FriendRow(c, b));
                Assert.Equal("离线", Text(c, FriendRow(c, b) + "friendGameStatus"));
            }
        }

        [Fact]
        public void WorldChatSendsTheLinePaysItsDiamondsAndShowsItBack()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "chat");
                c.Do("click " + Menu + "ButtonFriendAndChat");
                // The world tab is clicked on purpose, because the chat window opens on whichever
                // tab was used last in this run.
                c.Do("click " + Chat + "onlineChatPanel/globalBtn");   // the tab last used stays (Window_OnlineChat.currentChatType is static)
                Assert.Equal("5", Text(c, Chat + "onlineChatPanel/needNum_L"));
                c.Do("type " + Chat + "onlineChatPanel/inputMsg hello all");
                c.Do("click " + Chat + "onlineChatPanel/submitBtn");
                Assert.True(c.Until(() => c.Active(Chat + "onlineChatPanel/messageItem(Clone)"), 5f));
                Assert.Equal("hello all", Text(c, Chat + "onlineChatPanel/messageItem(Clone)/mySelfMsgLabel"));
                // 50 diamonds minus the 5 the tab shows as the price of a world line.
                Assert.Equal(45, a.Diamond);
            }
        }

        [Fact]
        public void AddingTheSenderOfAChatLineSendsHimAFriendRequest()
        {
            using (Client c = new Client(fixture))
            {
                // b stays offline; its chat line is made by hand below, so no second client is
                // needed.
                Account b = OtherAccount(c, "路人");
                Account a = Login(c, "fadd");
                c.Do("click " + Menu + "ButtonFriendAndChat");
                c.Do("click " + Chat + "onlineChatPanel/globalBtn");   // the tab last used stays (Window_OnlineChat.currentChatType is static)
                // b's world message, as the server broadcasts it
                SceneChat_Rep line = new SceneChat_Rep();
                line.sceneType = 0;
                line.startUserId = b.Id;
                line.startNick = b.Nick;
                line.startHeadImg = 1;
                line.chatMsg = "anyone?";
                // The push goes straight through a's session on the server, just as a broadcast
                // from another player would arrive.
                c.Server.SessionOf(a.Id).Send(Message_First_CMD.CMD_CHAT_MSG_BROAD, line);
                Assert.True(Shown(c, Chat + "onlineChatPanel/messageItem(Clone)"));
                c.Do("click " + Chat + "onlineChatPanel/messageItem(Clone)/addFriendBtn");
                // The request is checked on the server: b's pending applications hold a's id.
                Assert.True(c.Until(() => b.FriendApplies.Contains(a.Id), 5f));
                Assert.True(c.Until(() => HallJobTests.ToastShown("好友申请已发送"), 5f));
            }
        }

        [Fact]
        public void PrivateChatToAnOnlineFriendReachesHimAndShowsInTheConversation()
        {
            using (Client c = new Client(fixture))
            {
                Account b = OtherAccount(c, "密友");
                Account a = Login(c, "pm", x => { x.Friends.Add(b.Id); b.Friends.Add(x.Id); });
                // b is online only inside this using block; disposing the OtherPlayer ends its
                // session, and the checks after the block rely on that.
                using (OtherPlayer pb = new OtherPlayer(c, b))
                {
                    c.Do("click " + Menu + "ButtonFriendAndChat");
                    c.Do("click " + Chat + "friendsBtn");
                    // The row is polled until b is listed and shown online, since the online state
                    // may reach the client after the list.
                    Assert.True(c.Until(() => c.Active(Chat + "onlineFriendsPanel") && FriendRow(c, b) != null && Text(c, FriendRow(c, b) + "friendGameStatus") == "在线", 5f));
                    string row = FriendRow(c, b);
                    // The row's options must be opened with operateFriendBtn before its
                    // private-chat button can be clicked.
                    c.Do("click " + row + "operateFriendBtn");
                    c.Do("click " + row + "privateChatBtn");
                    string pm = Chat + "privateChatPanel/";
                    Assert.True(Shown(c, pm));
                    Assert.Equal(b.Nick, Text(c, pm + "chattingFriendNick_L"));
                    c.Do("type " + pm + "inputChatMsg hello b");
                    c.Do("click " + pm + "userInputSendBtn");
                    Assert.True(c.Until(() => c.Active(pm + "messageItem(Clone)"), 5f));
                    Assert.Equal("hello b", Text(c, pm + "messageItem(Clone)/mySelfMsgLabel"));
                    // The server delivered the line to b: the personal-chat command appears among
                    // the commands b's link received.
                    Assert.True(c.Until(() => pb.Received.Contains((uint)Message_First_CMD.CMD_CHAT_PERSONAL_REP), 5f));
                    // Going back to the friends tab before b leaves puts the list in view for the
                    // offline check after the block.
                    c.Do("click " + Chat + "friendsBtn");
                }
                // the friend who leaves is shown offline, as he was shown online
                Assert.True(c.Until(() => Text(c, FriendRow(c, b) + "friendGameStatus") == "离线", 5f));
                // he deletes us (the server's push): the chat with him goes, and with it the partner shown
                FriendsAnswer gone = new FriendsAnswer();
                // The server's push telling a that b deleted the friendship; only the answer type
                // and b's id are set.
                gone.answerType = (byte)FriendsAnswer.Type.DEL_FRIENDS;
                gone.Friends.UserId = b.Id;
                c.Server.SessionOf(a.Id).Send(Message_First_CMD.CMD_FRIENDS_ANSWER_REPOTR, gone);
                Assert.True(c.Until(() => !MonoSingleton<FriendAndChatModel>.Instance.friendsListDic.ContainsKey(b.Id), 5f));
                // With b gone from the model, the private tab opens but no chat partner is shown.
                c.Do("click " + Chat + "privateBtn");
                Assert.True(c.Active(Chat + "privateChatPanel"));
                Assert.False(c.Active(Chat + "privateChatPanel/chattingFriend"));
            }
        }

        [Fact]
        public void CustomerServiceTakesTheMessageAndShowsTheDesksAnswer()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "kefu");
                // the service button shows once "more" is opened (FunctionMenu.onMore, staggered)
                c.Do("click " + Menu + "ButtonMore");
                // The service button appears only after "more" opens, and it is staggered, so
                // Shown waits until it holds for a frame.
                Assert.True(Shown(c, Menu + "ButtonKeFu"));
                c.Do("click " + Menu + "ButtonKeFu");
                string chat = Chat + "onlineChatPanel/";
                // The service button opens the chat window with its service tab already current.
                Assert.True(c.Active(chat + "serviceBtn/Current"));
                c.Do("type " + chat + "inputMsg 充值没到账");
                c.Do("click " + chat + "submitBtn");
                Assert.True(c.Until(() => c.Find(chat + "serviceView") != null && c.Find(chat + "serviceView").GetComponentsInChildren<UILabel>()
                    .Any(l => l.text == "客服已收到您的留言,请耐心等待"), 5f));
                Assert.Equal("充值没到账", Text(c, chat + "serviceView/messageItem(Clone)/mySelfMsgLabel"));
                // The server keeps the user's service messages with their sender's id.
                Assert.Equal("充值没到账", a.ServiceChat[0].chatMsg);
                Assert.Equal(a.Id, a.ServiceChat[0].userid);
            }
        }

        [Fact]
        public void DailyTaskListShowsProgressAndClaimingTheFinishedLoginTaskPays()
        {
            using (Client c = new Client(fixture))
            {
                // 100 is the multiple at which daily tasks open.
                Account a = Login(c, "task", x => x.MaxMultiple = 100);   // daily tasks open at multiple 100 (FunctionMenu.onTask)
                // the first click asks for the lists, a click once they are in opens the window
                c.Do("click " + Menu + "ButtonTask");
                // The first click only asks for the task lists, so the window is not yet open
                // after it.
                Assert.False(c.Active(Tasks));
                // Clicking is repeated inside the wait until a click finds the lists and opens the
                // window.
                Assert.True(c.Until(() => { c.Do("click " + Menu + "ButtonTask"); return c.Active(Tasks); }, 5f));
                c.Step(1);
                Assert.Equal("登录游戏", Text(c, Tasks + "/aaaaaa/taskNames"));
                Assert.Equal("1/1", Text(c, Tasks + "/aaaaaa/TaskJinDuNum"));
                // Two rows are read by their object names: the login task is done (1/1), another
                // is at 0 of 100.
                Assert.Equal("0/100", Text(c, Tasks + "/cccc/TaskJinDuNum"));
                // the five activity boxes of the content, none reached yet
                Assert.Equal("50", Text(c, Tasks + "/TreasureBox[4]/labelActivePoint"));
                // None of the five activity boxes can be claimed yet at zero points.
                for (int i = 0; i < 5; i++) Assert.False(c.Active(Tasks + "/TreasureBox[" + i + "]/spriteCanGet"));
                c.Do("click " + Tasks + "/aaaaaa/TaskSubmit");
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)"), 5f));
                // Claiming the login task adds 1000 gold (20000 to 21000), and the server records
                // task 3 as rewarded.
                Assert.Equal(21000, a.Gold);
                Assert.Contains(3, a.TaskRewarded);
            }
        }

        [Fact]
        public void SignInFromTheHallCountsTheDayAndPaysItsGold()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "sign");
                c.Do("click " + Menu + "ButtonSign");
                Assert.True(c.Active(SignIn));
                // A new account has signed on no days, so the day count starts at 0.
                Assert.Equal("0", Text(c, SignIn + "labelSignDays"));
                c.Do("click " + SignIn + "buttonSign");
                Assert.True(c.Until(() => Text(c, SignIn + "labelSignDays") == "1", 5f));
                Assert.True(c.Active(Res + "openGift(Clone)"));
                // After signing, the sign button hides and the cumulative reward's claim button
                // shows.
                Assert.False(c.Active(SignIn + "buttonSign"));
                Assert.True(c.Active(SignIn + "leijiPrefab(Clone)/ButtonGet"));
                Assert.Equal(1, a.SignDays);
                // Signing the first day adds 1000 gold.
                Assert.Equal(21000, a.Gold);
            }
        }

        [Fact]
        public void ActivitiesListTheServersActivitiesAndTheLoginRewardIsClaimed()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "act");
                // the window shows the user data it finds (no redraw when it comes later): the
                // replies to the login's activity requests must be in
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(3)
                    && ((LoginRewardModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[3]).GetTargetNum() == 1, 5f));
                c.Do("click " + Menu + "ButtonFestivalActivity");
                string act = Res + "ActivitiesPanel(Clone)/";
                Assert.True(Shown(c, act + "ContentBg/LoginReward(Clone)/0a/TaskSubmit"));
                GameObject grid = c.Find(act + "Grid");
                string[] shown = Enumerable.Range(0, grid.transform.childCount)
                    .Select(i => grid.transform.GetChild(i).gameObject).Where(g => g.activeSelf)
                    .Select(g => g.transform.Find("Label").GetComponent<UILabel>().text).ToArray();
                // The first two buttons are the login reward and the catch activity, in that
                // order. After them only the set of titles is compared with the server's content,
                // without caring about order.
                Assert.Equal(new[] { "登录有礼", "捕鱼达人" }, shown.Take(2));
                Assert.Equal(c.Server.Content.activities.Select(x => (string)x["title"]).OrderBy(t => t), shown.OrderBy(t => t));
                // Claiming the login reward adds 1000 gold and marks activity 3 as taken "1" on
                // the server.
                c.Do("click " + act + "ContentBg/LoginReward(Clone)/0a/TaskSubmit");
                Assert.True(c.Until(() => a.Gold == 21000, 5f));
                Assert.Equal("1", a.ActivityRewardsTaken[3]);
            }
        }

        [Fact]
        public void BagShowsTheItemsAndUsingOneTakesItFromTheBag()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "bag");
                c.Do("click " + Menu + "ButtonBag");
                string bag = Res + "BagPanel(Clone)/";
                // The bag's cells come from the server's reply, so the window waits for the first
                // cell.
                Assert.True(c.Until(() => c.Active(bag + "cellPrefab(Clone)"), 5f));
                // The first cell is selected, and its name and count fill the detail labels.
                Assert.Equal("炸弹", Text(c, bag + "labelName"));
                Assert.Equal("3", Text(c, bag + "labelCount"));
                c.Do("click " + bag + "buttonUse");
                Assert.True(c.Until(() => Text(c, bag + "labelCount") == "2", 5f));
                // Item 95 goes from 3 to 2 on the server as well as on the label.
                Assert.Equal(2, a.Items[95]);
            }
        }

        [Fact]
        public void ChangingTheNickWithTheRenameCardRenamesTheAccount()
        {
            using (Client c = new Client(fixture))
            {
                // The rename card (item 31) is given before login, so the bag the client receives
                // already holds it.
                Account a = Login(c, "nick", x => x.Items[31] = 1);
                // the user-info window opens on the server's word (CMD_CLIENT_OPENWINDOW 21, GamePandora.cs:209)
                c.Server.SessionOf(a.Id).Send(Message_First_CMD.CMD_CLIENT_OPENWINDOW, 21);
                string info = Res + "UserInfoPanel(Clone)/";
                Assert.True(Shown(c, info));
                Assert.Equal(a.Nick, Text(c, info + "userName"));
                // the bind-phone switch came at login (content bindPhoneOpen)
                Assert.True(c.Active(info + "ButtonPhoneBind"));
                c.Do("click " + info + "ButtonChangeNick");
                string nick = Res + "ChangeNickPanel(Clone)/";
                Assert.True(c.Active(nick));
                // The new nickname includes the account id, so it is unique on the shared server
                // across tests.
                c.Do("type " + nick + "InputUserName 新名字" + a.Id);
                c.Do("type " + nick + "InputPWD secret1");
                c.Do("type " + nick + "InputPWD2 secret1");
                c.Do("click " + nick + "SubmitBtn");
                Assert.True(c.Until(() => UserInfo.Role.NickName == "新名字" + a.Id, 5f));
                Assert.Equal("新名字" + a.Id, a.Nick);
                // The card is used up on the server, and the rename window closes on success.
                Assert.Equal(0, a.Items[31]);
                Assert.False(c.Active(nick));
            }
        }

        [Fact]
        public void TheCumulativeSignInRewardOfOneDayIsClaimedOnceTheDayIsSigned()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "leiji");
                c.Do("click " + Menu + "ButtonSign");
                // Before signing, the cumulative reward cannot be claimed.
                Assert.False(c.Active(SignIn + "leijiPrefab(Clone)/ButtonGet"));
                c.Do("click " + SignIn + "buttonSign");
                Assert.True(Shown(c, SignIn + "leijiPrefab(Clone)/ButtonGet"));
                // The sign gift window is closed before the cumulative claim is clicked.
                c.Do("click " + Res + "openGift(Clone)/buttonOk");
                c.Do("click " + SignIn + "leijiPrefab(Clone)/ButtonGet");
                // 20000 + 1000 for signing + 1000 for the cumulative reward = 22000. The server
                // records day 1's cumulative reward as taken.
                Assert.True(c.Until(() => a.Gold == 22000, 5f));
                Assert.Contains(1, a.LeiJiTaken);
                // After the claim the button hides again, once the reply arrives.
                Assert.True(c.Until(() => !c.Active(SignIn + "leijiPrefab(Clone)/ButtonGet"), 5f));
            }
        }

        [Fact]
        public void AVipShortOfGoldIsToppedUpAtTheDaysFirstLogin()
        {
            using (Client c = new Client(fixture))
            {
                // A VIP 1 account with 100 gold gets topped up to 10000 on the day's first login,
                // and a message box says so.
                Account a = Login(c, "vipgold", x => { x.VipLevel = 1; x.Gold = 100; });
                Assert.True(c.Until(() => c.Active(Res + "MessageBox(Clone)"), 5f));
                Assert.Contains("系统自动补足至10000", Text(c, Res + "MessageBox(Clone)/labelContent"));
                Assert.Equal(10000, a.Gold);
                // The client's model follows the server's new gold once the update arrives.
                Assert.True(c.Until(() => UserInfo.Role.Gold == 10000, 5f));
            }
        }

        [Fact]
        public void TheRankingButtonShowsTodaysRankingsFromTheAccounts()
        {
            using (Client c = new Client(fixture))
            {
                // Exp and catches are set far above the other accounts these tests create, so this
                // account is first on the shared server. The Exp value needs a long.
                Account a = Login(c, "rank", x => { x.Exp = 9000000000L; x.CatchCount = 900000000; });
                c.Do("click " + Menu + "ButtonRank");
                string rank = Res + "RankingPanel(Clone)/";
                Assert.True(Shown(c, rank + "rowPrefab(Clone)"));
                Assert.Equal(a.Nick, Text(c, rank + "rowPrefab(Clone)/nick"));
                Assert.Equal("9000000000", Text(c, rank + "rowPrefab(Clone)/value"));
                // The player's own rank shows 1, matching the first row.
                Assert.Equal("1", Text(c, rank + "labelMyRank"));
                // the catches' list comes in its own reply
                Assert.True(c.Until(() => Demo.Common.View.Window_RankingPanel.GetRankList(1).Any(r => r.userId == a.Id), 5f), "no catches ranking");
                // List 1 is the catches ranking; its first entry must be this account with its
                // catch count.
                RankToday fish = Demo.Common.View.Window_RankingPanel.GetRankList(1)[0];
                Assert.Equal(a.Id, fish.userId);
                Assert.Equal(900000000, fish.value);
            }
        }

        [Fact]
        public void ARedeemCodeFromTheActivitiesCreditsItsRewardOnceAndIsRefusedTheSecondTime()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "cdkey");
                // The redeem-code button exists only once activity 15's model has arrived.
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(15), 5f));
                c.Do("click " + Menu + "ButtonFestivalActivity");
                string act = Res + "ActivitiesPanel(Clone)/";
                Assert.True(Shown(c, act + "Grid"));
                ClickWithText(c, act + "Grid", "兑换码");
                string panel = act + "ContentBg/DuiHuanMaPanel(Clone)/";
                Assert.True(Shown(c, panel));
                c.Do("type " + panel + "ExchangeInput WELCOME2026");
                c.Do("click " + panel + "CommitExchange");
                Assert.True(c.Until(() => HallJobTests.ToastShown("兑换成功"), 5f));
                // A valid code adds 8888 gold and 8 diamonds: 20000 to 28888 and 50 to 58.
                Assert.Equal(28888, a.Gold);
                Assert.Equal(58, a.Diamond);
                Assert.True(c.Until(() => UserInfo.Role.Gold == 28888, 5f));
                // The same code sent again is refused and nothing more is credited.
                c.Do("click " + panel + "CommitExchange");
                Assert.True(c.Until(() => HallJobTests.ToastShown("兑换码已使用"), 5f));
                Assert.Equal(28888, a.Gold);
            }
        }

        [Fact]
        public void ForgingWithGoldRaisesTheTopCannonMultipleToTheNextStep()
        {
            using (Client c = new Client(fixture))
            {
                // A multiple of 1000 and 300000 gold: the next step, 2000, costs 200000 gold.
                Account a = Login(c, "forge", x => { x.MaxMultiple = 1000; x.Gold = 300000; });
                Assert.True(c.Until(() => c.Active(Menu + "ButtonForgePao"), 10f));
                c.Do("click " + Menu + "ButtonForgePao");
                string forge = Res + "ForgePaoPanel(Clone)/";
                Assert.True(Shown(c, forge));
                Assert.Equal("2000", Text(c, forge + "BeiShu1"));
                // The cost label uses NumberUtil.ToWan's format, so the expected text is made with
                // the same call.
                Assert.True(c.Until(() => Text(c, forge + "NeedCoinNum") == NumberUtil.ToWan(200000), 5f));
                c.Do("click " + forge + "submit");
                Assert.True(c.Until(() => c.Active(Res + "ForgePaoResultPane(Clone)"), 5f));
                // Success raises the client's top multiple and the server's to 2000, and gold goes
                // from 300000 to 100000.
                Assert.Equal(2000, UserInfo.MyCurrentMaxPaoBeishu);
                Assert.Equal("2000", Text(c, Res + "ForgePaoResultPane(Clone)/BeiShu1"));
                Assert.Equal(2000, a.MaxMultiple);
                Assert.Equal(100000, a.Gold);
                Assert.True(c.Until(() => UserInfo.Role.Gold == 100000, 5f));
            }
        }

        // ------------------------------------------------------------ faults on those paths

        [Fact]
        public void BuyingWithTooFewDiamondsIsRefusedAndTakesNothing()
        {
            using (Client c = new Client(fixture))
            {
                // 5 diamonds is less than the 10 that the first 1000-gold buy takes, so the server
                // refuses it.
                Account a = Login(c, "poor", x => x.Diamond = 5);
                OpenMall(c);
                ClickWithText(c, Mall, "1000金币");
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                Assert.True(c.Until(() => HallJobTests.ToastShown("钻石不足"), 5f));
                Assert.Equal(5, a.Diamond);
                Assert.Equal(20000, a.Gold);
                // Diamonds and gold are unchanged on the server and on the label.
                Assert.Equal("5", Text(c, Mall + "/shellLabel"));
            }
        }

        [Fact]
        public void WorldChatWithTooFewDiamondsStopsBeforeTheServerAndKeepsTheText()
        {
            using (Client c = new Client(fixture))
            {
                // 4 diamonds is one short of the 5 a world line costs.
                Account a = Login(c, "mute", x => x.Diamond = 4);
                int sent = Received(c, Message_First_CMD.CMD_CHAT_SCENE_REQ);
                c.Do("click " + Menu + "ButtonFriendAndChat");
                c.Do("click " + Chat + "onlineChatPanel/globalBtn");   // the tab last used stays (Window_OnlineChat.currentChatType is static)
                c.Do("type " + Chat + "onlineChatPanel/inputMsg hi");
                c.Do("click " + Chat + "onlineChatPanel/submitBtn");
                // The toast is checked straight after the click with no wait, so the refusal
                // happens on the client.
                Assert.True(HallJobTests.ToastShown("钻石不足"));
                // The typed text stays in the input after the refusal.
                Assert.Equal("hi", c.Find(Chat + "onlineChatPanel/inputMsg").GetComponent<UIInput>().value);
                c.Step(30);
                // After 30 frames the server has still received no new scene-chat request.
                Assert.Equal(sent, Received(c, Message_First_CMD.CMD_CHAT_SCENE_REQ));
                Assert.Equal(4, a.Diamond);
            }
        }

        [Fact]
        public void AddingAChatSenderWhoIsAlreadyAFriendSendsNoRequest()
        {
            using (Client c = new Client(fixture))
            {
                Account b = OtherAccount(c, "老友");
                Account a = Login(c, "fold", x => { x.Friends.Add(b.Id); b.Friends.Add(x.Id); });
                c.Do("click " + Menu + "ButtonFriendAndChat");
                c.Do("click " + Chat + "onlineChatPanel/globalBtn");   // the tab last used stays (Window_OnlineChat.currentChatType is static)
                // b must be in the model's friend list before the line arrives, since the add
                // button checks that list.
                Assert.True(c.Until(() => MonoSingleton<FriendAndChatModel>.Instance.friendsListDic.ContainsKey(b.Id), 5f));
                SceneChat_Rep line = new SceneChat_Rep();
                line.startUserId = b.Id;
                line.startNick = b.Nick;
                line.chatMsg = "hi";
                c.Server.SessionOf(a.Id).Send(Message_First_CMD.CMD_CHAT_MSG_BROAD, line);
                Assert.True(Shown(c, Chat + "onlineChatPanel/messageItem(Clone)"));
                // The friend-request count is taken just before the click, so requests from
                // earlier tests don't matter.
                int sent = Received(c, Message_First_CMD.CMD_FRIENDS_ACTION_REQ);
                c.Do("click " + Chat + "onlineChatPanel/messageItem(Clone)/addFriendBtn");
                Assert.True(HallJobTests.ToastShown("该玩家已是您的好友"));
                c.Step(30);
                Assert.Equal(sent, Received(c, Message_First_CMD.CMD_FRIENDS_ACTION_REQ));
                // The server holds no friend applications for b.
                Assert.Empty(b.FriendApplies);
            }
        }

        [Fact]
        public void RenamingNeedsTheCardAndTwoEqualPasswordsBeforeAnythingIsSent()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "nonick");
                string nick0 = a.Nick;
                // The user-info window is opened by the server's push (window 21), not from the
                // hall.
                c.Server.SessionOf(a.Id).Send(Message_First_CMD.CMD_CLIENT_OPENWINDOW, 21);
                string info = Res + "UserInfoPanel(Clone)/";
                Assert.True(Shown(c, info));
                // no rename card in the bag: the rename window stays shut
                c.Do("click " + info + "ButtonChangeNick");
                // Without item 31 the rename window does not open and a toast explains why.
                Assert.False(c.Active(Res + "ChangeNickPanel(Clone)"));
                Assert.True(HallJobTests.ToastShown("没有改名卡"));
                // with a card, two different passwords are refused on the client
                a.Items[31] = 1;
                c.Server.SessionOf(a.Id).SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(a));
                c.Step(10);
                c.Do("click " + info + "ButtonChangeNick");
                string nick = Res + "ChangeNickPanel(Clone)/";
                Assert.True(c.Active(nick));
                int sent = Received(c, Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ);
                c.Do("type " + nick + "InputUserName other");
                c.Do("type " + nick + "InputPWD secret1");
                // The two password fields differ, which the client refuses before sending
                // anything.
                c.Do("type " + nick + "InputPWD2 secret2");
                c.Do("click " + nick + "SubmitBtn");
                Assert.True(HallJobTests.ToastShown("两次输入密码不一样"));
                c.Step(30);
                Assert.Equal(sent, Received(c, Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ));
                // No rename request reached the server, and the nickname is unchanged.
                Assert.Equal(nick0, a.Nick);
            }
        }

        [Fact]
        public void AMailWhoseRewardWasTakenIsDeletedWithTheSameButton()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "maildel");
                c.Do("click " + Menu + "ButtonMail");
                // The welcome mail's reward is claimed first; the same button then shows the
                // delete label.
                c.Do("click " + Mailbox + "singleBtnSp");
                Assert.True(c.Until(() => Text(c, Mailbox + "singleBtnSp/Label") == "删除", 5f));
                Assert.Equal("已领取", Text(c, Mailbox + "mailItem(Clone)/mailStatu_L"));
                c.Do("click " + Mailbox + "singleBtnSp");
                // Deleting removes the only mail on the server and its row from the list. The
                // earlier credit (25000 gold) stays.
                Assert.True(c.Until(() => a.Mails.Count == 0, 5f));
                Assert.False(c.Active(Mailbox + "mailItem(Clone)"));
                Assert.Equal(25000, a.Gold);
            }
        }

        [Fact]
        public void ClosingTheMailboxBeforeTheRewardIsAnsweredStillToastsTheAnswer()
        {
            using (Client c = new Client(fixture))
            {
                Login(c, "mailshut");
                c.Do("click " + Menu + "ButtonMail");
                // the claim and the close in one frame: the answer finds the mailbox gone
                c.Console.Execute("click " + Mailbox + "singleBtnSp");
                c.Do("click " + Mailbox + "closeBtn");
                Assert.False(c.Active(Mailbox));
                // The toast comes from the reply even though the mailbox that sent the claim is
                // already closed.
                Assert.True(c.Until(() => HallJobTests.ToastShown("领取成功"), 5f));
            }
        }

        [Fact]
        public void TakingAllMailRewardsCreditsEveryMailAndShowsTheirGiftsOneAfterAnother()
        {
            using (Client c = new Client(fixture))
            {
                // A second mail with the reward "1:100|3:1": 100 of item 1 (gold) and 1 of item 3
                // (diamonds).
                Account a = Login(c, "mailall", x => c.Server.AddMail(x, 1, "补偿", "维护补偿", "1:100|3:1"));
                c.Do("click " + Menu + "ButtonMail");
                c.Do("click " + Mailbox + "getAllBtn");
                Assert.True(Shown(c, Res + "openGift(Clone)"));
                // Both mails credited at once: gold 20000 + 5000 + 100 = 25100, and diamonds 50 +
                // 10 + 1 = 61.
                Assert.Equal(25100, a.Gold);
                Assert.Equal(61, a.Diamond);
                Assert.True(a.Mails.All(m => m.Received));
                // The gifts show one window at a time, the welcome mail's first. Confirming it
                // brings up the second mail's gift.
                Assert.Equal("欢迎来到捕鱼", Text(c, Res + "openGift(Clone)/labelTitle"));
                c.Do("click " + Res + "openGift(Clone)/buttonOk");
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)") && Text(c, Res + "openGift(Clone)/labelTitle") == "补偿", 5f));
                Assert.Equal("x100", Text(c, Res + "openGift(Clone)/itemPrefab(Clone)/num"));
            }
        }

        [Fact]
        public void AUserWhoSignedInTodayIsOfferedTheMonthCardInsteadAndCannotSignAgain()
        {
            using (Client c = new Client(fixture))
            {
                // past the novice seven days, whose panel comes before the month card (DragonBall_Old.showPush)
                Account a = LogInOnly(c, "signed", x => { x.SignDays = 3; x.LastSignTicks = DateTime.Now.Ticks; x.CreateTicks = DateTime.Now.AddDays(-8).Ticks; });
                // the day's popup is the month-card offer (no card bought), not the sign-in
                Assert.True(Shown(c, YueKa, 30f));
                Assert.False(c.Active(SignIn));
                Assert.Equal("购买礼包", Text(c, YueKa + "GetGiftBtn/Label"));
                c.Do("click " + YueKa + "CloseBtn");
                Assert.True(c.Active(Menu));
                c.Do("click " + Menu + "ButtonSign");
                Assert.True(c.Active(SignIn));
                Assert.Equal("3", Text(c, SignIn + "labelSignDays"));
                Assert.False(c.Active(SignIn + "buttonSign"));
                // The day's sign-in was already made, so the button is hidden and no gold was
                // added.
                Assert.Equal(20000, a.Gold);
            }
        }

        [Fact]
        public void AnActivityGoneFromTheListAtTheNextLoginLeavesTheHubWorking()
        {
            using (Client c = new Client(fixture))
            {
                Login(c, "act1");
                // The first login waits until the client holds a model for every activity of the
                // content.
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.Count == c.Server.Content.activities.Count, 5f));
            }
            JObject killFish;
            lock (fixture.Server.Sync)
            {
                // Activity 1 is taken from the shared content under Sync; the finally below puts
                // it back at the front of the list even if the second login fails.
                killFish = fixture.Server.Content.activities.First(x => (int)x["id"] == 1);
                fixture.Server.Content.activities.Remove(killFish);
            }
            try
            {
                // the same program logs in again (the statics stay, as in one run of the game)
                using (Client c = new Client(fixture))
                {
                    Login(c, "act2");
                    // The second login runs in the same process with the first login's statics
                    // still set, so the client still holds a model for the removed activity.
                    Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(3), 5f));
                    c.Do("click " + Menu + "ButtonFestivalActivity");
                    string act = Res + "ActivitiesPanel(Clone)/";
                    Assert.True(Shown(c, act + "ContentBg/LoginReward(Clone)"));
                    // The hub still opens, and its first button is now the login reward.
                    Assert.Equal("登录有礼", Text(c, act + "Grid/activityItem(Clone)/Label"));
                }
            }
            finally
            {
                lock (fixture.Server.Sync) fixture.Server.Content.activities.Insert(0, killFish);
            }
        }

        [Fact]
        public void AnOfflineFriendCannotBeMessaged()
        {
            using (Client c = new Client(fixture))
            {
                // b never logs in, so the friends list shows it offline.
                Account b = OtherAccount(c, "睡友");
                Login(c, "pmoff", x => { x.Friends.Add(b.Id); b.Friends.Add(x.Id); });
                c.Do("click " + Menu + "ButtonFriendAndChat");
                c.Do("click " + Chat + "friendsBtn");
                Assert.True(c.Until(() => c.Active(Chat + "onlineFriendsPanel") && FriendRow(c, b) != null && Text(c, FriendRow(c, b) + "friendGameStatus") == "离线", 5f));
                string row = FriendRow(c, b);
                c.Do("click " + row + "operateFriendBtn");
                c.Do("click " + row + "privateChatBtn");
                // Choosing private chat with an offline friend gives a toast and opens no chat
                // panel.
                Assert.True(HallJobTests.ToastShown("该玩家不在线"));
                Assert.False(c.Active(Chat + "privateChatPanel"));
            }
        }

        [Fact]
        public void TheRealNameWindowSendsAValidIdAndTheBadgeShowsVerified()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "shiming");
                c.Do("click " + Menu + "UserRealNameVerify/OnVerify");
                string win = Res + "CompeleteInfo(Clone)/";
                Assert.True(Shown(c, win));
                // a wrong check digit stays in the window
                c.Do("type " + win + "inputRealName 张三");
                c.Do("type " + win + "inputIdCardNo 110105194912310021");
                c.Do("click " + win + "OnVerify");
                Assert.True(HallJobTests.ToastShown("请输入正确的身份证号"));
                Assert.True(c.Active(win));
                c.Do("type " + win + "inputIdCardNo 11010519491231002X");
                c.Do("click " + win + "OnVerify");
                // Once the server accepts the number, the hall's badge shows its finished state
                // and the window closes.
                Assert.True(c.Until(() => c.Active(Menu + "UserRealNameVerify/stateFinish"), 5f));
                Assert.False(c.Active(win));
                Assert.Equal(2, a.RealNameState);
                // The server stores state 2 and the number exactly as it was typed.
                Assert.Equal("11010519491231002X", a.IdCard);
            }
        }

        [Fact]
        public void ForgingWithGemsAndMaterialsTakesThemAndTheWindowMovesToTheNextStep()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "forgem", x =>
                {
                    // Multiple 1000, 500 diamonds, item 16 ×4, item 17 ×5, and item 15 ×1000002,
                    // which serves as the catalyst here.
                    x.MaxMultiple = 1000; x.Diamond = 500;
                    x.Items[16] = 4; x.Items[17] = 5; x.Items[15] = 1000002;
                });
                Assert.True(c.Until(() => c.Active(Menu + "ButtonForgePao"), 10f));
                c.Do("click " + Menu + "ButtonForgePao");
                string forge = Res + "ForgePaoPanel(Clone)/";
                Assert.True(Shown(c, forge));
                // The gem tab forges with diamonds and materials instead of gold.
                c.Do("click " + forge + "BtnGem");
                // without the catalyst a failure (the content's chance set to none) takes the rest and gives none back
                int chance = c.Server.Content.forgeChance;
                // The server's success chance is set to 0 for the first forge and restored when
                // the Restore scope ends, even on failure.
                c.Server.Content.forgeChance = 0;
                using (new BuyuJobTests.Restore(() => c.Server.Content.forgeChance = chance))
                {
                    // the window ticks the box once it shows enough catalyst in the bag
                    Assert.True(c.Until(() => Text(c, forge + "Catalyst/num").StartsWith("[FFF272FF]1000002/"), 5f));
                    // The check box is clicked until its tick sprite hides, so the first forge
                    // runs without the catalyst.
                    Assert.True(c.Until(() => { c.Do("click " + forge + "CatalystNumCheckBox"); return !c.Active(forge + "CatalystNumCheckBox/Sprite"); }, 5f));
                    c.Do("click " + forge + "submit");
                    // The failed forge still takes 200 diamonds (500 to 300).
                    Assert.True(c.Until(() => c.Active(Res + "ForgePaoResultPane(Clone)") && a.Diamond == 300, 5f));
                }
                Assert.Equal(string.Empty, Text(c, Res + "ForgePaoResultPane(Clone)/Rebate1"));
                // The catalyst was unticked, so item 15 is untouched and the multiple stays at
                // 1000.
                Assert.Equal(1000002, a.Items[15]);
                Assert.Equal(1000, a.MaxMultiple);
                // The result window is closed by clicking repeatedly, since it may ignore clicks
                // at first; 8 s allows for that.
                Assert.True(c.Until(() => { c.Do("click " + Res + "ForgePaoResultPane(Clone)/ButtonClose"); return !c.Active(Res + "ForgePaoResultPane(Clone)"); }, 8f));
                // The failure took 2 of each material: item 17 went from 5 to 3 and item 16 from 4
                // to 2, against the 2 of each this step needs.
                Assert.True(c.Until(() => Text(c, forge + "NeedCaiLiao[1]/num") == "[FFF272FF]3/2[-]", 5f));
                Assert.Equal("[FFF272FF]2/2[-]", Text(c, forge + "NeedCaiLiao[0]/num"));
                Assert.Equal("200", Text(c, forge + "NeedZuanshiNum"));
                // enough catalyst: ticked, a sure forge
                Assert.True(c.Active(forge + "CatalystNumCheckBox/Sprite"));
                c.Do("click " + forge + "submit");
                Assert.True(c.Until(() => c.Active(Res + "ForgePaoResultPane(Clone)"), 5f));
                // The second forge succeeds: multiple 2000, diamonds 300 to 100, item 16 2 to 0,
                // item 17 3 to 1, and catalyst 1000002 to 1000000.
                Assert.Equal(2000, a.MaxMultiple);
                Assert.Equal(100, a.Diamond);
                Assert.Equal(0, a.Items[16]);
                Assert.Equal(1, a.Items[17]);
                Assert.Equal(1000000, a.Items[15]);
                // the window shows the next step with the new counts
                Assert.True(c.Until(() => Text(c, forge + "BeiShu1") == "5000" && Text(c, forge + "NeedCaiLiao[1]/num") == "1/5", 5f));
                // the dragon crystals on the pet tab, the bag's, make a platinum warhead
                c.Do("click " + forge + "ButtonPet");
                Assert.Equal("1000000", Text(c, forge + "MoJing/num"));
                // The warhead takes all 1000000 of item 15 and adds one item 102.
                c.Do("click " + forge + "Btu_GuidedMissile");
                // the request leaves a second later (a task of GlobalTaskQueue)
                Assert.True(c.Until(() => Text(c, forge + "MoJing/num") == "0" && Text(c, forge + "GuidedMissile/num") == "1", 5f));
                Assert.Equal(1, a.Items[102]);
                Assert.Equal(0, a.Items[15]);
            }
        }

        [Fact]
        public void TheUserInfoWindowChangesTheTitleAndATakenNickIsRefused()
        {
            Account a;
            using (Client c = new Client(fixture))
            {
                Account b = OtherAccount(c, "占名");
                a = Login(c, "title", x => { x.Items[31] = 1; x.VipLevel = 1; });
                // The server's operator command opens window 21 for this account, the same as the
                // push used in other tests.
                c.Server.Operator("window " + a.Name + " 21");
                string info = Res + "UserInfoPanel(Clone)/";
                Assert.True(Shown(c, info));
                // an avatar of the women's set
                c.Do("click " + info + "ButtonSexWoman");
                c.Do("click " + info + "WomenAvatar/WomanAvatar[2]");
                c.Do("click " + info + "ButtonSubmit");
                // The third avatar of the women's set is number 9, on the client's sprite and on
                // the server.
                Assert.True(c.Until(() => c.Find(info + "Avatar").GetComponent<UISprite>().spriteName == "9", 5f));
                Assert.Equal(9, a.Avatar);
                c.Do("click " + info + "buttonChangeTitle");
                string titles = Res + "UserTitlePanel(Clone)/";
                Assert.True(Shown(c, titles));
                Assert.Equal("注册即可获得", Text(c, titles + "Grid/userTiyleFab(Clone)/Label_Condition"));
                // VIP 1 has the noble's title
                Assert.Equal("成为贵族1", Text(c, titles + "Grid/userTiyleFab(Clone)#2/Label_Condition"));
                c.Do("click " + titles + "Grid/userTiyleFab(Clone)#2/Button_Change");
                // The title is changed on the server and in the client's model.
                Assert.True(c.Until(() => a.TitleId == 2 && UserInfo.Role.TitleId == 2, 5f));
                Assert.True(HallJobTests.ToastShown("更换成功"));
                c.Do("click " + titles + "ButtonClose");
                // a nick another player has is refused by the server, the card kept
                c.Server.Operator("window " + a.Name + " 21");
                Assert.True(Shown(c, info));
                c.Do("click " + info + "ButtonChangeNick");
                string nick = Res + "ChangeNickPanel(Clone)/";
                Assert.True(c.Active(nick));
                c.Do("type " + nick + "InputUserName " + b.Nick);
                c.Do("type " + nick + "InputPWD secret1");
                c.Do("type " + nick + "InputPWD2 secret1");
                c.Do("click " + nick + "SubmitBtn");
                // The server refuses a nickname b already has; the rename card is kept and a's
                // nickname does not become b's.
                Assert.True(c.Until(() => HallJobTests.ToastShown("昵称已被使用"), 5f));
                Assert.Equal(1, a.Items[31]);
                Assert.NotEqual(b.Nick, a.Nick);
            }
            // a new login: the hall shows the title worn
            using (Client c = new Client(fixture))
            {
                // A fresh client logs in with the saved name. The hall must show title 2's sprite,
                // so the title was stored on the server and not only in the first client.
                HallJobTests.Login(c, a.Name, "secret1");
                Assert.True(c.Until(() => c.Active(Menu + "Sprite_UserTitle")
                    && c.Find(Menu + "Sprite_UserTitle").GetComponent<UISprite>().spriteName == "userTitle_2", 5f));
            }
        }

        [Fact]
        public void ComposingTurnsSixScalesAndSixBonesIntoADragonCrystal()
        {
            using (Client c = new Client(fixture))
            {
                // 13 scales (item 16) and 12 bones (item 17) make two crystals at six of each: 16
                // is left with 1, 17 with 0, and 15 holds 2.
                Account a = Login(c, "hecheng", x => { x.Items[16] = 13; x.Items[17] = 12; });
                c.Server.Operator("window " + a.Name + " 22");
                string win = Res + "HeChengPanel(Clone)/";
                Assert.True(Shown(c, win));
                // The window's counts come from the bag, so it waits for the green count to read
                // 13 before composing.
                Assert.True(c.Until(() => Text(c, win + "suipianNumGreen") == "13", 5f));
                c.Do("click " + win + "SubmitBtn");
                Assert.True(c.Until(() => a.Items.ContainsKey(15) && a.Items[15] == 2, 5f));
                Assert.Equal(1, a.Items[16]);
                Assert.Equal(0, a.Items[17]);
                // the window counts again after its pause
                Assert.True(c.Until(() => Text(c, win + "duobaokaNum") == "2", 8f));
                Assert.True(HallJobTests.ToastShown("合成成功"));
            }
        }

        [Fact]
        public void TheTreasureDrawPaysAPrizeTakesItFromThePoolAndRanksThePoints()
        {
            using (Client c = new Client(fixture))
            {
                // 150 diamonds covers one draw (10) and then ten more.
                Account a = Login(c, "duobao", x => x.Diamond = 150);
                c.Do("click " + Menu + "ButtonChouJiang");
                string win = Res + "chouJiang(Clone)/";
                Assert.True(c.Until(() => c.Active(win + "prizePrefab(Clone)"), 5f));
                c.Do("click " + win + "buttonDraw");
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)"), 5f));
                // One draw gives 1 point.
                Assert.True(c.Until(() => Text(c, win + "labelJifen") == "1", 5f));
                // the prize drawn, the only one greyed out in the pool; the cost taken, the prize paid
                // (diamonds are a prize too)
                Transform list = c.Find(win + "prizePrefab(Clone)").transform.parent;
                // A prize is gone when its row is active and its "gone" child is active; rows of
                // other names in the same parent are ignored.
                Func<Transform[]> Gone = () => list.Cast<Transform>().Where(r => r.gameObject.activeSelf && r.name == "prizePrefab(Clone)"
                    && r.Find("gone") != null && r.Find("gone").gameObject.activeSelf).ToArray();
                Transform[] gone = Gone();
                Assert.Single(gone);
                DuoBaoPrize won = c.Server.Content.duobao.prizes.Single(p => p.prizeName == gone[0].Find("name").GetComponent<UILabel>().text);
                // The draw took 10 diamonds (150 to 140); if the prize is diamonds (item 3), its
                // amount is added back.
                Assert.Equal(140 + (won.itemId == 3 ? won.itemNum : 0), a.Diamond);
                c.Do("click " + win + "tabButtons[2]");
                // The points ranking tab must list this account's nickname.
                Assert.True(c.Until(() => c.Find(win + "rankPrefab(Clone)") != null && c.Find(win + "rankPrefab(Clone)").GetComponentsInChildren<UILabel>().Any(l => l.text == a.Nick), 5f));
                // ten draws from a full pool show each of its ten prizes, after the first draw's
                c.Do("click " + win + "buttonReset");
                Assert.True(c.Until(() => Gone().Length == 0, 5f));
                c.Do("click " + win + "buttonDraw10");
                // Ten more draws: points go from 1 to 11.
                Assert.True(c.Until(() => Text(c, win + "labelJifen") == "11", 5f));
                var shown = new System.Collections.Generic.List<string>();
                // Each gift window is read and confirmed until none appears for 2 s. The first one
                // read is the single draw's gift, never confirmed above, so it is skipped in the
                // comparison.
                while (c.Until(() => c.Active(Res + "openGift(Clone)"), 2f))
                {
                    shown.Add(Text(c, Res + "openGift(Clone)/labelText"));
                    c.Do("click " + Res + "openGift(Clone)/buttonOk");
                }
                // The ten draws from a full pool give each prize once, compared as sets of names.
                Assert.Equal(c.Server.Content.duobao.prizes.Select(p => p.prizeName).OrderBy(n => n), shown.Skip(1).OrderBy(n => n));
            }
        }

        [Fact]
        public void TheLuckyBagIsOfferedAtLoginAndShowsItsGoods()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "fudai");
                string bag = Res + "bydjsLuckyBagPanel(Clone)/";
                // The lucky bag offer is marked shown at login and its hall button is active.
                Assert.True(c.Until(() => Window_bydjsLuckyBagPanel.isShow && c.Active(Menu + "ButtonLuckyBag"), 5f));
                c.Do("click " + Menu + "ButtonLuckyBag");
                Assert.True(c.Active(bag));
                Assert.Contains("锁定", Text(c, bag + "iconNum[0]"));
                Assert.Contains("x 10", Text(c, bag + "iconNum[0]"));
                Assert.Equal("6", Text(c, bag + "iconNum[3]/FourNum"));
                // buying it goes to the pay sign, which never pays
                c.Do("click " + bag + "getBtn");
                c.Do("click " + Res + "SelectPayType(Clone)/buttonAlipay");
                // Buying goes through the payment choice to an order request for goods 49 on the
                // server; item 96 stays at its starting 5, so nothing was credited.
                Assert.True(c.Until(() => a.PayRequests.Any(r => r.StartsWith("goods 49")), 5f));
                Assert.Equal(5, a.Items[96]);
            }
        }

        [Fact]
        public void TheExchangeListsItsGoodsAndExchangesGoldForThem()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "duihuan");
                c.Do("click " + Menu + "ButtonDuiHuan");
                string win = Res + "ExchangePanel(Clone)";
                Assert.True(c.Until(() => c.Active(win + "/goodsPrefab(Clone)"), 5f));
                // The first goods row is item 96 ×10.
                Assert.Equal("锁定x10", Text(c, win + "/goodsPrefab(Clone)/name"));
                c.Do("click " + win + "/goodsPrefab(Clone)/ButtonBuy");
                Assert.Equal("你确定购买锁定x10", Text(c, Res + "MessageBox(Clone)/labelContent"));
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                Assert.True(c.Until(() => Text(c, win + "/labelGold") == "0", 5f));
                // The exchange adds 10 of item 96: 5 to 15.
                Assert.Equal(15, a.Items[96]);
                Assert.True(HallJobTests.ToastShown("兑换成功"));
            }
        }

        [Fact]
        public void TaskProgressShowsAtOnceAClaimedTaskStaysClaimedAndItsPointsCountOnce()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "taskp", x => x.MaxMultiple = 100);
                Assert.True(c.Until(() => { c.Do("click " + Menu + "ButtonTask"); return c.Active(Tasks); }, 5f));
                c.Do("click " + Tasks + "/aaaaaa/TaskSubmit");
                // Claiming the login task gives 10 activity points and moves the row to the
                // claimed state under zzzzz.
                Assert.True(c.Until(() => Text(c, Tasks + "/labelDailyActivePointNum") == "10" && c.Active(Tasks + "/zzzzz/Geted"), 5f));
                // the first box (10 points) is reached, the second (more points) not yet
                Assert.Equal("10", Text(c, Tasks + "/TreasureBox[0]/labelActivePoint"));
                Assert.True(c.Active(Tasks + "/TreasureBox[0]/spriteCanGet"));
                // The second box needs more than 10 points, so only the first can be claimed.
                Assert.True(int.Parse(Text(c, Tasks + "/TreasureBox[1]/labelActivePoint")) > 10);
                Assert.False(c.Active(Tasks + "/TreasureBox[1]/spriteCanGet"));
            }
            using (Client c = new Client(fixture))
            {
                // The second client logs the same account in again, found on the shared server as
                // the last account whose name starts with "taskp".
                Account a = c.Server.Accounts.Values.Last(x => x.Name.StartsWith("taskp"));
                HallJobTests.SubmitLogin(c, a.Name, "secret1");
                Assert.True(c.Until(() => UserInfo.Role != null && UserInfo.Role.Id == a.Id, 30f));
                Assert.True(c.Until(() => { c.Do("click " + Menu + "ButtonTask"); return c.Active(Tasks); }, 5f));
                Assert.True(c.Until(() => c.Active(Tasks + "/zzzzz/Geted"), 5f));
                Assert.Equal("登录游戏", Text(c, Tasks + "/zzzzz/taskNames"));
                // The claimed login task is still claimed, the unclaimed row is gone, and the
                // points are still 10, not counted twice.
                Assert.False(c.Active(Tasks + "/aaaaaa"));
                Assert.Equal("10", Text(c, Tasks + "/labelDailyActivePointNum"));
            }
        }

        [Fact]
        public void TheNoviceSevenDayTaskOfTheDayIsClaimedFromTheHall()
        {
            using (Client c = new Client(fixture))
            {
                // 10 catches meet the first day's novice task.
                Account a = Login(c, "qiri", x => x.CatchCount = 10);
                // The hall marks the panel as having something new to claim.
                Assert.True(c.Until(() => c.Active(Menu + "ButtonQiRiKuangHuan") && Window_NoviceSevenDayPanel.hasNew, 5f));
                c.Do("click " + Menu + "ButtonQiRiKuangHuan");
                string win = Res + "NoviceSevenDayPanel(Clone)/";
                Assert.True(Shown(c, win));
                Assert.True(Shown(c, win + "dayTaskItem(Clone)/submitComplete"));
                Assert.Equal("累计捕获10条鱼", Text(c, win + "dayTaskItem(Clone)/taskDescription"));
                // all seven days, each with its date
                Assert.Equal(DateTime.Now.Date.AddDays(6).ToString("M月d日"), Text(c, win + "dayTaskItem(Clone)#7/dateBg/Date"));
                c.Do("click " + win + "dayTaskItem(Clone)/submitComplete");
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)"), 5f));
                Assert.Contains(1, a.SevenDaysTaken);
                // Claiming day 1 adds 2000 gold (20000 to 22000), and the new-item mark clears.
                Assert.Equal(22000, a.Gold);
                Assert.True(c.Until(() => !Window_NoviceSevenDayPanel.hasNew, 5f));
            }
        }

        [Fact]
        public void TheTomorrowGiftOfTheSecondDayIsClaimedFromTheHallWidget()
        {
            using (Client c = new Client(fixture))
            {
                // The account was made one day ago, so the day 2 gift is the one that can be
                // claimed.
                Account a = Login(c, "mingtian", x => x.CreateTicks = DateTime.Now.AddDays(-1).Ticks);
                string win = Menu + "tomorrowReward(Clone)/";
                Assert.True(c.Until(() => c.Active(win + "widget"), 5f));
                c.Do("click " + win + "widget");
                Assert.Equal("领取奖励", Text(c, win + "ButtonSubmit/Label"));
                c.Do("click " + win + "ButtonSubmit");
                // Day 2 is recorded as taken on the server, with 2000 gold added.
                Assert.True(c.Until(() => a.TomorrowTaken.Contains(2) && a.Gold == 22000, 5f));
                // the next is day 3's behind the countdown
                Assert.True(c.Until(() => Text(c, win + "ButtonSubmit/Label") == "我知道了", 5f));
            }
        }

        [Fact]
        public void AnItemIsGivenToAFriendFromTheFriendsList()
        {
            using (Client c = new Client(fixture))
            {
                Account b = OtherAccount(c, "收礼");
                // b only needs to exist on the server; the gift is given to it from a's friends
                // list. a starts with 3 of item 95.
                Account a = Login(c, "songli", x => { x.Phone = "13800000000"; x.Friends.Add(b.Id); b.Friends.Add(x.Id); });
                c.Do("click " + Menu + "ButtonFriendAndChat");
                c.Do("click " + Chat + "friendsBtn");
                Assert.True(c.Until(() => c.Active(Chat + "onlineFriendsPanel") && FriendRow(c, b) != null, 5f));
                string row = FriendRow(c, b);
                c.Do("click " + row + "operateFriendBtn");
                // The give-away button appears in the row's options once operateFriendBtn opens
                // them.
                c.Do("click " + row + "givaAwayBtn");
                string give = Res + "giveThing(Clone)/";
                Assert.True(Shown(c, give));
                // The give window opens with the friend's nickname already filled in.
                Assert.Equal(b.Nick, c.Find(give + "inputNick").GetComponent<UIInput>().value);
                c.Do("type " + give + "inputNum 2");
                c.Do("click " + give + "buttonSubmit");
                // Giving 2 of item 95: b goes from 3 to 5 and a from 3 to 1, and the window
                // closes.
                Assert.True(c.Until(() => b.Items[95] == 5, 5f));
                Assert.Equal(1, a.Items[95]);
                Assert.True(c.Until(() => !c.Active(give), 5f));
            }
        }

        // The activity hub on the activity id's button (the hub's buttons carry their ids).
        static void OpenActivity(Client c, int id)
        {
            // Hub buttons are found by the activity id they carry in GameObjectData, not by label
            // or position.
            GameObject grid = c.Find(Res + "ActivitiesPanel(Clone)/Grid");
            GameObject button = Enumerable.Range(0, grid.transform.childCount).Select(i => grid.transform.GetChild(i).gameObject)
                .First(g => g.activeSelf && GameObjectData.Get(g).Data is int && (int)GameObjectData.Get(g).Data == id);
            button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            // Two frames let the hub replace its content with the activity's panel.
            c.Step(2);
        }

        // the hall's activity button opens the hub, then the activity's tab its panel
        static void OpenActivityFromHall(Client c, int id)
        {
            // Shown waits for the content area to hold for a frame before a hub button is clicked.
            c.Do("click " + Menu + "ButtonFestivalActivity");
            Assert.True(Shown(c, Res + "ActivitiesPanel(Clone)/ContentBg"));
            OpenActivity(c, id);
        }

        [Fact]
        public void EveryActivityOfTheContentOpensItsPanelInTheHub()
        {
            using (Client c = new Client(fixture))
            {
                Login(c, "acts");
                // Every activity's model must be on the client before the hub opens, so each
                // button is there.
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.Count == c.Server.Content.activities.Count, 5f));
                c.Do("click " + Menu + "ButtonFestivalActivity");
                string content = Res + "ActivitiesPanel(Clone)/ContentBg";
                Assert.True(Shown(c, content));
                // the panel of each activity type (Window_Activites.SetActivityInfo), by ActivitiesType
                string[] panels = { null, "KillFishWindow", "TotalRechargeWindow", "LoginRewardWindow", "MagicStore", "TreasureGiftWindow",
                    null, null, null, null, null, "Lottery", "Window_SuperLotto7Day", "RushWindow", "Window_BaiJinXunBao", "Window_DuiHuanMa",
                    "Window_V6ZhiSheng", "Window_ActivitesForeshow", "GrowthCapitalWindow", "TimeLimitedGiftBagWindow" };
                foreach (JObject act in c.Server.Content.activities)
                {
                    OpenActivity(c, (int)act["id"]);
                    string want = panels[(int)act["activityType"]];
                    // Each activity passes only when the content area holds exactly one child
                    // carrying a component of the expected class, within 2 s of its button being
                    // clicked.
                    Assert.True(c.Until(() => c.Find(content).transform.childCount == 1 && c.Find(content).transform.GetChild(0)
                        .GetComponents<MonoBehaviour>().Any(m => m.GetType().Name == want), 2f), "no " + want + " for activity " + act["id"]);
                }
            }
        }

        [Fact]
        public void TheMagicStoreSellsAnItemForGoldOnce()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "magic");
                // the store lists the goods of the user data it finds (the reply to the login's request)
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(4)
                    && MagicStoreModel.GetOne(4).GetBuyedInfoList().Count > 0, 5f));
                OpenActivityFromHall(c, 4);
                string store = Res + "ActivitiesPanel(Clone)/ContentBg/MagicStore(Clone)";
                Assert.True(Shown(c, store + "/jiangpinItem(Clone)"));
                // The goods are picked by label, then a confirm box names the price in gold.
                ClickWithText(c, store, "冰冻");
                Assert.Equal("确定要花费5000金币兑换冰冻吗？", Text(c, Res + "MessageBox(Clone)/labelContent"));
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)"), 5f));
                // 20000 minus 5000 leaves 15000. Item 97 gains 5, and the server records "2" for
                // activity 4.
                Assert.Equal(15000, a.Gold);
                Assert.Equal(5, a.Items[97]);
                Assert.Equal("2", a.ActivityRewardsTaken[4]);
            }
        }

        [Fact]
        public void TheLuckyWheelSpinsForADragonCrystalAndPaysItsPrize()
        {
            using (Client c = new Client(fixture))
            {
                // One crystal (item 15) gives one spin.
                Account a = Login(c, "zhuan", x => x.Items[15] = 1);
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(11), 5f));
                OpenActivityFromHall(c, 11);
                string wheel = Res + "ActivitiesPanel(Clone)/ContentBg/Lottery(Clone)/";
                Assert.True(Shown(c, wheel + "CJBtn"));
                // the ten prizes and two tasks of the content, the crystals to spin with
                Assert.Equal("1", Text(c, wheel + "jiangpinNumList[9]"));
                Assert.Equal("捕获200条鱼", Text(c, wheel + "taskList[1]"));
                Assert.Equal("1", Text(c, wheel + "CJNums"));
                // Worth adds gold, diamonds and every item count except item 15, so spending the
                // crystal does not change it and the difference is just the prize.
                Func<long> worth = () => a.Gold + a.Diamond + a.Items.Where(kv => kv.Key != 15).Sum(kv => kv.Value);
                long before = worth(), gold = a.Gold, diamonds = a.Diamond;
                // Item counts are copied before the spin, so an item the account did not hold
                // counts from 0.
                var had = a.Items.ToDictionary(kv => kv.Key, kv => kv.Value);
                c.Do("click " + wheel + "CJBtn");
                Assert.True(c.Until(() => a.Items[15] == 0, 5f));
                // the prize of the wheel's stop shows after the spin, and it is the one paid
                string gift = Res + "openGift(Clone)/itemPrefab(Clone)/";
                Assert.True(c.Until(() => c.Active(gift + "icon"), 8f));
                // The prize shown is read from the gift window's icon, whose sprite name is the
                // item id.
                int item = int.Parse(c.Find(gift + "icon").GetComponent<UISprite>().spriteName);
                long paid = worth() - before;
                Assert.Equal(FormatOutput.GetItemShow(item, paid), Text(c, gift + "num"));
                // The prize lands in one place: gold for item 1, diamonds for item 3, otherwise
                // that item's count.
                Assert.Equal(paid, item == 1 ? a.Gold - gold : item == 3 ? a.Diamond - diamonds : a.Items[item] - (had.ContainsKey(item) ? had[item] : 0));
            }
        }

        [Fact]
        public void ATimeLimitedGiftBagIsBoughtWithDragonCrystals()
        {
            using (Client c = new Client(fixture))
            {
                Account a = Login(c, "libao", x => x.Items[15] = 3);
                Assert.True(c.Until(() => Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(19), 5f));
                OpenActivityFromHall(c, 19);
                string bag = Res + "ActivitiesPanel(Clone)/ContentBg/TimeLimitedGiftBagPanel(Clone)/";
                // each pack's row is named by its state and id (TimeLimitedGiftBagItem.SetData)
                Assert.True(Shown(c, bag + "0c1/UngetedLable"));
                c.Do("click " + bag + "0c1/UngetedLable");
                Assert.Equal("确定要花费2龙晶购买该礼包?", Text(c, Res + "MessageBox(Clone)/labelContent"));
                c.Do("click " + Res + "MessageBox(Clone)/buttonConfirm");
                // Crystals go from 3 to 1 (a price of 2). The pack adds 5 of item 96 (5 to 10) and
                // 5 of item 95 (3 to 8), and activity 19 is marked "1".
                Assert.True(c.Until(() => a.Items[15] == 1, 5f));
                Assert.Equal(10, a.Items[96]);
                Assert.Equal(8, a.Items[95]);
                Assert.Equal("1", a.ActivityRewardsTaken[19]);
                Assert.True(c.Until(() => c.Active(Res + "openGift(Clone)"), 5f));
            }
        }
    }
}
