using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// 掉落物的飞行动画: 物品在掉落点出现, 停一会儿, 然后飞到目标 (别人的炮台, 或自己的炮台/界面
    /// 底部), 到达后消失并调用回调.
    /// 坐标是以屏幕中心为原点的 2D 界面坐标; PearlDrops 和四个技能道具的起点是鱼的屏幕坐标
    /// (0..1920, 0..1080), 这里换算. 目标为 Vector3.zero 表示飞向自己.
    /// </summary>
    public class ItemDrops : MonoBehaviour
    {
        public const float HoverTime = 0.8f;    //落地后停留的秒数
        public const float FlyTime = 0.8f;      //飞行秒数

        private static readonly Vector3 ScreenCenter = new Vector3(960, 540, 0);

        private Vector3 endPos;
        private EventDelegate.Callback onFinish;

        /// <summary>
        /// 物品落地后刷新背包和金币钻石.
        /// </summary>
        public static void UpdateAll()
        {
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            PackSender.GetUserInfo(false);
        }

        public static void PearlDrops(Vector3 pos, Vector3 endPos)
        {
            Drop(ResKey.Buyu_Drops_Pearl, pos - ScreenCenter, endPos, 0f, null, 0);
        }

        public static void SuoDingDrops(Vector3 pos, Vector3 endPos)
        {
            Drop(ResKey.Buyu_Drops_Skill_SuoDing, pos - ScreenCenter, endPos, 0f, UpdateAll, 0);
        }

        public static void BingDongDrops(Vector3 pos, Vector3 endPos)
        {
            Drop(ResKey.Buyu_Drops_Skill_BingDong, pos - ScreenCenter, endPos, 0f, UpdateAll, 0);
        }

        public static void ZhaoHuanDrops(Vector3 pos, Vector3 endPos)
        {
            Drop(ResKey.Buyu_Drops_Skill_ZhaoHuan, pos - ScreenCenter, endPos, 0f, UpdateAll, 0);
        }

        public static void ZhaDanDrops(Vector3 pos, Vector3 endPos)
        {
            Drop(ResKey.Buyu_Drops_Skill_ZhaDan, pos - ScreenCenter, endPos, 0f, UpdateAll, 0);
        }

        /// <summary>
        /// 钻石 (贝壳) 掉落; pos 已是界面坐标, 停 delay 秒后飞走.
        /// </summary>
        public static void ShellDropsVector(Vector3 pos, float delay, Vector3 endPos = default(Vector3))
        {
            Drop(ResKey.Buyu_Drops_Shell, pos, endPos, delay, null, 0);
        }

        /// <summary>
        /// 任意道具掉落, 图标是道具的图片; pos 已是界面坐标.
        /// </summary>
        public static void ThingDrops(int itemId, Vector3 pos, Vector3 endPos, EventDelegate.Callback callback = null)
        {
            Drop(ResKey.Buyu_Drops_Thing, pos, endPos, 0f, callback, itemId);
        }

        /// <summary>
        /// 大厅里 "开启锻造" 的动画: 在屏幕中央出现, 停一会儿后结束并调用回调.
        /// </summary>
        public static void DuanZaoDrops(EventDelegate.Callback callback)
        {
            Drop(ResKey.Buyu_Drops_KaiQi_DuanZao, Vector3.zero, Vector3.zero, HoverTime, callback, 0, false);
        }

        private static GameObject GetParent()
        {
            GameObject parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera");
            if (parent == null)
            {
                parent = GOManager.getOne().Get("UI Root");
            }
            return parent;
        }

        /// <summary>
        /// 自己的掉落飞向自己的炮台; 不在捕鱼里时飞向界面底部中间.
        /// </summary>
        private static Vector3 GetSelfTarget()
        {
            if (Main.IsBuyuGaming() && Demo.Buyu.Model.User.Role != null)
            {
                Demo.Buyu.View.Pao pao = Demo.Buyu.View.Pao.GetRolePao();
                if (pao != null)
                {
                    return pao.GetCoinPositon() - ScreenCenter;
                }
            }
            return new Vector3(0, -480, 0);
        }

        private static void Drop(ResKey key, Vector3 pos, Vector3 endPos, float delay, EventDelegate.Callback callback, int itemId, bool fly = true)
        {
            GameObject parent = GetParent();
            GameObject prefab = ResManager.getOne().Load(key) as GameObject;
            GameObject go = prefab != null ? Object.Instantiate(prefab) as GameObject : null;
            if (go == null)
            {
                go = new GameObject();
            }
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            go.name = "drop_" + key;
            go.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            if (itemId != 0)
            {
                UISprite icon = go.GetComponentInChildren<UISprite>();
                if (icon != null)
                {
                    icon.spriteName = Items.getItemById(itemId).ImgID.ToString();
                }
            }

            ItemDrops drop = go.GetComponent<ItemDrops>();
            if (drop == null)
            {
                drop = go.AddComponent<ItemDrops>();
            }
            drop.onFinish = callback;
            if (!fly)
            {
                drop.StartCoroutine(drop.Finish(delay));
                return;
            }
            drop.endPos = endPos == Vector3.zero ? GetSelfTarget() : endPos;
            drop.StartCoroutine(drop.FlyTo(HoverTime + delay));
        }

        private System.Collections.IEnumerator FlyTo(float wait)
        {
            yield return new WaitForSeconds(wait);
            LeanTween.moveLocal(gameObject, endPos, FlyTime);
            yield return Finish(FlyTime);
        }

        private System.Collections.IEnumerator Finish(float wait)
        {
            yield return new WaitForSeconds(wait);
            if (onFinish != null)
            {
                onFinish();
            }
            Destroy(gameObject);
        }
    }
}
