/*
 * Runs the reward screen shown after clearing a stage: it lays out one closed box per configured
 * award entry, lets the player open exactly one, then reveals every box and offers two buttons.
 * The chosen box index lives in lastSelectedBoxIndex, which clickBox sets, ShowSelectedItem and
 * ShowAllItem read, and onGet and onBiBei use to pick the box that flies away. The flow is init →
 * clickBox (sends the select request) → ShowSelectedItem → delayed ShowAllItem and ShowButtons →
 * onGet or onBiBei. Timed steps are queued on GlobalTaskQueue with delays, so their order comes
 * from the delay values rather than call order.
 */
using UnityEngine;
using Demo.Common.Model;

using Demo.Common.Network;
using Demo.Common.View;
using System.Collections.Generic;
using Demo.Lib;
using Demo.PaTa.Model;
using Demo.PaTa.Network;
using Spine.Unity;
using Del = System.Diagnostics.Debug;


namespace Demo.PaTa.View
{
    public class AwardPanel : MonoBehaviour
    {

        /// <summary>
        /// Assigned in Start, so it stays null until this panel has started at least once.
        /// </summary>
        public static AwardPanel Instance;

        public GameObject itemPrefab;
        public GameObject LabelDescription;
        public GameObject ButtonGet;
        public GameObject ButtonBiBei;
        public GameObject gongxitongguan;

        [HideInInspector]
        public List<GameObject> itemGOList = new List<GameObject>();
        /// <summary>
        /// -1 means no box chosen yet; clickBox uses it to accept only the first click, and init
        /// resets it for a new round.
        /// </summary>
        int lastSelectedBoxIndex = -1;


        // Use this for initialization
        void Start()
        {
            Instance = gameObject.GetComponent<AwardPanel>();

            // Both buttons stay hidden until ShowButtons runs after a box has been opened, which
            // keeps lastSelectedBoxIndex valid when these handlers index itemGOList.
            UIEventListener.Get(ButtonGet).onClick = onGet;
            UIEventListener.Get(ButtonBiBei).onClick = onBiBei;
            
            //播放恭喜通关特效
            SkeletonAnimation anim = gongxitongguan.GetComponent<SkeletonAnimation>();
            anim.state.SetAnimation(1, "animation", false);

            init();
        }

        void OnEnable()
        {
            SoundPaTa.PlayGongXiTongGuan();
            // Each link is checked because the spine object, its component or its animation state
            // may not exist yet when the panel is enabled; Start replays the same animation once
            // they do.
            if (gongxitongguan && gongxitongguan.GetComponent<SkeletonAnimation>() && gongxitongguan.GetComponent<SkeletonAnimation>().state != null)
            {
                //播放恭喜通关特效
                SkeletonAnimation anim = gongxitongguan.GetComponent<SkeletonAnimation>();
                anim.state.SetAnimation(1, "animation", false);
            }
        }
        public void init()
        {
            ShowBaoXiang();
            ButtonBiBei.SetActive(false);
            ButtonGet.SetActive(false);
            // Clearing the selection last makes the freshly built boxes clickable again.
            lastSelectedBoxIndex = -1;
        }

