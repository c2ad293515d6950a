/*
 * Shows a lightning ball at a local position under the 3D water node and recycles it after 2.5
 * seconds. ShowShanDianQiu reuses an object from the static qius list or instantiates the prefab.
 * Start1 then queues lateDestroy, which deactivates the ball and returns it to the list.
 */
using Demo.Lib;
using UnityEngine;
using System.Collections.Generic;

namespace Demo.Common.View
{
    public class ShanDianQiu : MonoBehaviour
    {
        static List<GameObject> qius = new List<GameObject>();


        void Start1()
        {
            GlobalTaskQueue.AddTask(lateDestroy, 2.5f);
        }

        void lateDestroy()
        {
            gameObject.SetActive(false);
            qius.Add(gameObject);
        }

        public static void ShowShanDianQiu(Vector3 pos)
        {
            GameObject lian;
            if (qius.Count > 0)
            {
                lian = qius[0];
                qius.RemoveAt(0);
                lian.SetActive(true);
            }
            else
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_FX_ShaDianQiu) as GameObject;
                lian = (GameObject)Instantiate(prefab);
                lian.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
                lian.transform.localScale = Vector3.one;
                lian.transform.localEulerAngles = Vector3.zero;
            }
            // Position is set for reused and new balls alike, whereas scale and rotation are set
            // only on new ones.
            lian.transform.localPosition = pos;
            lian.GetComponent<ShanDianQiu>().Start1();
        }
    }
}
