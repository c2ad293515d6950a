/*
 * Shows the race lobby: the player's score and rank, the opening time, last week's winner, the
 * entry-cost label and a ranking list paged three items at a time. OnEnable requests the base
 * info, and the static setInfo1 and setInfo2 receive the replies. setInfo1 also stores
 * BRIsDayReward for DaJiangInGamePanel, and both pass the data to the panel on HallController.
 * Ranking rows are cloned from PaimingItem, and paging moves the scroll view by setting a
 * SpringPanel target.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Buyu.Network;
using Demo.Common.Controller;
using System;

namespace Demo.Common.View
{
    public class DaJiangPanel : MonoBehaviour
    {
        public UILabel labelCurJiFen;
        public UILabel labelCurRank;
        public UILabel labelOpenTime;
        public UILabel labelLastNo1Nick;
        public UILabel labelLastNo1JiFen;
        public UISprite MyAvatar;//头像id
        public UILabel labelMonth;
        public UILabel labelDay;
        public GameObject labelSubmit1;
        public GameObject labelSubmit2;
        public GameObject labelSubmit3;
        public UILabel labelSubmit3Num;
        public UILabel labelCurPage;
        public UILabel labelTotalPage;

        public GameObject buttonStart;
        public GameObject buttonRule;
        public GameObject buttonClose;
        public GameObject buttonLeft;
        public GameObject buttonRight;

        public GameObject scrollView;
        public GameObject Grid;

        public GameObject PaimingItem;

        /// <summary>
        /// 1-based current page.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Computed by GetTotalPage while it is 0 and kept afterwards.
        /// </summary>
        private int totalPage = 0;

        /// <summary>
        /// Ranking rows cloned in setReward, which destroys and rebuilds them for each new list.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        public GameObject dantouGo;
        public GameObject rmbGo;

        void Start()
        {
            UIEventListener.Get(buttonRule).onClick = OnRaceRule;
            UIEventListener.Get(buttonClose).onClick = close;
            UIEventListener.Get(buttonStart).onClick = enterGame;
            UIEventListener.Get(buttonLeft).onClick = TrunLeft;
            UIEventListener.Get(buttonRight).onClick = TrunRight;
            // SYSTIME is used as DateTime ticks.
            labelMonth.text = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME).Month.ToString();
            labelDay.text = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME).Day.ToString();

            if (SdkConnect.SdkOthers.isNeedShowRMB())
            {
                rmbGo.SetActive(true);
                dantouGo.SetActive(false);
            }
            else
            {
                rmbGo.SetActive(false);
                dantouGo.SetActive(true);
            }

        }

        /// <summary>
        /// Shared with DaJiangInGamePanel, which hides its milestone when this is true and sets it
        /// once the reward is granted.
        /// </summary>
        public static bool BRIsDayReward = false;

        void OnEnable()
        {
            MyAvatar.spriteName = UserInfo.Role.Avatar.ToString();
            PackSender.Send_CMD_BIGRACE_BASEINFO_REQ();
        }

        /// <summary>
        /// The flag is stored even when the panel is missing.
        /// </summary>
        public static void setInfo1(BigRaceBaseInfo data)
        {
            BRIsDayReward = data.BRIsDayReward;
            if (HallController.GetOne().DaJiangPanel != null)
                if (HallController.GetOne().DaJiangPanel.GetComponent<DaJiangPanel>() != null)
                {
                    HallController.GetOne().DaJiangPanel.GetComponent<DaJiangPanel>().setOtherInfo(data);
                }
        }

        public static void setInfo2(List<BigRaceBaseInfo2> data)
        {
            if (HallController.GetOne().DaJiangPanel != null)
            {
                DaJiangPanel panel = HallController.GetOne().DaJiangPanel.GetComponent<DaJiangPanel>();
                if (panel != null)
                {
                    panel.setReward(data);
                    panel.UpdateLeftRightButtons();
                }
            }
        }

        private void setOtherInfo(BigRaceBaseInfo data)
        {
            labelCurJiFen.text = data.score.ToString();
            labelCurRank.text = data.rank.ToString();
            labelOpenTime.text = (data.startTime + "~" + data.endTime);
            labelLastNo1Nick.text = data.weekWinnerNick;
            labelLastNo1JiFen.text = data.weekWinnerScore.ToString();
            // The three labels are mutually exclusive. A new match with a cost shows the cost
            // label and amount, a free new match shows the first label, and otherwise the second
            // is shown.
            if (data.newMatch)
            {
                if (data.matchCost > 0)
                {
                    labelSubmit1.SetActive(false);
                    labelSubmit2.SetActive(false);
                    labelSubmit3.SetActive(true);
                    labelSubmit3Num.text = data.matchCost.ToString();
                }
                else
                {
                    labelSubmit1.SetActive(true);
                    labelSubmit2.SetActive(false);
                    labelSubmit3.SetActive(false);
                }
            }
            else
            {
                labelSubmit1.SetActive(false);
                labelSubmit2.SetActive(true);
                labelSubmit3.SetActive(false);
            }
        }

        private void setReward(List<BigRaceBaseInfo2> data)
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                UnityEngine.Object.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(PaimingItem);
                go.transform.parent = PaimingItem.transform.parent;
                // Parked far off-screen until the grid repositions it.
                go.transform.localPosition = new Vector3(4000, 2000, 0);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                cloneGameObject.Add(go);
                go.GetComponent<Widget_DaJiangRankItem>().setInfo(data[i]);
            }
            PaimingItem.SetActive(false);
            Grid.GetComponent<UIGrid>().repositionNow = true;
            TrunFirst();
        }

        void enterGame(GameObject go)
        {

            GameListPanel.enterGame(300);
        }

        /// <summary>
        /// Leaves the game server, shows the waiting window and returns to the hall through
        /// ShowJingJiChangPanel.
        /// </summary>
        void close(GameObject go)
        {
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            Window_Waiting.Show(0.7f, string.Empty, 0.5f, true);
            HallController.GetOne().ShowJingJiChangPanel();
        }

        void TrunFirst()
        {
            page = 1;
            TrunScrollView();
        }

        void TrunLeft(GameObject go)
        {
            page = page > 1 ? page - 1 : 1;
            TrunScrollView();
            UpdateLeftRightButtons();
        }

        void TrunRight(GameObject go)
        {
            // Clamped to the last page.
            page = page < GetTotalPage() ? page + 1 : GetTotalPage();
            TrunScrollView();
            UpdateLeftRightButtons();
        }

        void UpdateLeftRightButtons()
        {
            if (page == 1)
            {
                buttonLeft.GetComponent<BoxCollider>().enabled = false;
                buttonLeft.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
            }
            else
            {
                buttonLeft.GetComponent<BoxCollider>().enabled = true;
                buttonLeft.GetComponent<UIButton>().normalSprite = "anniu-huadong";
                buttonLeft.GetComponent<UISprite>().spriteName = "anniu-huadong";
            }
            // By the time setInfo2 calls this, TrunFirst has already filled totalPage through
            // setPage.
            if (page == totalPage)
            {
                buttonRight.GetComponent<BoxCollider>().enabled = false;
                buttonRight.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
            }
            else
            {
                buttonRight.GetComponent<BoxCollider>().enabled = true;
                buttonRight.GetComponent<UIButton>().normalSprite = "anniu-huadong";
                buttonRight.GetComponent<UISprite>().spriteName = "anniu-huadong";
            }
        }

        private int GetTotalPage()
        {
            if (totalPage == 0)
            {
                // Example: 7 rows give (7-1)/3+1 = 3 pages, and no rows give (-1)/3 = 0, so 1
                // page.
                totalPage = (cloneGameObject.Count - 1) / 3 + 1;
            }
            return totalPage;
        }

        private void TrunScrollView()
        {
            // Example: page 3 with cellWidth 200 targets x = -1200 and keeps the current y.
            scrollView.GetComponent<SpringPanel>().target =
                new Vector3(-(page - 1) * Grid.GetComponent<UIGrid>().cellWidth * 3, scrollView.transform.localPosition.y);
            scrollView.GetComponent<SpringPanel>().enabled = true;
            setPage();
        }

        private void setPage()
        {
            labelCurPage.text = page.ToString();
            labelTotalPage.text = GetTotalPage().ToString();
        }

        private void OnRaceRule(GameObject button)
        {
            Window_RuleExplainPanel.Show((UInt16) MATCH_LEVEL.BATTLE);
        }
    }
}
