/*
 * Drives the real client through its UI against the game server held by ServerFixture, checking
 * both sides: client singletons, scenes and windows, and the server's accounts, sessions, rooms
 * and packet and HTTP logs. Clicks and typing go through Client.Do on paths under Res, and Until
 * waits up to the given seconds for a condition, returning whether it came true. Step advances
 * frames so that Start methods and timers can run. The static helpers build on one another:
 * SubmitLogin, then Login, then LoginNewAccount, then EnterClassicRoom. Every read or write of
 * server state happens under lock on Server.Sync, because the server's own threads touch the same
 * objects. The server lives across tests, so every test makes fresh account names and compares
 * packet counts before and after an action instead of relying on absolute values.
 */
using System;
using System.Threading;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using UnityEngine;
using Demo.Lib;
using GameServerStandIn;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class HallJobTests
    {
        /// <summary>
        /// Root of every UI path the tests click, type into or look up.
        /// </summary>
        const string Res = "UI Root/Resolution/";
        /// <summary>
        /// Shared by NewName and the phone numbers in the phone-register test; Interlocked keeps
        /// each increment atomic.
        /// </summary>
        static int s_Next;

        /// <summary>
        /// The same server serves every test, so accounts and logs from earlier tests are still
        /// present.
        /// </summary>
        readonly ServerFixture fixture;

        public HallJobTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A fresh account name (unique in this run).</summary>
        public static string NewName(string prefix)
        {
            // Process id mod 1000, then "x", then a counter that only rises: prefix "hl" in
            // process 12345 on the third call gives "hl345x3".
            return prefix + Environment.ProcessId % 1000 + "x" + Interlocked.Increment(ref s_Next);
        }

        /// <summary>
        /// Logs in through the UI as a user does: guest panel -> account button -> login panel,
        /// types the account and password and clicks login. Returns when the login was sent
        /// (the hall may not be open yet).
        /// </summary>
        public static void SubmitLogin(Client c, string account, string password)
        {
            // The guest panel is the first screen shown after start.
            Assert.True(c.Until(() => c.Active(Res + "GuestPanel"), 30f), "guest panel never shown");
            // The login must wait until the gateway's port has been taken into Define; clicking
            // earlier would send the login to another server.
            Assert.True(c.Until(() => Define.serverPort == c.Server.TcpPort, 10f), "gateway config not taken");
            c.Do("click " + Res + "GuestPanel/buttonZhanghao");
            Assert.True(c.Until(() => c.Active(Res + "LoginPanel"), 5f), "login panel not shown");
            c.Do("type " + Res + "LoginPanel/inputUserName " + account);
            c.Do("type " + Res + "LoginPanel/inputPassword " + password);
            c.Do("click " + Res + "LoginPanel/buttonLogin");
        }

        /// <summary>Logs in an existing account through the UI and waits until the hall's main panel is open.</summary>
        public static void Login(Client c, string account, string password)
        {
            SubmitLogin(c, account, password);
            // Matching the role's name to the account keeps a role left over from an earlier login
            // in the same process from passing the wait.
            Assert.True(c.Until(() => c.Active(Res + "MainPanel") && UserInfo.Role != null && UserInfo.Role.Name == account, 30f),
                "the hall did not open after logging in " + account);
            c.Step(3);   // the hall's panels run their Start (buttons get their handlers)
        }

        /// <summary>Makes an account on the server (password "pw123456", nick = name) and logs it in; returns it.</summary>
        public static Account LoginNewAccount(Client c, string name)
        {
            Account a;
            // The account must be created under the server's lock, because the server's threads
            // read the account list.
            lock (c.Server.Sync)
            {
                a = c.Server.CreateAccount(name, "pw123456", name);
                // The rooms the tests enter depend on this multiple.
                a.MaxMultiple = 100;   // past the newbie room
            }
            Login(c, name, "pw123456");
            return a;
        }

        /// <summary>True while a toast whose text contains part is on the screen.</summary>
        public static bool ToastShown(string part)
        {
            // Toasts are found by scanning every MessageToast object; a toast with no content
            // label is skipped.
            foreach (MessageToast t in UnityEngine.Object.FindObjectsOfType<MessageToast>())
            {
                UILabel l = t.labelContent != null ? t.labelContent.GetComponent<UILabel>() : null;
                if (l != null && l.text != null && l.text.Contains(part)) return true;
            }
            return false;
        }

        static string SceneName()
        {
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        /// <summary>How many lobby packages of this command the server has received (all clients).</summary>
        static int Count(Client c, Message_First_CMD cmd)
        {
            // Log entries have the form "command/0", so a command valued 5 matches "5/0"; the
            // count covers every client ever connected, so callers compare it before and after an
            // action.
            string packet = (uint)cmd + "/0";
            lock (c.Server.Sync) return c.Server.PacketLog.FindAll(p => p == packet).Count;
        }

        static string BoxText()
        {
            MessageBox box = MessageBox.instance != null ? MessageBox.instance.GetComponent<MessageBox>() : null;
            // Gives "title|content" or null when no box is open; several tests assert on this
            // joined form.
            return box == null ? null : box.labelTitle.GetComponent<UILabel>().text + "|" + box.labelContent.GetComponent<UILabel>().text;
        }

        static string Dump(Client c)
        {
            string r = " scene=" + SceneName() + " box=" + BoxText() + " packets=";
            // Takes at most the last 30 entries: with 45 logged this is GetRange(15, 30), and with
            // 10 logged it is GetRange(0, 10).
            lock (c.Server.Sync) r += string.Join(" ", c.Server.PacketLog.GetRange(Math.Max(0, c.Server.PacketLog.Count - 30), Math.Min(30, c.Server.PacketLog.Count)));
            return r;
        }

        /// <summary>Another device: a bare link to the game server that logs in this account.</summary>
        static System.Net.Sockets.TcpClient OtherDevice(ServerFixture fixture, string account)
        {
            // LoginType 0 with the account and the password that LoginNewAccount sets.
            SLoginInfo info = new SLoginInfo();
            info.LoginType = 0;
            info.cAccount = account;
            info.cPassword = "pw123456";
            // A raw TCP link with no client UI behind it; the caller disposes it.
            System.Net.Sockets.TcpClient other = new System.Net.Sockets.TcpClient("127.0.0.1", fixture.Server.TcpPort);
            Send(other, Message_First_CMD.CMD_LOGIN, info);
            return other;
        }

        static void Send(System.Net.Sockets.TcpClient link, Message_First_CMD cmd, object body)
        {
            // Frames the serialized body with the command and sub-command 0, the same "command/0"
            // pair the packet log records.
            byte[] bytes = Wire.Pack((uint)cmd, 0, Wire.ToBytes(body));
            link.GetStream().Write(bytes, 0, bytes.Length);
        }

        /// <summary>Clicks a button (buttonBack / buttonConfirm) of the message box on top.</summary>
        static void ClickBox(Client c, string button)
        {
            Assert.True(MessageBox.instance != null, "no message box");
            c.Step(2);   // the box wires its buttons in Start
            // The box's object name is read at run time, because that name becomes part of the
            // click path.
            c.Do("click " + Res + MessageBox.instance.name + "/" + button);
        }

        /// <summary>Logs a new account in and enters classic room 2 (game 12): the "Buyu" scene with the user seated.</summary>
        static Account EnterClassicRoom(Client c, string prefix)
        {
            Account a = LoginNewAccount(c, NewName(prefix));
            // The first game list entry opens the classic rooms; ChuJi is reachable only because
            // LoginNewAccount raised the multiple.
            c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[0]");
            c.Do("click " + Res + "jingDianPanel/Game1Transform/ButtonChuJi");
            // Seated means the scene is Buyu, the Buyu role is this account and a seat has been
            // given (SeatId 0 or more).
            Assert.True(c.Until(() => SceneName() == "Buyu" && Demo.Buyu.Model.User.Role != null
                && Demo.Buyu.Model.User.Role.Id == a.Id && Demo.Buyu.Model.User.Role.SeatId >= 0, 30f),
                "not seated in Buyu" + Dump(c));
            // Lets the room's objects finish starting before the caller acts.
            c.Step(10);
            return a;
        }

        [Fact]
        public void StartLoadsTheHallAndTakesTheServerFromTheGateway()
        {
            // Disposing the client at the end of the using block ends its run before the next test
            // starts.
            using (Client c = new Client(fixture))
            {
                Assert.True(c.Until(() => c.Active("UI Root/Resolution/GuestPanel"), 30f));
                Assert.True(c.Until(() => Define.serverPort == fixture.Server.TcpPort, 10f));
                // The gateway reply sets the server address as well as the port.
                Assert.Equal("127.0.0.1", Define.serverIp);
            }
        }

        [Fact]
        public void AccountLoginOpensTheHallWithTheServersPurse()
        {
            using (Client c = new Client(fixture))
            {
                string name = NewName("hl");
                Account a;
                lock (fixture.Server.Sync)
                {
                    // Gold and nickname are set on the server before the login, so the values the
                    // hall shows can only have come from the server.
                    a = fixture.Server.CreateAccount(name, "secret77", "Nick" + name);
                    a.Gold = 123456;
                }
                Login(c, name, "secret77");
                Assert.Equal(a.Id, UserInfo.Role.Id);
                Assert.Equal(123456, UserInfo.Role.Gold);
                Assert.Equal("Nick" + name, UserInfo.Role.NickName);
                Assert.False(c.Active(Res + "LoginPanel"));
            }
        }

        [Fact]
        public void WrongPasswordShowsTheReasonAndKeepsTheLoginPanel()
        {
            using (Client c = new Client(fixture))
            {
                string name = NewName("hw");
                // The account exists with a different password, so the server rejects the login
                // and does not report the account as unknown.
                lock (fixture.Server.Sync) fixture.Server.CreateAccount(name, "right123", name);
                SubmitLogin(c, name, "wrong123");
                Assert.True(c.Until(() => ToastShown("密码错误"), 20f), "no failure toast");
                Assert.True(c.Active(Res + "LoginPanel"));
                Assert.False(c.Active(Res + "MainPanel"));
                // A failed login must also close the loading window it opened.
                Assert.True(c.Until(() => Window_Loading.instance == null, 5f), "loading window left open");
            }
        }

        // The default channel opens the register window on its phone tab; the account tab asks
        // for a real name and an 18-digit id card number as well.
        internal static void FillAccountRegister(Client c, string name, string pw, string confirm)
        {
            Assert.True(c.Until(() => c.Active(Res + "GuestPanel"), 30f));
            Assert.True(c.Until(() => Define.serverPort == c.Server.TcpPort, 10f));
            c.Do("click " + Res + "GuestPanel/buttonRegister");
            Assert.True(c.Active(Res + "WindowRegister"), "register window not shown");
            // Switches from the phone tab to the account tab, whose fields are filled below.
            c.Do("click " + Res + "WindowRegister/buttonNormalType");
            c.Do("type " + Res + "WindowRegister/inputUserName " + name);
            c.Do("type " + Res + "WindowRegister/inputPassword " + pw);
            c.Do("type " + Res + "WindowRegister/inputComfirm " + confirm);
            c.Do("type " + Res + "WindowRegister/inputRealName 张三");
            c.Do("type " + Res + "WindowRegister/inputIDCardNo 11010519491231002X");
            // Nothing waits after the click; callers wait for whatever result they expect.
            c.Do("click " + Res + "WindowRegister/buttonRegister");
        }

        [Fact]
        public void RegisterMakesTheAccountAndOpensTheHall()
        {
            using (Client c = new Client(fixture))
            {
                string name = NewName("hr");
                FillAccountRegister(c, name, "pass123", "pass123");
                // A successful register logs the new account in directly, with no separate login
                // step.
                Assert.True(c.Until(() => c.Active(Res + "MainPanel"), 30f), "hall not opened after register");
                Account a;
                lock (fixture.Server.Sync) a = fixture.Server.FindAccount(name);
                Assert.NotNull(a);
                // The server stores the password typed in the register window.
                Assert.Equal("pass123", a.Password);
                Assert.Equal(a.Id, UserInfo.Role.Id);
                Assert.Equal(a.Gold, UserInfo.Role.Gold);
                Assert.Equal(name, UserInfo.Role.Name);   // the account now logged in (nick changes rename its saved login)
                Assert.False(c.Active(Res + "WindowRegister"));
                // the login window remembers the new account first
                Assert.Equal(name, Window_Login.LoginNamesList[0]);
                // the first-login window is the day's first pop-up; its button closes it
                Assert.True(c.Until(() => c.Active(Res + "FirstLoginReward(Clone)"), 10f), "no first-login window" + Dump(c));
                // The window's button gets its handler in Start, so a frame or two must pass
                // before the click.
                c.Step(2);
                c.Do("click " + Res + "FirstLoginReward(Clone)/buttonReceive");
                Assert.False(c.Active(Res + "FirstLoginReward(Clone)"));
                // Closing the first-login window this way leaves the beginners' guide unable to
                // open.
                Assert.False(Window_FirstLoginReward.getCanOpenBeginnersGuide());
            }
        }

        [Fact]
        public void RegisterRefusals()
        {
            using (Client c = new Client(fixture))
            {
                // passwords that differ never reach the server
                string name = NewName("hf");
                // The toast is checked without waiting, because the mismatch is caught in the
                // client before any request is sent.
                FillAccountRegister(c, name, "pass123", "pass124");
                Assert.True(ToastShown("两次输入密码不一样"));
                // Proves that no register request reached the server.
                lock (fixture.Server.Sync) Assert.Null(fixture.Server.FindAccount(name));

                // a taken name: the server's reason, the window stays
                string taken = NewName("ht");
                lock (fixture.Server.Sync) fixture.Server.CreateAccount(taken, "pass123", taken);
                // The password field still holds "pass123" from the first attempt, so only the
                // name and the confirmation are retyped.
                c.Do("type " + Res + "WindowRegister/inputUserName " + taken);
                c.Do("type " + Res + "WindowRegister/inputComfirm pass123");
                c.Do("click " + Res + "WindowRegister/buttonRegister");
                Assert.True(c.Until(() => ToastShown("账号已存在"), 20f), "no refusal toast");
                Assert.True(c.Active(Res + "WindowRegister"));
                // A refused register opens no hall.
                Assert.False(c.Active(Res + "MainPanel"));
            }
        }

        [Fact]
        public void ChooseAClassicRoomEntersTheBuyuSceneSeated()
        {
            using (Client c = new Client(fixture))
            {
                Account a = LoginNewAccount(c, NewName("he"));
                c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[0]");
                // The classic rooms open straight away, with no server round trip.
                Assert.True(c.Active(Res + "jingDianPanel"), "classic rooms not shown");
                // at cannon multiple 30 or more the newbie room is hidden and ChuJi takes slot 1
                Assert.False(c.Active(Res + "jingDianPanel/ButtonXinShou"));
                c.Do("click " + Res + "jingDianPanel/Game1Transform/ButtonChuJi");
                Assert.True(c.Until(() => SceneName() == "Buyu" && Demo.Buyu.Model.User.Role != null
                    && Demo.Buyu.Model.User.Role.Id == a.Id && Demo.Buyu.Model.User.Role.SeatId >= 0, 30f),
                    "not seated in Buyu" + Dump(c));
                // Classic room 2 is game 12 on the client.
                Assert.Equal(12, Demo.Common.Model.Game.GetOne().GetGameId());
                lock (fixture.Server.Sync)
                {
                    // On the server, some fish room must hold this account in one of its player
                    // slots; empty slots are null.
                    Assert.Contains(fixture.Server.FishRooms.Values, r => Array.Exists(r.Players, p => p != null && p.Account == a));
                }
            }
        }

        [Fact]
        public void RoomLimitsRefuseTheEntry()
        {
            using (Client c = new Client(fixture))
            {
                string name = NewName("hn");
                Account a;
                lock (fixture.Server.Sync)
                {
                    a = fixture.Server.CreateAccount(name, "pw123456", name);
                    // 5000 gold is below GaoJi's 10000 but above ChuJi's 1000, so GaoJi fails the
                    // client's check and ChuJi passes it.
                    a.Gold = 5000;
                    a.MaxMultiple = 100;
                }
                Login(c, name, "pw123456");
                // Baseline count of room requests, so only new requests are counted below.
                int sent = Count(c, Message_First_CMD.CMD_USER_SELECTGAMETYPE);
                c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[0]");

                // the client's own check: GaoJi needs 10000 gold, no request goes out
                c.Do("click " + Res + "jingDianPanel/Game2Transform/ButtonGaoJi");
                Assert.NotNull(MessageBox.instance);
                Assert.Contains("金币不足10000", BoxText());
                c.Step(30);
                // 30 frames later the count is unchanged: the client's own refusal sent no
                // request.
                Assert.Equal(sent, Count(c, Message_First_CMD.CMD_USER_SELECTGAMETYPE));
                ClickBox(c, "buttonBack");
                // The back button closes the box.
                Assert.Null(MessageBox.instance);

                // the server's check: the purse shrank on the server since the login
                lock (fixture.Server.Sync) a.Gold = 10;
                // The client still shows 5000 from the login, so it sends the request, and the
                // server refuses on its 10 gold.
                c.Do("click " + Res + "jingDianPanel/Game1Transform/ButtonChuJi");
                Assert.True(c.Until(() => ToastShown("金币不足1000"), 20f), "no refusal toast" + Dump(c));
                // The refusal keeps the player in the main scene with the room list open.
                Assert.Equal("main", SceneName());
                Assert.True(c.Active(Res + "jingDianPanel"));
            }
        }

        [Fact]
        public void ArenaAsksTheServerForAGameToResume()
        {
            using (Client c = new Client(fixture))
            {
                Account a = LoginNewAccount(c, NewName("ha"));
                // Baseline count of game-state requests; the arena button sends exactly one more
                // below.
                int asked = Count(c, Message_First_CMD.CMD_GOT_NOW_GS_STATE_REQ);
                c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[1]");
                Assert.True(c.Active(Res + "JingJiChangPanel"));
                // nothing running on the server (serverid -1): the waiting window closes, the arena stays
                Assert.True(c.Until(() => Window_Waiting.instance == null, 5f), "waiting window left open" + Dump(c));
                Assert.Equal(asked + 1, Count(c, Message_First_CMD.CMD_GOT_NOW_GS_STATE_REQ));
                Assert.True(c.Active(Res + "JingJiChangPanel"));
                Assert.Equal("main", SceneName());

                // the server holds a game of this user (classic room 12): the arena resumes it
                lock (fixture.Server.Sync) fixture.Server.SessionOf(a.Id).Game = fixture.Server.GameById(12);
                // Leaving and reopening the arena makes it ask the server again, now that a game
                // is set.
                c.Do("click " + Res + "JingJiChangPanel/ButtonBack");
                c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[1]");
                // Resuming seats the user in Buyu just as entering a room does.
                Assert.True(c.Until(() => SceneName() == "Buyu" && Demo.Buyu.Model.User.Role != null
                    && Demo.Buyu.Model.User.Role.Id == a.Id && Demo.Buyu.Model.User.Role.SeatId >= 0, 30f),
                    "the running game was not resumed" + Dump(c));
                Assert.Equal(12, Demo.Common.Model.Game.GetOne().GetGameId());
            }
        }

        [Fact]
        public void SettingsTogglesAreSavedAndShownAgain()
        {
            using (Client c = new Client(fixture))
            {
                LoginNewAccount(c, NewName("hs"));
                // settings and service wait for "more"; a new account has no forge or QQ buttons
                foreach (string b in new[] { "ButtonSeting", "ButtonKeFu", "ButtonForgePao", "ButtonQQlanzuan", "ButtonQQhuangzuan" })
                {
                    // Each button name is passed as the message, so a failure names the button.
                    Assert.False(c.Active(Res + "MainPanel/" + b), b);
                }
                c.Do("click " + Res + "MainPanel/ButtonMore");
                // The "more" menu needs a few frames before its buttons can be clicked.
                c.Step(5);
                c.Do("click " + Res + "MainPanel/ButtonSeting");
                Assert.NotNull(Window_Setting.instance);
                string win = Res + Window_Setting.instance.name + "/";
                ControlButtonOnOff music = c.Find(win + "musicButton").GetComponent<ControlButtonOnOff>();
                ControlButtonOnOff sound = c.Find(win + "soundButton").GetComponent<ControlButtonOnOff>();
                ControlButtonOnOff shake = c.Find(win + "zhenpingButton").GetComponent<ControlButtonOnOff>();
                // Saved switches persist through the whole run, so the test records the current
                // values and works from either starting state.
                bool musicWas = music.m_bon, soundWas = sound.m_bon, shakeWas = shake.m_bon;
                // The window shows the saved music switch, stored as 1 for on.
                Assert.Equal(PlayerPrefs.GetInt("musicSwith") == 1, musicWas);

                c.Do("click " + win + "musicButton");
                c.Do("click " + win + "soundButton");
                c.Do("click " + win + "zhenpingButton");
                Assert.Equal(!musicWas, music.m_bon);
                // Each click flips the switch and saves its opposite: on becomes 0, off becomes 1.
                Assert.Equal(musicWas ? 0 : 1, PlayerPrefs.GetInt("musicSwith"));
                Assert.Equal(soundWas ? 0 : 1, PlayerPrefs.GetInt("soundSwith"));
                Assert.Equal(shakeWas ? 0 : 1, PlayerPrefs.GetInt("Zhenping"));
                // The sound switch drives the NGUI sound volume, 1 when on and 0 when off.
                Assert.Equal(soundWas ? 0f : 1f, NGUITools.soundVolume);
                AudioSource bgm = GameObject.Find("BGMAudioSource").GetComponent<AudioSource>();
                // Music on means the background music source plays at a volume above zero.
                Assert.Equal(!musicWas, bgm.volume > 0f);

                // closed and opened again: the switches show what was saved
                c.Do("click " + win + "ButtonClose");
                // Lets the close finish, so the window instance is gone before it is opened again.
                c.Step(2);
                Assert.Null(Window_Setting.instance);
                c.Do("click " + Res + "MainPanel/ButtonSeting");
                // The window is built anew, so its path is read again.
                win = Res + Window_Setting.instance.name + "/";
                Assert.Equal(!musicWas, c.Find(win + "musicButton").GetComponent<ControlButtonOnOff>().m_bon);
                Assert.Equal(!soundWas, c.Find(win + "soundButton").GetComponent<ControlButtonOnOff>().m_bon);

                // set back (the switches are shared by the whole run)
                c.Do("click " + win + "musicButton");
                c.Do("click " + win + "soundButton");
                c.Do("click " + win + "zhenpingButton");
                // One more click per switch restores the values from before the test.
                Assert.Equal(musicWas ? 1 : 0, PlayerPrefs.GetInt("musicSwith"));
            }
        }

        [Fact]
        public void LogoutFromTheSettingsReturnsToTheGuestPanelAndLogsInAgain()
        {
            using (Client c = new Client(fixture))
            {
                string name = NewName("ho");
                Account a = LoginNewAccount(c, name);
                c.Do("click " + Res + "MainPanel/ButtonMore");
                c.Step(5);
                c.Do("click " + Res + "MainPanel/ButtonSeting");
                // The exit button asks for confirmation first, through a message box.
                c.Do("click " + Res + Window_Setting.instance.name + "/ButtonExit");
                Assert.Contains("确定要退出当前账号吗", BoxText());
                ClickBox(c, "buttonConfirm");
                Assert.True(c.Until(() => c.Active(Res + "GuestPanel"), 30f), "guest panel not shown after logout" + Dump(c));
                Assert.False(c.Active(Res + "MainPanel"));
                Assert.Null(MessageBox.instance);   // a logout is no "connection closed"
                // The session is read under the server's lock inside the wait, because the server
                // removes it on its own thread.
                Assert.True(c.Until(() => { lock (fixture.Server.Sync) return fixture.Server.SessionOf(a.Id) == null; }, 5f), "server still holds the session");

                // the same program logs in again: the hall opens once more
                Login(c, name, "pw123456");
                // The second login creates a new session on the server for the same account.
                lock (fixture.Server.Sync) Assert.NotNull(fixture.Server.SessionOf(a.Id));
            }
        }

        [Fact]
        public void QuitInTheHallAsksFirst()
        {
            using (Client c = new Client(fixture))
            {
                LoginNewAccount(c, NewName("hq"));
                // The client intercepts the quit: the engine has not quit, and a confirmation box
                // opens instead.
                Application.Quit();
                c.Step(2);
                Assert.False(Engine.HasQuit);
                Assert.Contains("还没开始游戏", BoxText());
                ClickBox(c, "buttonConfirm");
                // Only the confirmation ends the program.
                Assert.True(Engine.HasQuit);
            }
        }

        [Fact]
        public void LeavingTheFishingRoomReturnsToTheHall()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterClassicRoom(c, "hv");
                // in a fishing room the heartbeat goes out every two seconds
                int beats = Count(c, Message_First_CMD.CMD_STR);
                c.Step(150);
                // At least two more heartbeats over 150 frames show that the room's heartbeat
                // timer runs.
                Assert.True(Count(c, Message_First_CMD.CMD_STR) >= beats + 2, "no heartbeat in the room");

                // the system's quit asks through the room's back button; cancel stays
                Application.Quit();
                c.Step(2);
                Assert.False(Engine.HasQuit);
                Assert.Contains("确定要离开渔场吗", BoxText());
                // Cancelling keeps the player in the room.
                ClickBox(c, "buttonBack");
                c.Step(5);
                Assert.Equal("Buyu", SceneName());

                // The room's own back button opens the same confirmation as the system quit.
                c.Do("click " + Res + "2DUI/MenuPanel/buttonBack");
                Assert.Contains("确定要离开渔场吗", BoxText());
                ClickBox(c, "buttonConfirm");
                // The hall may come back showing either the main panel or the classic room list.
                Assert.True(c.Until(() => SceneName() == "main" && (c.Active(Res + "MainPanel") || c.Active(Res + "jingDianPanel")), 30f),
                    "not back in the hall" + Dump(c));
                lock (fixture.Server.Sync)
                {
                    // The server has taken the player out of every fish room.
                    Assert.DoesNotContain(fixture.Server.FishRooms.Values, r => Array.Exists(r.Players, p => p != null && p.Account == a));
                    // nothing left running: the arena's resume does not bring the room back
                    Assert.Null(fixture.Server.SessionOf(a.Id).Game);
                }
            }
        }

        /// <summary>True while an active label's text contains part.</summary>
        static bool LabelShown(string part)
        {
            foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
            {
                // Only labels that are active in the hierarchy count, so hidden or pooled labels
                // with old text do not match.
                if (l.gameObject.activeInHierarchy && l.text != null && l.text.Contains(part)) return true;
            }
            return false;
        }

        [Fact]
        public void ServerPushesAtLoginAndFromTheOperatorShow()
        {
            using (Client c = new Client(fixture))
            {
                Account a = LoginNewAccount(c, NewName("hx"));
                // the welcome mail is unread: a tip in the hall says so
                Assert.True(c.Until(() => LabelShown("封未读邮件"), 10f), "no unread-mail tip" + Dump(c));
                // Operator commands take a verb followed by arguments: a notice to everyone here,
                // and a target account name before the text for error and fangchenmi.
                fixture.Server.Operator("notice 维护公告");
                Assert.True(c.Until(() => LabelShown("维护公告"), 10f), "no marquee" + Dump(c));
                fixture.Server.Operator("error " + a.Name + " 服务器维护中，请稍后再来");
                Assert.True(c.Until(() => MessageBox.instance != null, 10f), "no box");
                // The error box has an empty title, so the joined text starts with '|'.
                Assert.Equal("|服务器维护中，请稍后再来", BoxText());
                ClickBox(c, "buttonBack");
                c.Step(2);
                Assert.Null(MessageBox.instance);
                Assert.True(c.Active(Res + "MainPanel"));
                fixture.Server.Operator("fangchenmi " + a.Name + " 您已累计游戏3小时");
                // The anti-addiction push opens a box with its own title.
                Assert.True(c.Until(() => BoxText() == "防沉迷提示|您已累计游戏3小时", 10f), "no anti-addiction box" + Dump(c));
                ClickBox(c, "buttonBack");
                // an activity the operator closes is closed in the hall
                var activities = Singleton<Demo.Common.Activity.ActivityBaseModel>.Instance.activityModelMap;
                // Waits until activity 3 is listed, so the close below finds a model to flag.
                Assert.True(c.Until(() => activities.ContainsKey(3), 5f));
                fixture.Server.Operator("activityclose 3");
                Assert.True(c.Until(() => activities[3].isForceClosed, 5f));
            }
        }

        [Fact]
        public void ExperienceFromShotsLevelsUpAndTheGameServerClosingBringsBackTheHall()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterClassicRoom(c, "hl");
                long gold;
                lock (fixture.Server.Sync)
                {
                    // One more point reaches 520000, which the level-up window reports as level 6.
                    a.Exp = 519999;   // a level past the first five of the client's table
                    gold = a.Gold;
                }
                // Aims at a fixed screen point before firing by clicking the mouse-position
                // object.
                c.Do("mouse 960 700");
                DateTime end = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < end && a.Exp < 520000) c.Do("click " + Res + "2DUI/MousePos");
                Assert.True(c.Until(() => LabelShown("恭喜您升到 6 级"), 10f), "no level-up window" + Dump(c));
                // Holds when each point of experience here came with one gold spent and the
                // level-up paid 20000: three points give gold + 20000 − 3.
                lock (fixture.Server.Sync) Assert.Equal(gold + 20000 - (a.Exp - 519999), a.Gold);

                // Closes this user's game server: the client returns to the hall, and the server
                // keeps the session without a room.
                fixture.Server.Operator("close " + a.Name);
                Assert.True(c.Until(() => SceneName() == "main" && c.Active(Res + "MainPanel"), 30f), "not back in the hall" + Dump(c));
                lock (fixture.Server.Sync) Assert.Null(fixture.Server.SessionOf(a.Id).Room);
            }
        }

        [Fact]
        public void DroppedLinkShowsTheOfflineTipsAndReconnects()
        {
            using (Client c = new Client(fixture))
            {
                Account a = LoginNewAccount(c, NewName("hd"));
                // Lets the hall settle before the link drops.
                c.Step(60);
                Session old;
                lock (fixture.Server.Sync) old = fixture.Server.SessionOf(a.Id);
                int asked = Count(c, Message_First_CMD.CMD_USER_RECONNET_REQ);
                // Closing the session on the server side drops the client's link without any
                // logout.
                old.Close();
                Assert.True(c.Until(() => OfflineTips.isShowing(), 10f), "no offline tips" + Dump(c));
                // the tips count down 20 s (real time) and reconnect at the start and at 15, 10 and 5 left;
                // the server's reply hides them
                DateTime end = DateTime.Now.AddSeconds(12);
                while (DateTime.Now < end && OfflineTips.isShowing()) c.Step(10);
                Assert.False(OfflineTips.isShowing(), "the tips stayed" + Dump(c));
                // At least one reconnect request must have been sent.
                Assert.True(Count(c, Message_First_CMD.CMD_USER_RECONNET_REQ) > asked);
                lock (fixture.Server.Sync)
                {
                    Session now = fixture.Server.SessionOf(a.Id);
                    Assert.NotNull(now);
                    // Reconnecting opens a new session object on the server and does not reuse the
                    // closed one.
                    Assert.NotSame(old, now);
                }
                Assert.True(GlobalSocket.GetInstance(false).isSocketConnect());
                // A reconnect that succeeds leaves no message box open; if one is open, its text
                // is the failure message.
                Assert.True(MessageBox.instance == null, BoxText());
            }
        }

        [Fact]
        public void LoginElsewhereKicksThisClientBackToTheLogin()
        {
            using (Client c = new Client(fixture))
            {
                string name = NewName("hk");
                Account a = LoginNewAccount(c, name);
                c.Step(60);
                // the same account logs in from another device
                using (System.Net.Sockets.TcpClient other = OtherDevice(fixture, name))
                {
                    // The second device's login makes the server kick this client, and the client
                    // shows a box.
                    Assert.True(c.Until(() => MessageBox.instance != null, 10f), "no box after the kick" + Dump(c));
                    Assert.Contains("请重新登录", BoxText());
                    Assert.False(OfflineTips.isShowing());   // a kick does not reconnect
                    ClickBox(c, "buttonBack");
                    Assert.True(c.Until(() => c.Active(Res + "GuestPanel"), 30f), "not back at the guest panel" + Dump(c));
                    // After the kick and the return to the guest panel, the socket stays closed.
                    Assert.False(GlobalSocket.GetInstance(false).isSocketConnect());
                }
            }
        }

        [Fact]
        public void PhoneRegisterTakesTheCaptchaAndTheSmsCode()
        {
            using (Client c = new Client(fixture))
            {
                Assert.True(c.Until(() => c.Active(Res + "GuestPanel"), 30f));
                Assert.True(c.Until(() => Define.serverPort == c.Server.TcpPort, 10f));
                c.Do("click " + Res + "GuestPanel/buttonRegister");
                string w = Res + "WindowRegister/";
                // the window opens on its phone tab and fetches a captcha for its own key
                string key = null;
                Assert.True(c.Until(() =>
                {
                    lock (fixture.Server.Sync)
                    {
                        // Takes the last captcha request the server logged and reads its verifyKey
                        // value: everything after the 10-character "verifyKey=" up to '&' or a
                        // space, so "...verifyKey=ab12&t=5 HTTP" yields "ab12".
                        string line = fixture.Server.HttpLog.FindLast(l => l.Contains("/home/news/captcha?verifyKey="));
                        if (line != null) key = line.Substring(line.IndexOf("verifyKey=") + 10).Split('&', ' ')[0];
                    }
                    // Both the captcha request and the phone tab must be there before typing.
                    return key != null && c.Active(w + "contentPhoneType");
                }, 10f), "no captcha asked for");
                string captcha;
                // The server keeps the captcha it issued under that key, so the test types the
                // right one.
                lock (fixture.Server.Sync) captcha = fixture.Server.Captchas[key];
                // "139" plus eight digits: the remainder keeps the added part below 89999999, so
                // the number stays between 10000000 and 99999998; for counter value 4 this gives
                // 31676 and the phone "13910031676".
                string phone = "139" + (10000000 + Interlocked.Increment(ref s_Next) * 7919 % 89999999);
                c.Do("type " + w + "inputPhoneNo_PhoneType " + phone);
                c.Do("type " + w + "inputCaptcha_PhoneType " + captcha);
                c.Do("click " + w + "buttonPhoneVerify_PhoneType");
                Assert.True(c.Until(() => ToastShown("发送成功"), 10f), "the code was not sent" + Dump(c));
                string sms;
                // The server stores the SMS code it sent under the phone number.
                lock (fixture.Server.Sync) sms = fixture.Server.PhoneCodes[phone];

                string name = NewName("hp");
                c.Do("type " + w + "inputNick_PhoneType " + name);
                c.Do("type " + w + "inputPassword_PhoneType pass1234");
                c.Do("type " + w + "inputComfirm_PhoneType pass1234");
                c.Do("type " + w + "inputPhoneCode_PhoneType " + sms);
                c.Do("click " + w + "buttonRegister");
                Assert.True(c.Until(() => c.Active(Res + "MainPanel"), 30f), "hall not opened" + Dump(c));
                lock (fixture.Server.Sync)
                {
                    Account a = fixture.Server.FindAccount(name);
                    Assert.NotNull(a);
                    // The new account carries the phone number it was registered with.
                    Assert.Equal(phone, a.Phone);
                    Assert.Equal(a.Id, UserInfo.Role.Id);
                }
            }
        }

        [Fact]
        public void TheLoginPanelOffersTheLastAccountAtTheNextStart()
        {
            // The name is made outside both clients, so the second client can check it.
            string name = NewName("hm");
            using (Client c = new Client(fixture))
            {
                LoginNewAccount(c, name);
            }
            using (Client c = new Client(fixture))
            {
                Assert.True(c.Until(() => c.Active(Res + "GuestPanel"), 30f));
                Assert.True(c.Until(() => Define.serverPort == c.Server.TcpPort, 10f));
                c.Do("click " + Res + "GuestPanel/buttonZhanghao");
                // The login panel is already filled in with the last account and its password.
                Assert.Equal(name, c.Find(Res + "LoginPanel/inputUserName").GetComponent<UIInput>().value);
                Assert.Equal("pw123456", c.Find(Res + "LoginPanel/inputPassword").GetComponent<UIInput>().value);
                c.Do("click " + Res + "LoginPanel/buttonLogin");
                Assert.True(c.Until(() => c.Active(Res + "MainPanel") && UserInfo.Role.Name == name, 30f), "the remembered login failed" + Dump(c));
            }
        }

        [Fact]
        public void RoomButtonsShowThePlayersInTheRoomAndItsLimit()
        {
            using (Client c = new Client(fixture))
            {
                LoginNewAccount(c, NewName("hc"));
                // another player sits in classic room 2
                string other = NewName("hc");
                // The second account also needs the raised multiple to enter classic room 2.
                lock (fixture.Server.Sync) fixture.Server.CreateAccount(other, "pw123456", other).MaxMultiple = 100;
                using (System.Net.Sockets.TcpClient link = OtherDevice(fixture, other))
                {
                    SUserSelectGameType sel = new SUserSelectGameType();
                    sel.dwGameType = 2;
                    // The select is sent only after the server holds a session for the other
                    // account, so it arrives after that login has been handled.
                    Assert.True(c.Until(() => { lock (fixture.Server.Sync) return fixture.Server.SessionOf(fixture.Server.FindAccount(other).Id) != null; }, 5f));
                    Send(link, Message_First_CMD.CMD_USER_SELECTGAMETYPE, sel);
                    c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[0]");
                    // the hall asks for the counts every 5 s
                    string room = Res + "jingDianPanel/Game1Transform/ButtonChuJi/";
                    // The count shows "1": only the other player, since this client has not
                    // entered the room.
                    Assert.True(c.Until(() => c.Find(room + "labelUserCount").GetComponent<UILabel>().text == "1", 10f), "no player count" + Dump(c));
                    // The room's player limit comes from the server.
                    Assert.Equal("10", c.Find(room + "labelLimit").GetComponent<UILabel>().text);
                }
            }
        }

        [Fact]
        public void ABossRoomListsItsServersAndQuickStartSeatsTheUser()
        {
            using (Client c = new Client(fixture))
            {
                Account a = LoginNewAccount(c, NewName("hb"));
                c.Do("click " + Res + "MainPanel/GameListPanel/GameObjectList[0]");
                c.Do("click " + Res + "jingDianPanel/ButtonBossDaoDan");
                string panel = Res + "BossZhuanChangPanel/";
                Assert.True(c.Until(() => c.Active(Res + "BossZhuanChangPanel"), 10f), "no server list" + Dump(c));
                // the first server is chosen by itself; its tables replace the "loading" tip
                Assert.True(c.Until(() => !c.Active(panel + "labelTips1"), 10f), "no tables" + Dump(c));
                // the room type's servers, then its password rooms' (type 8), each a button
                string servers = c.Do("tree " + panel + "gridServer");
                Assert.Contains("财神转场1", servers);
                Assert.Contains("财神转场2", servers);
                Assert.Contains("财神转场(加密)", servers);
                // The first table shows 0 of 4 seats taken.
                Assert.Contains("labelJinDu  label=\"0/4\"", c.Do("tree " + panel + "gridTable"));
                c.Do("click " + panel + "buttonQuickStart");
                Assert.True(c.Until(() => SceneName() == "Buyu" && Demo.Buyu.Model.User.Role != null
                    && Demo.Buyu.Model.User.Role.Id == a.Id && Demo.Buyu.Model.User.Role.SeatId >= 0, 30f),
                    "not seated in Buyu" + Dump(c));
                // Quick start in this boss room lands in game 14.
                Assert.Equal(14, Demo.Common.Model.Game.GetOne().GetGameId());
            }
        }

        [Fact]
        public void ASilentServerTimesTheHeartbeatOutAndTheClientReconnects()
        {
            using (Client c = new Client(fixture))
            {
                Account a = EnterClassicRoom(c, "hh");
                Session old;
                lock (fixture.Server.Sync) old = fixture.Server.SessionOf(a.Id);
                // the server stalls (real time, 12 s at most): no reply to the heartbeat, no fish
                ManualResetEvent held = new ManualResetEvent(false), tipsShown = new ManualResetEvent(false);
                // The thread holds the server's lock, which stops every server reply, until the
                // tips appear or 12 seconds pass.
                Thread stall = new Thread(() => { lock (fixture.Server.Sync) { held.Set(); tipsShown.WaitOne(12000); } });
                stall.Start();
                // Waits until the lock is really held before stepping the client, so the silence
                // starts at a known point.
                held.WaitOne();
                DateTime end = DateTime.Now.AddSeconds(15);
                while (DateTime.Now < end && !OfflineTips.isShowing()) c.Step(10);
                Assert.True(OfflineTips.isShowing(), "no offline tips after 10 s without an answer");
                tipsShown.Set();
                // Releases the server and joins the thread, so the lock is free before the
                // reconnect is checked.
                stall.Join();
                // once the server answers again the reconnect goes through and the tips go
                end = DateTime.Now.AddSeconds(15);
                while (DateTime.Now < end && OfflineTips.isShowing()) c.Step(10);
                Assert.False(OfflineTips.isShowing(), "the tips stayed" + Dump(c));
                Session now;
                lock (fixture.Server.Sync)
                {
                    now = fixture.Server.SessionOf(a.Id);
                    Assert.NotNull(now);
                    // The reconnect made a new session on the server.
                    Assert.NotSame(old, now);
                }
                // the seat went with the link: a shot is still taken and paid for
                Assert.NotNull(now.Room);
                long before = a.Gold;
                c.Do("mouse 960 700");
                end = DateTime.Now.AddSeconds(10);
                while (DateTime.Now < end && a.Gold == before) c.Do("click " + Res + "2DUI/MousePos");
                Assert.True(a.Gold < before, "no shot after the reconnect" + Dump(c));
            }
        }
    }
}