        void onGet(GameObject go)
        {
            
            //飞出奖励，并回到之前奖励位置
            GameObject box = itemGOList[lastSelectedBoxIndex];
            // Only the opened reward icon stays visible, so the object that flies off shows just
            // the reward.
            box.transform.Find("SpriteBox").gameObject.SetActive(false);
            box.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
            box.transform.Find("SpriteGuang").gameObject.SetActive(false);

            // The flight callback starts the MenPanel animation once the reward has left the
            // screen.
            RewardMove.Show(box, new Vector3(0, -500, 0), 1, 0, () =>
             {
                 MenPanel.Instance.startAnimation();
             });

            SkeletonAnimation anim = gongxitongguan.GetComponent<SkeletonAnimation>();
            anim.state.SetAnimation(1, "jingzhi", false);
            // The panel is switched off after a short delay, not at once, so the flight and the
            // animation switch are already under way.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                gameObject.SetActive(false);
            }), 0.1f);
            // Unlike onBiBei, only this path sends the get-award request from this panel.
            RequestSender.Instance.Send_GET_AWARD_REQUEST();
        }




        private void onBiBei(GameObject go)
        {
            //飞出奖励，并回到之前奖励位置
            GameObject box = itemGOList[lastSelectedBoxIndex];
            box.transform.Find("SpriteBox").gameObject.SetActive(false);
            box.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
            box.transform.Find("SpriteGuang").gameObject.SetActive(false);

            // Same flight as onGet but upward to y = 555 - 200 = 355; on arrival the BiBei panel
            // is activated and initialised with the current award.
            RewardMove.Show(box, new Vector3(0,  555-200, 0), 1, 0, () =>
            {
                Director.Instance.panelBiBei.SetActive(true);
                BiBeiPanel.Instance.init(PaTaGameModel.Instance.GetCurrAward());
                
            });
            SkeletonAnimation anim = gongxitongguan.GetComponent<SkeletonAnimation>();
            anim.state.SetAnimation(1, "jingzhi", false);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                gameObject.SetActive(false);
            }), 0.1f);
        }



        void ShowButtons()
        {
            ButtonBiBei.SetActive(true);
            ButtonGet.SetActive(true);
        }

        //显示宝箱，随机奖励，当前奖励
        void ShowBaoXiang()
        {
            // The list comes from config with argument 0, and one box is built per entry; an empty
            // list leaves no boxes.
            List<CommonItemNum> list = PaTaConfigModel.Instance.GetAwardItemList(0);
            //先移除itemGOList里的object
            for (int i = 0; i < itemGOList.Count; ++i)
            {
                // Old clones are destroyed first so a repeated init does not stack boxes.
                Destroy(itemGOList[i]);
            }
            itemGOList.Clear();

            for (int i = 0; i < list.Count; ++i)
            {
                GameObject go = Instantiate(itemPrefab);
                // Clones share the template's parent, which holds the UIGrid that lays them out.
                go.transform.parent = itemPrefab.transform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                go.transform.Find("icon").gameObject.SetActive(false);
                go.transform.Find("SpriteBox").gameObject.SetActive(true);
                go.transform.Find("SpineKaiXiangZi").gameObject.SetActive(false);
                go.transform.Find("SpriteGuang").gameObject.SetActive(false);

                // The box sprite carries its own index so clickBox can map a click back to
                // itemGOList.
                GameObjectData.Get(go.transform.Find("SpriteBox").gameObject).SetValue(i);

                UIEventListener.Get(go.transform.Find("SpriteBox").gameObject).onClick =
                    new UIEventListener.VoidDelegate(clickBox);

                itemGOList.Add(go);
            }
            // The template is hidden only after cloning, so each clone is explicitly activated
            // above.
            itemPrefab.SetActive(false);

            // Unity's Destroy takes effect at the end of the frame, so the grid is repositioned
            // after a short delay once the old clones are gone.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                itemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            }), 0.1f);
            
        }

        void clickBox(GameObject box)
        {
            //只能选择一次盒子，-1表示尚未选择
            if (lastSelectedBoxIndex == -1)
            {
                // The stored value is the loop index set in ShowBaoXiang.
                lastSelectedBoxIndex = (int)GameObjectData.Get(box).GetValue();
                RequestSender.Instance.Send_SELECT_AWARD_REQUEST();
            }
        }

        public void ShowSelectedItem()
        {
            AwardItem awardItem = PaTaGameModel.Instance.GetCurrAward();

            // Relies on clickBox having set lastSelectedBoxIndex before this is called.
            GameObject box = itemGOList[lastSelectedBoxIndex];

            // The icon, name, count and glow appear at delay 1.3, after the opening animation
            // started below has had time to play.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                box.transform.Find("icon").gameObject.SetActive(true);
                UISprite itemIcon = box.transform.Find("icon").GetComponent<UISprite>();
                ItemInfo itemInfo=Items.getItemById(awardItem.itemId);
                itemIcon.spriteName =(itemInfo.ImgID.ToString());
                box.transform.Find("icon/name").GetComponent<UILabel>().text = Items.getItemById(awardItem.itemId).Name;
                box.transform.Find("icon/num").GetComponent<UILabel>().text = "x" + awardItem.itemNum;
    
                box.transform.Find("SpriteGuang").gameObject.SetActive(true);
            }), 1.3f);

            SoundPaTa.PlayOpenBox();
            box.transform.Find("SpriteBox").gameObject.SetActive(false);
            box.transform.Find("SpineKaiXiangZi").gameObject.SetActive(true);
            SkeletonAnimation anim = box.transform.Find("SpineKaiXiangZi").GetComponent<SkeletonAnimation>();
            anim.state.SetAnimation(1, "animation", false);

            // Delays 2 and 2.5 reveal the other boxes first, then the two buttons.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(ShowAllItem), 2);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(ShowButtons), 2.5f);

        }

        void ShowAllItem(){
            List<CommonItemNum> list = PaTaConfigModel.Instance.GetAwardItemList(0);
            AwardItem awardItem = PaTaGameModel.Instance.GetCurrAward();

            int index = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                // The loop keeps the last matching entry; if nothing matches, index stays 0 and
                // the first entry is removed.
                if (list[i].itemId==awardItem.itemId&&list[i].itemNum==awardItem.itemNum) {
                    index = i;
                }
            }
            // Taking the won entry out leaves the rewards for the boxes that were not picked.
            list.RemoveAt(index);

            int BoxIndex = 0;
            int listIndex = 0;
            // 遍历所有盒子,1.已经选中的 2.未选中的 3未选中的且和当前奖励重复的
            foreach (GameObject item in itemGOList)
            {
                item.transform.Find("icon").gameObject.SetActive(true);
                item.transform.Find("SpriteBox").gameObject.SetActive(false);
               
                //已经选中的
                if(BoxIndex== lastSelectedBoxIndex)
                {
                    BoxIndex++;
                    continue;
                }
                //未选中的
                if (list.Count - listIndex > itemGOList.Count - BoxIndex - (lastSelectedBoxIndex > BoxIndex ? 1 : 0)
                    && list[listIndex].itemId == awardItem.itemId && list[listIndex].itemNum == awardItem.itemNum)
                {
                    listIndex++;
                }

                UISprite itemIcon = item.transform.Find("icon").GetComponent<UISprite>();
                CommonItemNum commonItemNum = list[listIndex];
                ItemInfo itemInfo = Items.getItemById(commonItemNum.itemId);
                itemIcon.spriteName = (itemInfo.ImgID.ToString());
                item.transform.Find("icon/name").GetComponent<UILabel>().text = Items.getItemById(list[listIndex].itemId).Name;
                item.transform.Find("icon/num").GetComponent<UILabel>().text = "x" + list[listIndex].itemNum;
                listIndex++;
                BoxIndex++;
            }
        }
    }
}
