using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// The flight of a dropped item: it appears at the drop point, stays a moment, then flies to
    /// the target (another player's cannon, or our own cannon / the bottom of the screen), and
    /// on arrival disappears and calls the callback.
    /// Positions are 2D UI coordinates centred on the screen; PearlDrops and the four skill items
    /// start at the fish's screen position (0..1920, 0..1080), converted here. A target of
    /// Vector3.zero means flying to ourselves.
    /// </summary>
    public class ItemDrops : MonoBehaviour
    {
        public const float HoverTime = 0.8f;    //seconds it stays after landing
        public const float FlyTime = 0.8f;      //seconds of flight

        private static readonly Vector3 ScreenCenter = new Vector3(960, 540, 0);

        private Vector3 endPos;
        private EventDelegate.Callback onFinish;

        /// <summary>
        /// After an item lands, refreshes the bag and the gold and diamonds.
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
        /// Diamond (shell) drop; pos is already a UI position, it flies off after delay seconds.
        /// </summary>
        public static void ShellDropsVector(Vector3 pos, float delay, Vector3 endPos = default(Vector3))
        {
            Drop(ResKey.Buyu_Drops_Shell, pos, endPos, delay, null, 0);
        }

        /// <summary>
        /// Drop of any item, its icon the item's image; pos is already a UI position.
        /// </summary>
        public static void ThingDrops(int itemId, Vector3 pos, Vector3 endPos, EventDelegate.Callback callback = null)
        {
            Drop(ResKey.Buyu_Drops_Thing, pos, endPos, 0f, callback, itemId);
        }

        /// <summary>
        /// The hall's "start forging" animation: shows in the screen centre, stays a moment, then
        /// ends and calls the callback.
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
        /// Our own drops fly to our cannon; outside fishing to the bottom centre of the screen.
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
