/*
 * Runs the tower's start screen. Start requests user info and tower config, wires the buttons and
 * starts the main music. Starting from level 1 or from a boss door sends a start request and
 * records the level in PaTaGameModel, which MenPanel.ShowTips compares against. Boss doors first
 * check the matching ticket count and offer a purchase when none is held. The left and right
 * buttons page a scroll view in 960-unit steps through a SpringPanel.
 */
using UnityEngine;
using Demo.PaTa.Network;
using Demo.Common.View;
using Demo.Lib;
using Demo.PaTa.Model;
using System.Collections.Generic;
using Demo.Common.Model;

namespace Demo.PaTa.View
{
    public class StartPanel : MonoBehaviour
    {
        public GameObject ButtonStart;
        public GameObject ButtonClose;
        public GameObject ButtonLeft;
        public GameObject ButtonRight;
        public GameObject ButtonRule;
        public GameObject scrollview;
        public GameObject[] ButtonBossEnter;

        void Start()
        {
            RequestSender.Instance.Send_GET_USER_INFO_REQUEST();
            RequestSender.Instance.Send_GET_PATA_CONFIG_ARRAY_REQUEST();

            UIEventListener.Get(ButtonStart).onClick = onStart;
            UIEventListener.Get(ButtonClose).onClick = onGetOut;
            UIEventListener.Get(ButtonLeft).onClick = onLeft;
            UIEventListener.Get(ButtonRight).onClick = onRight;
            UIEventListener.Get(ButtonRule).onClick = onRule;

            for (int i=0;i<ButtonBossEnter.Length;i++)
            {
                GameObjectData.Get(ButtonBossEnter[i]).SetValue(i);
                UIEventListener.Get(ButtonBossEnter[i]).onClick = onBossEnter;
            }

            SoundPaTa.PlayMainBGM();
        }

        /// <summary>
        /// Maps boss levels 15 to 20 to the item id of the ticket each one needs; onBossEnter looks
        /// up its level here.
        /// </summary>
        Dictionary<int, int> needItemMap = new Dictionary<int, int>()
        {
            {15,56},
            {16,57},
            {17,58},
            {18,59},
            {19,61},
            {20,62}
        };


        //点击可以打开BOSS挑战门
        private void onBossEnter(GameObject go)
        {
            SoundPaTa.PlayBegin();
            int index =(int)GameObjectData.Get(go).GetValue();
            // Door index i means level 15 + i, so only indices 0 to 5 have a ticket entry in
            // needItemMap.
            int level = 15 + index;

            // A count of zero or less leads to the purchase prompt, which calls Window_Mall.OnBuy
            // with the ticket's GoodsId and quantity 1. Otherwise the player is asked to confirm
            // spending one ticket.
            if (UserItems.GetCountById(needItemMap[level]) <= 0)
            {
                int id = needItemMap[level];
                int needGoodsId = Items.getItemById(id).GoodsId;
                MessageBox.Show(
                       string.Empty,
                       string.Format("您当前拥有的挑战券不足，是否前往购买？"),
                       3,
                       "放弃",
                       null,
                       null,
                       "购买",
                       delegate(GameObject aaa)
                       {
                           Window_Mall.OnBuy(needGoodsId,1);
                       },
                       null,
                       string.Empty,
                       0,
						1
                   );
            }
            else
            {
                MessageBox.Show(
                        string.Empty,
                        string.Format("确定要消耗一个[FFEE00FF]{0}[-]进行挑战吗？", Items.getItemNameById(needItemMap[level])),
                        3,
                        "放弃",
                        null,
                        null,
                        "挑战",
                        delegate(GameObject aaa)
                        {

                            // The level is recorded only after confirmation; cancelling leaves
                            // PaTaGameModel unchanged.
                            RequestSender.Instance.Send_START_PATA_REQUEST(level);
                            PaTaGameModel.Instance.SetCurrLevel(level);
                        },
                        null,
                        string.Empty,
                        0,
						1
                    );
            }

        }

        //从1层进入游戏
        private void onStart(GameObject go)
        {
            int level = 1;
            RequestSender.Instance.Send_START_PATA_REQUEST(level);
            PaTaGameModel.Instance.SetCurrLevel(level);
        }

        //退出按钮
        private void onGetOut(GameObject go)
        {
            MessageBox.Show(
                string.Empty,
                "确定要退出挑战吗?",
                3,
                "取消",
                null,
                null,
                "退出",
                delegate(GameObject aaa)
                {
                    RequestSender.Instance.Send_LEAVE_GAME_TABLE_REQUEST();
                },
                null,
                string.Empty,
                0,
				1
            );
        }

        /// <summary>
        /// Each press moves the target 960 to the right: from 0 it can reach 960 and then 1920,
        /// where curr &gt;= 1870 blocks further moves. The enabled check skips clicks while the
        /// SpringPanel is still moving, so a step never starts from an unfinished position.
        /// </summary>
        private void onLeft(GameObject go)
        {
            float delt = 960;
            float curr = scrollview.transform.localPosition.x;
            //边界检查
            if (curr >= delt * 2-50) return;
            if (scrollview.GetComponent<SpringPanel>().enabled) return;

            float target = curr + delt;

            scrollview.GetComponent<SpringPanel>().target = new Vector3(target, 0, 0);
            scrollview.GetComponent<SpringPanel>().enabled = true;

        }

        /// <summary>
        /// Mirrors onLeft with steps of -960 and stops once curr &lt;= -1870, so together the two
        /// buttons span -1920 to 1920.
        /// </summary>
        private void onRight(GameObject go)
        {
            float delt = -960;
            float curr = scrollview.transform.localPosition.x;
            //边界检查
            if (curr <= delt * 2+50) return;
            if (scrollview.GetComponent<SpringPanel>().enabled) return;

            float target = curr + delt;

            scrollview.GetComponent<SpringPanel>().target = new Vector3(target, 0, 0);
            scrollview.GetComponent<SpringPanel>().enabled = true;

        }

        private void onRule(GameObject go)
        {
            Director.Instance.panelRule.SetActive(true);
        }

    }
}
