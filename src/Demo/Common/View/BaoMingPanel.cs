/*
 * Drives the race sign-up screen. It wires up race-type buttons, sign-up, quit and back buttons,
 * and fills labels from the static race info and reward list, which are set from outside this
 * class. Opening it resets to the not-signed-up state and selects raceType. If the client is
 * already on that game server, the cached data is reused; otherwise a game-type request is sent
 * and the panel waits for the replies. Sign-up, quit and back only send requests. The visible
 * signed-up state changes only when SetStateSignedUp or SetStateQuited is called, and the static
 * instance lets other code reach the live panel to do that.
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
    /// The hall's sign-up panel for the race rooms. On open it connects to the
    /// chosen race's server (select game type); the server replies with the race info (4) and
    /// rewards (6). After signing up (8 -> 9) the waiting panel opens, and the race starts once
    /// it is full.
    /// </summary>
    public class BaoMingPanel : MonoBehaviour
    {
        /// <summary>
        /// The last race info received; the fishing room's RacePanel reads it too.
        /// </summary>
        public static SManRenRaceInfo CurrentRaceInfo;
        /// <summary>
        /// Read only by UpdateAward; this class never fills or clears it, so it holds whatever
        /// rewards were last put there.
        /// </summary>
        public static List<SRaceReward> rewardList = new List<SRaceReward>();

        /// <summary>
        /// Index i is tagged with GameType.DuiKang_1 + i in Start, so the array order must follow
        /// the consecutive GameType values starting at DuiKang_1.
        /// </summary>
        public GameObject[] buttonRaceTypes;    //race 1..4
        public GameObject buttonSignUp;         //sign up
        public GameObject buttonQuit;           //quit the race
        public GameObject buttonBack;           //back to the hall
        public UILabel labelName;
        public UILabel labelSignUpGold;
        public UILabel labelPeopleNum;
        public UILabel labelBulletCount;
        public UILabel labelReward;             //one "rank: reward" a line
        public BaoMingWatingPanel watingPanel;

        /// <summary>
        /// Within this class it changes only in SetStateSignedUp and SetStateQuited, never directly
        /// in response to a button press.
        /// </summary>
        public bool isSignedUp = false;
        /// <summary>
        /// The race Show selects. OnRaceType overwrites it, so reopening the panel goes back to the
        /// last race chosen, not always DuiKang_1.
        /// </summary>
        public GameType raceType = GameType.DuiKang_1;

        /// <summary>
        /// The last panel to run Awake or Show wins. OnDestroy clears it only when it still points
        /// at the panel being destroyed, so a newer panel is not unregistered by an old one.
        /// </summary>
        private static BaoMingPanel instance = null;

        public static BaoMingPanel GetOne()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            for (int i = 0; i < buttonRaceTypes.Length; i++)
            {
                // The tag is stored as a boxed int, not as a GameType, because OnRaceType unboxes
                // it with (int). Storing the enum value instead would make that unboxing throw.
                GameObjectData.Get(buttonRaceTypes[i]).SetValue((object)((int)GameType.DuiKang_1 + i));
                UIEventListener.Get(buttonRaceTypes[i]).onClick = OnRaceType;
            }
            UIEventListener.Get(buttonSignUp).onClick = OnSignUp;
            UIEventListener.Get(buttonQuit).onClick = OnQuit;
            UIEventListener.Get(buttonBack).onClick = OnBack;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Opens the panel and enters the default race server.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            // Reclaims the static slot in case another panel ran Awake after this one.
            instance = this;
            // Resets the buttons and hides the waiting panel on every open, before any server
            // reply arrives.
            SetStateQuited();
            SelectRace(raceType);
        }

        void OnRaceType(GameObject go)
        {
            // Switching races while signed up is refused with a toast, so the player has to quit
            // first and no second game-type request goes out.
            if (isSignedUp)
            {
                MessageToast.Show("请先退赛再选择其他比赛");
                return;
            }
            SelectRace((GameType)(int)GameObjectData.Get(go).GetValue());
        }

        private void SelectRace(GameType type)
        {
            raceType = type;
            // When the client is already on this race's server, no request is sent and the labels
            // are refilled from the cached CurrentRaceInfo and rewardList.
            if (Game.GetOne().GetGameType() == type)
            {
                UpdateRaceInfo();
                UpdateAward();
                return;
            }
            Window_Waiting.Show(0.01f, string.Empty, 0, true);
            // Only the request is sent here. The labels are refreshed later by calls to
            // UpdateRaceInfo and UpdateAward once the replies arrive.
            PackSender.sendGameType((int)type);
        }

        void OnSignUp(GameObject go)
        {
            // Does nothing unless the current game is a race type, so the button is inert until
            // the game-type switch has completed.
            if (!Game.GetOne().isPlayingDuiKangType())
            {
                return;
            }
            // A local check against the last received sign-up fee. For example, with 500 gold and
            // a fee of 1000, no request is sent and only a toast is shown.
            if (UserInfo.Role.Gold < CurrentRaceInfo.signUpGold)
            {
                MessageToast.Show("金币不足，无法报名");
                return;
            }
            // isSignedUp is not set here; the state only changes when SetStateSignedUp is called.
            RequestSender.Send_SIGNUP_RACE_REQUEST();
        }

        void OnQuit(GameObject go)
        {
            // Sends the quit only while signed up; the buttons stay as they are until
            // SetStateQuited runs.
            if (isSignedUp)
            {
                RequestSender.Send_QUIT_RACE_REQUEST();
            }
        }

        void OnBack(GameObject go)
        {
            // The order matters: quit the race first, then leave the race server, then hide the
            // panel. It does not wait for either reply before returning to the main panel.
            if (isSignedUp)
            {
                RequestSender.Send_QUIT_RACE_REQUEST();
            }
            if (Game.GetOne().isPlayingDuiKangType())
            {
                RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            }
            gameObject.SetActive(false);
            HallController.GetOne().ShowMainPanel();
        }

        public void UpdateRaceInfo()
        {
            // Each label is null-checked, so any of them may be left unassigned in the scene
            // without breaking the refresh.
            if (labelName != null)
            {
                labelName.text = CurrentRaceInfo.name;
            }
            if (labelSignUpGold != null)
            {
                labelSignUpGold.text = CurrentRaceInfo.signUpGold.ToString();
            }
            if (labelPeopleNum != null)
            {
                labelPeopleNum.text = CurrentRaceInfo.peopleNum.ToString();
            }
            if (labelBulletCount != null)
            {
                labelBulletCount.text = CurrentRaceInfo.limitBulletCount.ToString();
            }
        }

        public void UpdateAward()
        {
            // The text is rebuilt from scratch on every call, so an empty rewardList clears the
            // label to an empty string.
            string text = string.Empty;
            foreach (SRaceReward reward in rewardList)
            {
                // A single rank prints as one number and a range as begin-end. For example,
                // rankBegin 1 and rankEnd 1 give "1", while rankBegin 4 and rankEnd 10 give
                // "4-10".
                string rank = reward.rankBegin == reward.rankEnd ? reward.rankBegin.ToString() : reward.rankBegin + "-" + reward.rankEnd;
                // Every reward adds one line ending in a newline, with the item name looked up by
                // id.
                text += "第" + rank + "名: " + Items.getItemNameById(reward.itemId) + " x" + reward.itemNum + "\n";
            }
            if (labelReward != null)
            {
                // Removes only the trailing newline or newlines, so the last reward line does not
                // leave an empty line below it.
                labelReward.text = text.TrimEnd('\n');
            }
        }

        public void SetStateSignedUp()
        {
            // The flag is set before the buttons swap and the waiting panel opens, so code run by
            // watingPanel.Show already sees the signed-up state.
            isSignedUp = true;
            buttonSignUp.SetActive(false);
            buttonQuit.SetActive(true);
            if (watingPanel != null)
            {
                watingPanel.Show();
            }
        }

        public void SetStateQuited()
        {
            // The mirror of SetStateSignedUp. The flag is cleared first, which re-enables race
            // switching in OnRaceType.
            isSignedUp = false;
            buttonSignUp.SetActive(true);
            buttonQuit.SetActive(false);
            if (watingPanel != null)
            {
                watingPanel.Hide();
            }
        }
    }
}
