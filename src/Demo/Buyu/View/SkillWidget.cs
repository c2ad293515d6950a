using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Item button in the fishing room: shows how many of the item are in the bag, a tap uses one.
    /// Lock (96) and frenzy (103/104) send 227, tapping lock again unlocks (223); freeze (97) sends
    /// 230; bomb (95) sends 233; summon (98) sends 236; warhead (94, 99-102) is made ready first
    /// (244), then a tap on a fish fires it (MousePos sends 247). For other items (such as the
    /// mecha beast horn) the button's panel sends the request itself, then calls OnUse.
    /// </summary>
    public class SkillWidget : MonoBehaviour
    {
        public int itemId;
        public UILabel labelNum;

        private int num = 0;
        private int frame = 0;

        /// <summary>
        /// Warhead type of a warhead item (dantouType of 244/247, User.readyDanTouType): the item
        /// ID itself, since 0 means no warhead ready (MousePos, Pao.SendFireCMD); -1 for other
        /// items.
        /// </summary>
        public static int GetDanTouType(int itemId)
        {
            switch (itemId)
            {
                case Item.Id.dantou:
                case Item.Id.qingtongdantou:
                case Item.Id.baiyindantou:
                case Item.Id.huangjindantou:
                case Item.Id.baijindantou:
                    return itemId;
                default: return -1;
            }
        }

        void Start()
        {
            UIEventListener.Get(gameObject).onClick += OnItemClick;
            Refresh();
        }

        void Update()
        {
            if (frame++ % 30 == 0)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            num = UserItems.GetCountById(itemId);
            ShowNum();
        }

        private void ShowNum()
        {
            if (labelNum != null)
            {
                labelNum.text = num.ToString();
            }
        }

        public int GetNum()
        {
            return num;
        }

        /// <summary>
        /// Uses one: the count drops by one locally, and the server's count wins when the bag comes
        /// back.
        /// </summary>
        public void OnUse()
        {
            if (num > 0)
            {
                num--;
            }
            ShowNum();
            frame = 1;
        }

        void OnItemClick(GameObject go)
        {
            if (User.Role == null || NewbieGuide.newbieTips())
            {
                return;
            }
            bool isLockItem = itemId == Item.Id.suoding || itemId == Item.Id.kuangbaozhu || itemId == Item.Id.touchankuangbaozhu;
            if (itemId == Item.Id.suoding && User.Role.IsLocked)
            {
                RequestSender.Send_UNLOCK_FISH_REQUEST();
                return;
            }
            int danTouType = GetDanTouType(itemId);
            if (!isLockItem && danTouType < 0 && itemId != Item.Id.bingdong && itemId != Item.Id.zhadan && itemId != Item.Id.zhaohuan)
            {
                return;
            }
            if (GetNum() < 1)
            {
                MessageToast.Show("道具数量不足，请去商城购买");
                return;
            }
            if (isLockItem)
            {
                RequestSender.Send_USE_LOCK_ITEM_REQUEST(itemId);
            }
            else if (itemId == Item.Id.bingdong)
            {
                RequestSender.Send_USE_FREEZE_ITEM_REQUEST();
            }
            else if (itemId == Item.Id.zhadan)
            {
                RequestSender.Send_USE_BOMB_ITEM_REQUEST();
            }
            else if (itemId == Item.Id.zhaohuan)
            {
                RequestSender.Send_USE_CALLFISH_ITEM_REQUEST();
            }
            else
            {
                User.Role.readyDanTouType = danTouType;
                RequestSender.Send_USE_DANTOU_ITEM_REQUEST(danTouType);
                DanTouPanel.Hide();
            }
            OnUse();
        }
    }
}
