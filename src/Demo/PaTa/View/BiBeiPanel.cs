/*
 * Runs a dice bet on the current award: the player picks one of three bets, the panel sends the
 * choice, and SetResult later shows the dice and applies the returned multiplier to the award.
 * init resets the panel and, when it is active, shakes the dice cup before enabling the bet
 * buttons. The award is read from and written back to PaTaGameModel, so after a win the BiBei
 * button restarts the round with the multiplied amount. Buttons go through stages: bet buttons
 * during a round, then get and BiBei buttons after a win.
 */
using UnityEngine;
using Demo.PaTa.Network;
using Demo.PaTa.Model;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Spine.Unity;

namespace Demo.PaTa.View
{
    public class BiBeiPanel : MonoBehaviour
    {

        public GameObject spriteXiao;
        public GameObject spriteHe;
        public GameObject spriteDa;

        public GameObject buttonDa;
        public GameObject buttonHe;
        public GameObject buttonXiao;
        public GameObject buttonGet;
        public GameObject buttonBiBei;

        public GameObject spineShaiZhong;
        public GameObject YaZhuButtons;
        public GameObject Award;

        public UISprite spriteItem;
        public UILabel labelNum;
        public UILabel labelTips;

        public UISprite spriteShaiZi1;
        public UISprite spriteShaiZi2;
        /// <summary>
        /// Assigned in Start and reached from AwardPanel's flight callback.
        /// </summary>
        public static BiBeiPanel Instance;

        void Start()
        {
            Instance = gameObject.GetComponent<BiBeiPanel>();
            UIEventListener.Get(buttonDa).onClick = onDa;
            UIEventListener.Get(buttonHe).onClick = onHe;
            UIEventListener.Get(buttonXiao).onClick = onXiao;
            UIEventListener.Get(buttonGet).onClick = onGet;
            UIEventListener.Get(buttonBiBei).onClick = onBiBei;
        }



