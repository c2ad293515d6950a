/*
 * Drives one activity-point treasure box widget. SetDataId looks up the box's config in TaskModel,
 * compares the daily or weekly activity total with the requirement, and sets one of three looks:
 * locked, claimable or claimed. It also builds the hover tooltip under the "Details" child with
 * one icon and count per reward item, and OnHover shows or hides that tooltip. The box id is kept
 * so the owning window can read it back when the box is clicked.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using System.Collections.Generic;

namespace Demo.Common.View
{
    public class Widget_TreasureBox : MonoBehaviour
    {
        public string cannotGetSprite = "";
        public GameObject spriteGeted;
        public GameObject spriteCanGet;
        public UILabel labelActivePoint;
        public int _boxId =0;

        void SetCanNotGet()
        {
            GetComponent<UISprite>().spriteName = cannotGetSprite;
            spriteCanGet.SetActive(false);
            spriteGeted.SetActive(false);
        }

        void SetCanGet()
        {
            spriteCanGet.SetActive(true);
            spriteGeted.SetActive(false);
        }

        void SetGeted()
        {
            spriteCanGet.SetActive(false);
            spriteGeted.SetActive(true);
        }

        /// <summary>
        /// The checks run in order, so being below the requirement means locked whatever alreadyGet
        /// says. For example, 40 of 60 points is locked, 60 of 60 unclaimed is claimable, and 60 of
        /// 60 with alreadyGet is claimed.
        /// </summary>
        void SetActivePointNum(int currActive, int totalActive, bool alreadyGet)
        {
            labelActivePoint.text = totalActive.ToString();
            if(currActive < totalActive)
            {
                SetCanNotGet();
                return;
            }
            if(!alreadyGet)
            {
                SetCanGet();
                return;
            }

            SetGeted();
        }

        void SetDetail(List<CommonItemNum> rewardList)
        {
            GameObject details = (GameObject)transform.Find("Details").gameObject;
            GameObject prefabIcon = (GameObject)transform.Find("Details/item").gameObject;

            // The background grows 90 per reward plus a 70 margin, so 3 rewards give a width of
            // 340.
            details.GetComponent<UISprite>().width = rewardList.Count * 90 + 70;
            for(int i = 0; i < rewardList.Count; ++i)
            {
                GameObject obj;
                // 第一个显示的不复制gameobject，否则设置父节点为details无效
                if(i > 0)
                {
                    obj = Instantiate(prefabIcon) as GameObject;
                    obj.transform.parent = details.transform;
                    obj.transform.localScale = Vector3.one;
                    // Each copy sits 90 further along, starting from x = 100, so the item at i = 1
                    // lands at x = 190.
                    obj.transform.localPosition = new Vector3(100 + i * 90, 55);
                }
                else
                {
                    obj = prefabIcon;
                }

                UISprite spriteIcon = obj.transform.Find("icon").GetComponent<UISprite>();
                ItemInfo item = Items.getItemById(rewardList[i].itemId);
                spriteIcon.spriteName = item.ImgID.ToString();

                UILabel labelNum = obj.transform.Find("num").GetComponent<UILabel>();
                labelNum.text = rewardList[i].itemNum.ToString();
            }
        }

        void OnHover(bool isOver)
        {
            GameObject details = (GameObject)transform.Find("Details").gameObject;
            details.SetActive(isOver);
        }

        public void SetDataId(int boxId)
        {
            _boxId = boxId;
            DailyTaskHuoyueConfig active = (DailyTaskHuoyueConfig)TaskModel.Instance.GetActiveConfigById(boxId);
            // A huoyueType of 1 compares against the daily total, and any other value uses the
            // weekly total.
            if (active.huoyueType == 1)
            {
                SetActivePointNum(TaskModel.Instance.CurrentDailyActive, active.requirNum, active.alreadyGet);
            }
            else
            {
                SetActivePointNum(TaskModel.Instance.CurrentWeeklyActive, active.requirNum, active.alreadyGet);
            }
            SetDetail(ArrayUtil.GetItemList(active.reward));
        }
        public int GetBoxId()
        {
            return _boxId;
        }
    }
}
