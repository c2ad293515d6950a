/*
 * Drives the door-choice screen. Each door button stores its index, and a click records it in
 * currentSelectedMen and sends a door-select request. The result methods later read that index:
 * startAnimation drops the CanMove container in and hides the Spine doors, then endAnimation plays
 * the chosen door's Spine animation, hides the other doors and removes CanMove after 1.5 seconds.
 * ShowTips compares a level with PaTaGameModel's current level and shows a fall or rise message
 * for 2 seconds. Instance is a static handle set in Start.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Demo.PaTa.Network;
using Demo.PaTa.Model;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.PaTa.View
{
    public class MenPanel : MonoBehaviour
    {
        public GameObject[] menArray;
        public GameObject[] SpineMenArray;
        public static MenPanel Instance;


        [HideInInspector]
        public int currentSelectedMen;

        public GameObject buttonGetOut;
        public GameObject CanMove;
        public GameObject UpDownTips;

        /// <summary>
        /// Re-enables every Spine door together with the static door at the same index, so menArray
        /// must be at least as long as SpineMenArray.
        /// </summary>
        public void init()
        {
            
            for(int i=0;i<SpineMenArray.Length;i++)
            {
                SpineMenArray[i].SetActive(true);
                menArray[i].SetActive(true);
            }
        }
        
        void Start()
        {
            UIEventListener.Get(buttonGetOut).onClick = onGetOut;

            Instance = this.gameObject.GetComponent<MenPanel>();

            for (int i = 0; i < menArray.Length; i++)
            {
                // The index stored here is what onMen reads back, so the array order defines door
                // numbering.
                GameObjectData.Get(menArray[i]).SetValue(i);
                UIEventListener.Get(menArray[i]).onClick = onMen;
            }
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
                    Director.Instance.StopGame();
                    Director.Instance.showStart();
                },
                null,
                string.Empty,
                0,
                1
            );
        }



        //每扇门
        private void onMen(GameObject go)
        {
            // A click is ignored while GlobalTaskQueue.canClick(5000) returns false. In that case
            // no request is sent and currentSelectedMen keeps its old value.
            if(!GlobalTaskQueue.canClick(5000))
            {
                return;
            }

            currentSelectedMen=(int)GameObjectData.Get(go).GetValue();
            RequestSender.Instance.Send_SELECT_DOOR_REQUST();
        }




        public void startAnimation()
        {
            this.gameObject.SetActive(true);

            CanMove.SetActive(true);
            for (int i = 0; i < SpineMenArray.Length; i++)
            {
                SpineMenArray[i].SetActive(false);
            }

            // Moves CanMove from y=1000 to its rest position over 1 second with a bounce, while
            // all Spine doors stay hidden.
            TweenUtil.TweenMove(
                CanMove,
                new Vector3(0, 1000, 0),
                new Vector3(0, 0, 0),
                1f, 0f, UITweener.Style.Once, UITweener.Method.BounceIn);

        }
        /// <summary>
        /// Relies on currentSelectedMen having been set by onMen. isGao picks the animation "gao"
        /// when true and "di" otherwise, and it is played once on track 1 without looping.
        /// </summary>
        public void endAnimation(bool isGao=false)
        {
            SoundPaTa.PlayChuanSong();
            string type = isGao ? "gao" : "di";
            SpineMenArray[currentSelectedMen].SetActive(true);
            
            menArray[currentSelectedMen].SetActive(false);

            SpineMenArray[currentSelectedMen].GetComponent<SkeletonAnimation>().state.SetAnimation(1, type, false);

            for (int i = 0; i < SpineMenArray.Length; i++)
            {
                if (i != currentSelectedMen)
                {
                    SpineMenArray[i].SetActive(false);
                }
            }

            // The 1.5-second delay on GlobalTaskQueue lets the chosen door's animation play before
            // the container disappears.
            GlobalTaskQueue.AddTask(delegate()
            {
                CanMove.SetActive(false);
            },
            1.5f);

        }

        //飞上去或者跌下来的提示
        public void ShowTips(int level)
        {
            UpDownTips.SetActive(true);


            // A level equal to the current one falls into the else branch and is shown as a rise.
            // Example: with current level 7, level 5 shows the fall text and the down icon; level
            // 9 shows the rise text, the up icon and plays the move-up sound.
            if (level < PaTaGameModel.Instance.GetCurrLevel())
            {
                UpDownTips.transform.Find("Label").GetComponent<UILabel>().text = string.Format("运气好像不太好，掉到了第{0}层",level);

                UpDownTips.transform.Find("TipsUp").gameObject.SetActive(false);
                UpDownTips.transform.Find("TipsDown").gameObject.SetActive(true);
            }
            else
            {
                SoundPaTa.PlayMoveUp();
                UpDownTips.transform.Find("Label").GetComponent<UILabel>().text = string.Format("真是太厉害了，上升到第{0}层",level);

                UpDownTips.transform.Find("TipsUp").gameObject.SetActive(true);
                UpDownTips.transform.Find("TipsDown").gameObject.SetActive(false);
            }

            GlobalTaskQueue.AddTask(delegate()
            {
                UpDownTips.SetActive(false);
            },
            2f);

        }

    }
}
