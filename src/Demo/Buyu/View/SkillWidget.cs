using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Model;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// 渔场里的道具按钮: 显示背包里这个道具的数量, 点击使用. 锁定 (96) 和狂暴 (103/104) 发 227,
    /// 再点锁定解除锁定 (223); 冰冻 (97) 发 230; 炸弹 (95) 发 233; 召唤 (98) 发 236; 弹头 (94,
    /// 99-102) 先准备 (244), 再点一条鱼发射 (MousePos 发 247). 其他道具 (如机甲兽号角) 由按钮
    /// 所在的面板自己发请求, 再调 OnUse.
    /// </summary>
    public class SkillWidget : MonoBehaviour
    {
        public int itemId;
        public UILabel labelNum;

        private int num = 0;
        private int frame = 0;

        /// <summary>
        /// 弹头道具的弹头类型 (244/247 的 dantouType, User.readyDanTouType): 就是道具ID, 因为 0 表示
        /// 没准备弹头 (MousePos, Pao.SendFireCMD); 不是弹头时 -1.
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
        /// 用掉一个: 数量先在本地减一, 背包回来时再以服务器为准.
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
