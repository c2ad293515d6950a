/*
 * Uses one missile of itemId per click and keeps the label equal to the player's stock of that
 * item. OnGUI polls UserItems and rewrites the label only when the count changes.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.LongGong.Network;

namespace Demo.LongGong.View
{
    public class DanTouButton : MonoBehaviour
    {
        public UILabel labelNum;
        public int itemId;
        private int lastNum = 0;

        void Start()
        {
            UIEventListener.Get(gameObject).onClick = onDanTou;
            labelNum.text = UserItems.GetCountById(itemId).ToString();
        }

        public void onDanTou(GameObject button)
        {
            RequestSender.Instance.Send_USE_DAODAN_REQUEST(itemId,1); 
        }

        void OnGUI()
        {
            int num = UserItems.GetCountById(itemId);
            if (num != lastNum)
            {
                labelNum.text = num.ToString();
                lastNum = num;
            }
        }
    }
}
