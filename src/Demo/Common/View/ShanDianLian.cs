/*
 * Draws a lightning line between two points under the 3D water node and recycles it after 2.5
 * seconds. Show reuses a deactivated object from the static lians list or instantiates the prefab,
 * stores the end points and calls Start1. Start1 writes the points into the LineRenderer and
 * queues lateDestroy on the global task queue; lateDestroy deactivates the object and puts it back
 * on the list. ShowMulti fans out from one start point to many end points and places a lightning
 * ball at each point.
 */
using Demo.Lib;
using Demo.Common.Model;
using UnityEngine;
using System.Collections.Generic;

namespace Demo.Common.View
{
	public class ShanDianLian : MonoBehaviour
	{
        public Vector3 StartPoint = new UnityEngine.Vector3();
        public Vector3 EndPoint = new Vector3();
         
        private LineRenderer line; 



		public ShanDianLian()
		{



		}

        static List<GameObject> lians = new List<GameObject>();

        Vector3 Screen2Real(Vector3 v)
        {
            Transform Root = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;

            Vector3 local = new Vector3();
            local.x = v.x - 960 - 170;
            local.y = v.y - 540 - 70;
            local.z = v.z;

            return v / 540 + Root.position;
        }

        void Start1()
        {
            line = gameObject.GetComponent<LineRenderer>();
            line.SetPosition(0, StartPoint);
            line.SetPosition(1, EndPoint);
            
            GlobalTaskQueue.AddTask(lateDestroy, 2.5f);
                         
        }

        void lateDestroy()
        {
            gameObject.SetActive(false);
            lians.Add(gameObject);
        }

        /// <summary>
        /// Only a new instance has its transform reset here; a reused one keeps the local transform
        /// it already had.
        /// </summary>
        public static void Show(Vector3 startPoint, Vector3 endPoint)
        {
            GameObject lian;
            if (lians.Count > 0)
            {
                lian = lians[0];
                lians.RemoveAt(0);
                lian.SetActive(true);
            }
            else
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_FX_ShaDianLian) as GameObject;
                lian = (GameObject)Instantiate(prefab);
                lian.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
                lian.transform.localPosition = Vector3.zero;
                lian.transform.localScale = Vector3.one;
                lian.transform.localEulerAngles = Vector3.zero;
            }

            ShanDianLian shadian = lian.GetComponent<ShanDianLian>();
            shadian. StartPoint = startPoint;
            shadian.EndPoint = endPoint;
            // Start1 is not a Unity message, so it is called here for both new and reused objects.
            shadian.Start1();
            
            
        }

        public static void ShowMulti(Vector3 startPoint, Vector3[] endPoints)
        {
            // When the effects setting is off, no sound, line or ball is shown.
            if(!Window_Setting.GetTexiaoSwith())
            {
                return;
            }
            SoundCommon.PlayLightingChain();
            ShanDianQiu.ShowShanDianQiu(startPoint);
            foreach (Vector3 endPoint in endPoints)
            {
                Show(startPoint, endPoint);
                ShanDianQiu.ShowShanDianQiu(endPoint);

            }
        }

    }
}
