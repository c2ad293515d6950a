/*
 * One player's seat on the table. It shows the owner's winnings, nickname and VIP level, briefly
 * shows gold and diamond gains and the skill in use, and gives the corner where that player's
 * coins land. SetOwner must be called before the update and coin methods, which read _owner
 * without a check. GetOwnerId is the only method that handles an empty seat.
 */
using UnityEngine;
using Demo.LongGong.Model;
using Demo.Common.Model;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.LongGong.View
{
    public class UserSite : MonoBehaviour
    {
        public Vector3 scorePanelPos;
        public UILabel labelGold;
        public UILabel labelDiamond;
        public UILabel labelNick;
        public WidgetVip vip;
        public UILabel labelGainGold;
        public UILabel labelGainDiamond;

        public GameObject UsingSkill;

        private User _owner;

        private static List<Vector3> coinPosList = new List<Vector3> {
                                                new Vector3(1650, 40, 0), 
                                                new Vector3(1650, 1040, 0), 
                                                new Vector3(50, 1040, 0), 
                                                new Vector3(50, 40, 0) };

        public void SetOwner(User owner)
        {
            _owner = owner;
        }

        

        public uint GetOwnerId()
        {
            if (_owner != null)
            {
                return _owner.Id;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Overwrites the owner's totals and then redraws every label.
        /// </summary>
        public void updateUserGold(long gold, long zuanshi)
        {
            _owner.Gold = gold;
            _owner.Diamond = zuanshi;
            UpdateUserInfo();
        }

        public void UpdateUserInfo()
        {
            // Shows only what was won here: the total minus what the player had outside, floored
            // at 0. The comparison stays in long, so large values keep full precision.
            long gold = System.Math.Max(0L, (_owner.Gold - _owner.OutsideCoin));
            // For example, Gold 150000 with OutsideCoin 100000 shows 50000, and Gold 80000 shows
            // 0.
            labelGold.text = gold.ToString();

            long diamond = System.Math.Max(0L, (_owner.Diamond - _owner.OutsideDiamond));
            labelDiamond.text = diamond.ToString();
            labelNick.text = _owner.NickName;
            vip.setVipLv(_owner.VipLevel);
        }

        public void showGainGold(long num = 0)
        {
            // Zero or negative amounts and a missing label show nothing. Otherwise the amount
            // stays visible for 2 s.
            if (num > 0)
            {
                if (labelGainGold == null)
                {
                    return;
                }
                labelGainGold.text = num.ToString();
                labelGainGold.gameObject.SetActive(true);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                {
                    labelGainGold.gameObject.SetActive(false);
                }), 2f);
            }
        }

        public void showGainDiamond(long num = 0)
        {
            // Follows the same rules as showGainGold, for the diamond label.
            if (num > 0)
            {
                if (labelGainDiamond == null)
                {
                    return;
                }
                labelGainDiamond.text = num.ToString();
                labelGainDiamond.gameObject.SetActive(true);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                {
                    labelGainDiamond.gameObject.SetActive(false);
                }), 2f);
            }
        }

        public void ShowUsingSkill(int itemId)
        {
            // Ids 1 to 4 pick the sprite. Any other id keeps the previous sprite, but the marker
            // is still shown for 3 s.
            if (itemId == 1)
            {
                UsingSkill.GetComponent<UISprite>().spriteName = "hongyingqiang";
            }
            else if (itemId == 2)
            {
                UsingSkill.GetComponent<UISprite>().spriteName = "qianhunquan";
            }
            else if (itemId == 3)
            {
                UsingSkill.GetComponent<UISprite>().spriteName = "ta";
            }
            else if (itemId == 4)
            {
                UsingSkill.GetComponent<UISprite>().spriteName = "jineng-jingubang";
            }

            UsingSkill.SetActive(true);

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
            {
                UsingSkill.SetActive(false);
            }), 3f);
        }

        public Vector3 GetCoinPosition()
        {
            // Pit picks one of the four corners, so it must be 0 to 3. For example, pit 2 gives
            // (50, 1040).
            return coinPosList[_owner.Pit];
        }
    }
}
