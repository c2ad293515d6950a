/*
 * Spawns an effect prefab under the water object at a fixed local position and destroys it 1.5
 * seconds later. Any motion or visuals come from the prefab itself; this script adds no pause,
 * sound or hit logic.
 */
namespace Demo.LongGong.View
{
    using Demo.LongGong.Model;
    using Demo.Lib;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    public class ShiKuaiDiaoLuo : MonoBehaviour
    {
        private void StartDo()
        {
            StartCoroutine(showDelay());
        }

        IEnumerator showDelay()
        {
            yield return new WaitForSeconds(1.5f);
            Destroy(this.gameObject);
        }

        public static void Show()
        {
            GameObject go = GOManager.getOne().Get("WuQiMen/ShiKuaiDiaoLuo");
            GameObject item = GameObject.Instantiate(go) as GameObject;
            item.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
            // Show takes no position argument, so every call places the instance at local (960,
            // 1700, 0).
            item.transform.localPosition = new Vector3(960, 1700, 0);
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
            item.GetComponent<ShiKuaiDiaoLuo>().StartDo();
        } 
    }
}
