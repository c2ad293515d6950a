/*
 * Shows one shared aim marker on the water layer, either locked onto a fish or fixed at a
 * position. Both Show overloads reuse a live marker and instantiate their prefab only when none
 * exists. Update places the marker every frame, and HideAim destroys it so the next Show builds a
 * new one.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;

namespace Demo.PaTa.View
{
    public class Aim : MonoBehaviour
    {
        public ParticleSystem[] partis;
        public int targetId;
        public Vector3 pos = new Vector3();
        uint ownerId;

        /// <summary>
        /// Only one marker exists at a time. After Destroy, Unity's null check reads this field as
        /// missing, so Show instantiates again.
        /// </summary>
        static GameObject instance;
        public static void Show(int fishId)
        {
            GameObject gunBullet = ResManager.getOne().Load(ResKey.Buyu_FX_Aim2, string.Empty) as GameObject;
            if (!instance)
            {
                instance = GameObject.Instantiate(gunBullet);
            }
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.GetComponent<Aim>().targetId = fishId;


            // The marker shrinks from ten times its size and fades in over 0.5 s. After a 0.5 s
            // delay, the inner Sprite then spins once every 2 s in a loop.
            TweenUtil.TweenScale(instance, Vector3.one * 10, Vector3.one, 0.5f, 0, UITweener.Style.Once, UITweener.Method.EaseOut);
            TweenUtil.TweenAlpha(instance, 0f, 1f, 0.5f, 0, UITweener.Style.Once, UITweener.Method.Linear);
            TweenUtil.TweenRotation(instance.transform.Find("Sprite").gameObject, 0, 360, 2f, 0.5f, UITweener.Style.Loop, UITweener.Method.Linear);

        }

        public static void HideAim(bool isEnd = false)
        {
            if (instance)
            {
                GameObject.Destroy(instance);
            }
        }

        void Update()
        {
            // A zero pos means follow targetId, and any other value pins the marker there, so a
            // position exactly at the origin cannot be pinned.
            if (pos.x == 0 && pos.y == 0 && pos.z == 0)
            {
                FishBase fb = FishBase.GetOne(targetId);
                if (fb == null)
                {
                    // The marker removes itself once the target fish no longer exists.
                    HideAim();
                    return;
                }
                Vector3 t = FishBase.GetOne(targetId).GetFishPos();

                this.transform.localPosition = new Vector3(t.x, t.y, 0);
            }
            else
            {
                this.transform.localPosition = pos;
            }

        }

        public static void Show(Vector3 pos, uint userId)
        {
            GameObject aimO = ResManager.getOne().Load(ResKey.Buyu_FX_Aim, string.Empty) as GameObject;
            if (!instance)
            {
                // An existing marker is reused with its current look, and only pos and ownerId
                // change.
                instance = GameObject.Instantiate(aimO);
            }
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.GetComponent<Aim>().pos = pos;
            instance.GetComponent<Aim>().ownerId = userId;
            
        }
    }
}
