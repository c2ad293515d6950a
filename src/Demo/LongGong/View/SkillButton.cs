/*
 * Skill purchase button with a shared 6 s cooldown. A click during cooldown does nothing.
 * Otherwise, too little gold opens the mall and enough gold sends the skill request and arms the
 * shared counter. Update turns that counter into a cooldown, drains it with Time.deltaTime and
 * shows what is left in the fill of spriteCD.
 */
using UnityEngine;
using Demo.LongGong.View;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.LongGong.Network;
using Demo.LongGong.Model;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.LongGong.View
{
    public class SkillButton : MonoBehaviour
    {
        public UILabel labelPrice;
        public UISprite spriteCD;

        public GameObject cdEnd;

        private float residueTime = 0;
        public int itemId;
        private static int maxskill = 4;

        private float CDTime = 6.0f;

        public static List<Vector3> posList = new List<Vector3> { new Vector3(720, 200), 
                                                                    new Vector3(880, 200), 
                                                                    new Vector3(1040, 200), 
                                                                    new Vector3(1200, 200) };

        /// <summary>
        /// Indexed by itemId - 1, so skill 1 costs 100000 gold and skill 4 costs 1000000.
        /// </summary>
        private static List<long> priceList = new List<long> { 100000, 250000, 500000, 1000000 };

        public static SkillButton GetById(int itemId)
        {
            return SitePanel.GetOne().skillButton[itemId].GetComponent<SkillButton>();
        }

        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = onSkill;
            spriteCD.fillAmount = 0;
            cdEnd.SetActive(false);
        }

        public void onSkill(GameObject button)
        {
            if (residueTime <= 0)
            {
                if (User.Role.Gold < priceList[itemId - 1])
                {
                    Demo.Common.View.Window_Mall.show(0);
                }
                else
                {
                    tmp_num = maxskill;
                    RequestSender.Instance.Send_USE_SKILL_REQUEST(itemId, 1);
                }
            }
        }

        /// <summary>
        /// Static, so one click reaches every button. Each Update takes one count, so with four
        /// buttons all of them start their cooldown in the next frame.
        /// </summary>
        static int tmp_num = 0;
        void Update()
        {
            if (tmp_num > 0)
            {
                residueTime = CDTime;

                tmp_num--;
            }
            if (residueTime >= 0)
            {
                residueTime -= Time.deltaTime;
                spriteCD.fillAmount = residueTime / CDTime;
                // In the last 0.1 s the end marker is shown, and it is hidden again 2 s later.
                if (residueTime <= 0.1f)
                {
                    cdEnd.SetActive(true);

                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                    {
                        cdEnd.SetActive(false);
                    }), 2f);
                }
            }
        }
    }
}