        /// <summary>
        /// A parameter default of new AwardItem() compiles only for a value type, so AwardItem is a
        /// struct and is passed by copy.
        /// </summary>
        public void init(AwardItem itemInfo=new AwardItem())
        {
            Award.transform.Find("bg").GetComponent<UISprite>().alpha = 0;
         
            // y = 345 is the raised position; SetResult later slides the award down to 0 and
            // onBiBei checks that height.
            Award.transform.localPosition = new Vector3(0, 345, 0);
            labelTips.text = string.Empty;
            HideButton();
            SetAwardItem(itemInfo);
            spriteShaiZi1.spriteName = "1";
            spriteShaiZi2.spriteName = "1";
            spineShaiZhong.SetActive(true);
            stopYaZhu();
            HideYaZhuState();
            // When the panel is inactive the cup does not shake and the bet buttons stay hidden,
            // because only the delayed resetYaZhu shows them again.
            if (gameObject.activeSelf)
            {
                SoundPaTa.PlayYaoShaiZi();
                SkeletonAnimation anim = spineShaiZhong.GetComponent<SkeletonAnimation>();
                anim.state.SetAnimation(1, "yaosahzi", false);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    SkeletonAnimation anim1 = spineShaiZhong.GetComponent<SkeletonAnimation>();
                    anim1.state.SetAnimation(1, "jingzhi", false);
                    resetYaZhu();

                }), 1f);
            }
        }

        /// <summary>
        /// Each bet shows its marker, sends its code (3, 2 or 1 here) and hides the bet buttons, so
        /// one bet is placed per round.
        /// </summary>
        private void onDa(GameObject go)
        {
            spriteDa.SetActive(true);
            RequestSender.Instance.Send_BIBEI_REQUEST(3);
            stopYaZhu();
        }

        private void onHe(GameObject go)
        {
            spriteHe.SetActive(true);
            RequestSender.Instance.Send_BIBEI_REQUEST(2);
            stopYaZhu();
        }

        private void onXiao(GameObject go)
        {
            spriteXiao.SetActive(true);
            RequestSender.Instance.Send_BIBEI_REQUEST(1);
            stopYaZhu();
        }
        private void onBiBei(GameObject go)
        {
            // Below y = 10 means SetResult has lowered the award to 0; it is first slid back up
            // and faded out, and init runs after a delay of 2, once that tween is done.
            if (Award.transform.localPosition.y < 10f)
            {
                TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 1, 0, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                TweenUtil.TweenMove(Award, new Vector3(0, 0, 0), new Vector3(0, 345, 0), 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                labelTips.text = string.Empty;
                 GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
               {
                   init(PaTaGameModel.Instance.GetCurrAward());
               }), 2f);
            }
            else
            {
                init(PaTaGameModel.Instance.GetCurrAward());
            }
        }

        void HideButton()
        {
            buttonGet.SetActive(false);
            buttonBiBei.SetActive(false);
        }

        void ShowButton()
        {
            buttonGet.SetActive(true);
            buttonBiBei.SetActive(true);
        }

        public void SetAwardItem(AwardItem itemInfo)
        {
             
            spriteItem.spriteName = (Items.getItemById(itemInfo.itemId).ImgID).ToString();
            labelNum.text ="+"+ itemInfo.itemNum;
        }

        private void onGet(GameObject go)
        {
            RequestSender.Instance.Send_GET_AWARD_REQUEST();
            //飞出奖励，并回到之前奖励位置
            RewardMove.Show(spriteItem.gameObject, new Vector3(0, -500, 0), 1, 0,null
               );
               
           
            // The panel is hidden at once; the MenPanel animation is queued for later so it starts
            // after the reward has begun to fly.
            gameObject.SetActive(false);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
           {
               MenPanel.Instance.startAnimation();
           }), 1.5f);
        }


        public void SetResult(BetResponse result)
        {
          
            // From the call, steps fire at delays of 1 (open the cup and apply the multiplier), 2
            // (lower the award), 3 (count the number and show the message) and 6 (hide the panel
            // on a loss, or show the buttons on a win), while the separate task at 3.5 hides the
            // dice cup.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                spineShaiZhong.SetActive(true);
                SkeletonAnimation anim = spineShaiZhong.GetComponent<SkeletonAnimation>();
                anim.state.SetAnimation(1, "kaigai", false);
                spriteShaiZi1.spriteName = result.shaizi1.ToString();
                spriteShaiZi2.spriteName = result.shaizi2.ToString();

                AwardItem award = PaTaGameModel.Instance.GetCurrAward();
                int oldAwardNum = award.itemNum;
                // The multiplier replaces the amount: 50 with curMulti 2 becomes 100, and curMulti
                // 0 clears it to 0. Since award is a struct copy, SetCurrAward is needed to store
                // it in the model.
                award.itemNum = award.itemNum * result.curMulti;
                PaTaGameModel.Instance.SetCurrAward(award);

                if (result.curMulti>0)
                {
                    SoundPaTa.PlayYaZhong();
                }
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
               {
                     TweenUtil.TweenMove(Award, new Vector3(0, 345, 0), new Vector3(0, 0, 0), 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                     TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 0, 1, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                     GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                     {
                         //显示奖励
                         TweenUtil.TweenNumber(this.gameObject, oldAwardNum, award.itemNum, 1, 0, iTween.LoopType.none, iTween.EaseType.linear);
                         
                     // A zero multiplier ends the round: the panel closes and the MenPanel
                     // animation starts, with no get request sent from here.
                     if(result.curMulti==0){
                             labelTips.text = "[6BD6FFFF]猜错了，奖励没有了[-]";
                             GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                             {
                                 this.gameObject.SetActive(false);
                                 MenPanel.Instance.startAnimation();
                             }), 3f);
                    }else{
                             labelTips.text = "[FFFB80FF]猜对啦！奖励翻倍[-]";
                             GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                             {
                                 SetAwardItem(award);
                                 ShowButton();
                                 TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 1, 0, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                             }), 3f);
                         }
                     }), 1f);
                     
                }), 1f);

             
                
            }), 1f);

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                   {
                       spineShaiZhong.SetActive(false);
            }), 3.5f);
        }

        //数字更新
        void TweenNumberUpdate(object obj)
        {
            // The tween value arrives boxed as a float; Convert.ToInt32 rounds to the nearest
            // whole number, so 74.6 shows as +75.
            int num = System.Convert.ToInt32((float)obj);
            labelNum.text = "+"+ num.ToString();
        }

        void stopYaZhu()
        {
            YaZhuButtons.SetActive(false);
        }

        /// <summary>
        /// Also clears the previous bet's marker so a new round starts with none highlighted.
        /// </summary>
        void resetYaZhu()
        {
            YaZhuButtons.SetActive(true);
            HideYaZhuState();
        }

        void HideYaZhuState()
        {
            spriteDa.SetActive(false);
            spriteHe.SetActive(false);
            spriteXiao.SetActive(false);
        }
    }
}
