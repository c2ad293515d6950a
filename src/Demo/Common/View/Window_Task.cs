/*
 * Opens and fills the daily-task window. The static show loads the panel once into the static
 * instance, parents it under the UI root, and gives both the window and the task-list panel a
 * fresh depth. Every show call then runs setContent, which destroys earlier rows, clones one row
 * per task from prefabTaskItem, hides the template, and fills the five treasure boxes and the
 * progress bar. Start writes the VIP multiplier tip and wires the close and box buttons. Closing
 * clears instance before the object is destroyed, so the next show builds a new window.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using System;
using Demo.Common.Network;
using System.Collections.Generic;

namespace Demo.Common.View
{
    public class Window_Task : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject prefabTaskItem;
        public GameObject[] TreasureBox;
        public UILabel labelTips;
        public UISprite spriteProgressDailyActivePoint;
        public UILabel labelDailyActivePointNum;
        public UILabel labelWeeklyActivePointNum;

        List<GameObject> cloneGameObject = new List<GameObject>();
        
        void Start()
        {
            List<int> a;
            // This is a multiplier table indexed by VIP level, from 0 to 10. For example, level 3
            // reads a[3] = 2. Levels below 7 also get the hint to upgrade, while higher levels get
            // the plain message.
            List<int> aaa = new List<int>();
            aaa.Add(1);
            aaa.Add(2);
            aaa.Add(2);
            aaa.Add(2);
            aaa.Add(3);
            aaa.Add(3);
            aaa.Add(3);
            aaa.Add(5);
            aaa.Add(5);
            aaa.Add(5);
            aaa.Add(5);
            a = aaa;
            if (UserInfo.Role.viplv < 7)
            {                
                labelTips.text = "[B6EDF2FF]您当前可获得[-][F6D23DFF]" + a[UserInfo.Role.viplv] + "[-][B6EDF2FF]倍基础奖励，提升贵族等级最高可获得5倍奖励！[-]";
            }
            else
            {
                labelTips.text = "[B6EDF2FF]太棒啦！您当前可获得[F6D23DFF]" + a[UserInfo.Role.viplv] + "[-]倍基础奖励！[-]";
            }
            UIEventListener.Get(buttonClose).onClick = this.OnClose;
            for(int i = 0; i < TreasureBox.Length; i++)
            {
                UIEventListener.Get(TreasureBox[i]).onClick = OnGetBox;
            }
        }

        /// <summary>
        /// Returns the component on the open window, or null when no window is open.
        /// </summary>
        public static Window_Task GetOne()
        {
            if(instance != null)
            {
                return instance.GetComponent<Window_Task>();
            }
            return null;
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public static void show()
        {
            if(instance == null)
            {
                UnityEngine.Object obj = ResManager.getOne().Load(ResKey.Common_Window_DailyTaskPanel, string.Empty);
                GameObject tmp = obj as GameObject;

                instance = GameObject.Instantiate<GameObject>(tmp);
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
                // The task rows sit two levels above the template in their own UIPanel, which
                // needs its own depth and sort order to draw in step with the window.
                GetOne().prefabTaskItem.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                GetOne().prefabTaskItem.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
            }
            GetOne().setContent();
        }
        /// <summary>
        /// This static close is used by task rows. It destroys the open window through the instance
        /// method and clears instance in either case.
        /// </summary>
        public static void OnClose()
        {
            if (instance != null)
            {
                GetOne().OnClose(null);
            }
            instance = null;
        }

        // 设置面板状态
        void setContent()
        {
            // Rows made by an earlier call are destroyed first, so repeated show calls do not
            // stack duplicate rows.
            for(int i=0;i<GetOne().cloneGameObject.Count;i++)
            {
                Destroy(GetOne().cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            // 填充任务数据
            for (int i=0;i<TaskModel.Instance.GetTaskConfigListCount();i++)
            {
                // 复制panel
                GameObject obj = Instantiate(prefabTaskItem) as GameObject;
                obj.transform.parent = prefabTaskItem.transform.parent;
                // Clones start far off-screen, and the grid repositioned below moves them into
                // place.
                obj.transform.localPosition = new Vector3(4000, 2000);
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;

                obj.SetActive(true);
                cloneGameObject.Add(obj);

                // 解析数据
                int taskId = TaskModel.Instance.GetTaskIdByIndex(i);
                Window_TaskItem taskItem = obj.GetComponent<Window_TaskItem>();
                taskItem.SetData(taskId);
                
            }
            // The template is hidden after cloning, and repositionNow asks the grid to lay out the
            // new rows.
            prefabTaskItem.SetActive(false);
            prefabTaskItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // 填充进度数据
            for (int i=0;i<5;i++)
            {
                int boxId = TaskModel.Instance.GetActiveIdByIndex(i);
                TreasureBox[i].GetComponent<Widget_TreasureBox>().SetDataId(boxId);

            }

            // The progress ratio is scaled to a 980-pixel bar and capped there. For example, 0.5
            // gives 490 and 1.2 gives 980.
            spriteProgressDailyActivePoint.width = Mathf.Min(980,Convert.ToInt32((float)TaskModel.Instance.GetDailyActiveProgress() * 980));

            labelDailyActivePointNum.text = TaskModel.Instance.GetDailyActiveNum().ToString();
            labelWeeklyActivePointNum.text = TaskModel.Instance.GetWeeklyActiveNum().ToString();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void OnClose(GameObject button)
        {
            // Clearing instance lets the next show build a new window.
            instance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// 领取宝盒
        /// </summary>
        public void OnGetBox(GameObject box)
        {
            // Whether a box can be claimed is checked locally first. If it cannot, only an error
            // is logged and no request is sent.
            int boxId = box.GetComponent<Widget_TreasureBox>().GetBoxId();
            if(TaskModel.Instance.boxCanReward(boxId))
            {
                // 获取宝箱奖励
                PackSender.Send_CMD_DAILYTASK_HUOYUE_GETREWARD_REQ(TaskModel.Instance.GetBoxActiveType(boxId), boxId);
            }
            else
            {
                UnityEngine.Debug.LogError(" 不能领奖 ");
            }
        }
    }
}
